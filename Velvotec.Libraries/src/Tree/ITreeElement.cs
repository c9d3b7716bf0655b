namespace Velvotec.Libraries.Tree
{
    /// <summary>
    /// A tree element or a whole tree model holding values of TValue.
    /// </summary>
    public interface ITreeElement<TValue>
    {
    }
}
