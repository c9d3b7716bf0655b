namespace Velvotec.Libraries.IO
{
    /// <summary>
    /// A file: a plain file, a shortcut or an internet shortcut.
    /// </summary>
    public interface IFileElement : IFileSystemElement
    {
        /// <summary>Extension without the dot.</summary>
        string Extension { get; }

        bool IsShortcut { get; }
    }
}
