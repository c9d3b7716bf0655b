/*
 * Wraps a DirectoryInfo for a directory that need not exist and gives its name, path, existence
 * and contents as the library's Directory and File elements, plus its shell icon and some static
 * lookups. Existence is asked of the file system on each read, and the listings are rebuilt from
 * disk on every property read, so none of the results are cached.
 */
using System;
using Velvotec.Libraries.Collections;
using Windows.APIs.Shell32;
using Windows.APIs.User32;

namespace Velvotec.Libraries.IO
{
    /// <summary>ディレクトリ操作を補助する機能を提供します。ディレクトリは存在していなくても良い。</summary>
    [Serializable]
    public class Directory : IFileSystemElement
    {
        private readonly System.IO.DirectoryInfo _directoryInfo;

        /// <summary>Directoryクラスの新しいインスタンスを初期化します。</summary>
        public Directory(string aDirectoryPath)
            : this(new System.IO.DirectoryInfo(aDirectoryPath))
        {
        }

        /// <summary>Directoryクラスの新しいインスタンスを初期化します。</summary>
        public Directory(System.IO.DirectoryInfo aDirectoryInfo)
        {
            // Null is rejected, but a path to a missing directory is accepted.
            if (aDirectoryInfo.IsNull()) { throw new System.ArgumentNullException("aDirectoryInfo"); }

            this._directoryInfo = aDirectoryInfo;
        }

        /// <summary>一時フォルダを取得します。</summary>
        public static Directory TemporaryDirectory
        {
            // Returns a new instance on each read.
            get { return new Directory(System.IO.Path.GetTempPath()); }
        }

        /// <summary>ディレクトリ名を取得します。</summary>
        public string Name
        {
            get { return this._directoryInfo.Name; }
        }

        /// <summary>完全パスを取得します。</summary>
        public string FullName
        {
            get { return this._directoryInfo.FullName; }
        }

        /// <summary>ディレクトリが存在するかどうかを取得します。</summary>
        public bool IsExists
        {
            // Asks the file system on each call, so the value follows a Create or a deletion made
            // after construction.
            get { return System.IO.Directory.Exists(this.FullName); }
        }

        public bool IsDirectory
        {
            get { return true; }
        }

        public bool IsFile
        {
            get { return false; }
        }

        /// <summary>直下のディレクトリとファイルを取得します(ディレクトリが先)。</summary>
        public List<IFileSystemElement> SubElements
        {
            get
            {
                // Directories go in before files, so callers can rely on that order. Reading this
                // from a missing directory throws DirectoryNotFoundException.
                List<IFileSystemElement> elements = new List<IFileSystemElement>();
                foreach (System.IO.DirectoryInfo directory in this._directoryInfo.GetDirectories()) { elements.Add(new Directory(directory)); }
                foreach (System.IO.FileInfo file in this._directoryInfo.GetFiles()) { elements.Add(new File(file)); }
                return elements;
            }
        }

        /// <summary>サブディレクトリを含めた全てのファイルを取得します。</summary>
        public List<IFileElement> AllSubFiles
        {
            get
            {
                List<IFileElement> files = new List<IFileElement>();
                // AllDirectories walks every level below this one. If any subfolder can't be read,
                // GetFiles throws and no partial list is returned.
                foreach (System.IO.FileInfo file in this._directoryInfo.GetFiles("*", System.IO.SearchOption.AllDirectories)) { files.Add(new File(file)); }
                return files;
            }
        }

        /// <summary>ディレクトリを作成します。既にあれば何もしません。</summary>
        public void Create()
        {
            // Missing parent directories are created as well.
            System.IO.Directory.CreateDirectory(this.FullName);
        }

        /// <summary>ディレクトリに関連づけされているアイコンを取得します。</summary>
        [CoverageExclude]
        public System.Drawing.Icon GetIcon()
        {
            SHFILEINFOW info = new SHFILEINFOW();
            // On success, SHGetFileInfoW puts a new icon handle into info.hIcon, and that handle
            // is the caller's to destroy.
            Shell32Api.SHGetFileInfoW(this.FullName, 0, ref info, (uint)System.Runtime.InteropServices.Marshal.SizeOf(info), ShellFileInfoFlags.Icon);
            // Icon.FromHandle does not own the handle, so the Clone makes an independent copy
            // before the handle is destroyed.
            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(info.hIcon).Clone();
            // Destroys the shell's handle. The returned clone does not depend on it.
            User32Api.DestroyIcon(info.hIcon);
            return icon;
        }

        /// <summary>ディレクトリが存在しているかどうかを取得します。</summary>
        public static bool Exists(string aPath)
        {
            return System.IO.Directory.Exists(aPath);
        }

        /// <summary>特殊フォルダを取得します。</summary>
        public static Directory GetSpecialDirectory(SpecialFolderKind aKind)
        {
            // This cast is valid because each SpecialFolderKind member is declared with its
            // Environment.SpecialFolder value.
            return new Directory(Environment.GetFolderPath((Environment.SpecialFolder)aKind));
        }

        /// <summary>ディレクトリのフルパスを取得します。</summary>
        public static explicit operator string(Directory aDirectory)
        {
            // A null Directory throws NullReferenceException here.
            return aDirectory.FullName;
        }

        public override string ToString()
        {
            return this.FullName;
        }
    }
}
