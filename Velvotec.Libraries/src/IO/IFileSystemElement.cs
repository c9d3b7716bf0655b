namespace Velvotec.Libraries.IO
{
    /// <summary>
    /// A file or a directory.
    /// </summary>
    public interface IFileSystemElement
    {
        string Name { get; }

        string FullName { get; }

        bool IsDirectory { get; }

        bool IsFile { get; }

        System.Drawing.Icon GetIcon();
    }
}
