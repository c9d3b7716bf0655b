namespace Velvotec.Libraries.Tree
{
    /// <summary>
    /// 木構造の要素の種類です。Folder は子要素を持てる要素、Link は他の要素を指す要素です。
    /// </summary>
    public enum TreeElementKind
    {
        Folder,
        File,
        Link,
    }
}
