/*
 * Wraps a FileInfo for a path whose file may or may not exist, and builds file operations around
 * it. Renaming through Name, NameOnly or Extension, and moving through MoveTo, act on disk first
 * and then swap in a fresh FileInfo via UpdateFileInfo, so the same object keeps following the
 * file; CopyTo returns a new File instead. Text and TextEncoding read and rewrite the whole
 * content, using an assigned encoding or else detecting one, and ReplaceText and CreateXmlDocument
 * build on Text. Other members hash the content, fetch the shell icon, create shortcuts, and add
 * this file to or remove it from the startup folders. Equality, hashing and the string conversion
 * all rest on the full path.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

using static Velvotec.Assertions.Expects;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.Runtimes;
using Velvotec.Libraries.Runtimes.Serialization;
using Velvotec.Libraries.Text;
using Windows.APIs.Kernel32;
using Windows.APIs.Shell32;
using Windows.APIs.User32;


using Icon = System.Drawing.Icon;

namespace Velvotec.Libraries.IO
{
    #region File Class
    /// <summary>ファイル操作を補助する機能を提供します。</summary>
    /// <remarks>
    /// ファイルの情報を提供するクラス。
    /// ファイルは存在していなくても良い。_fileInfoはFileInfo型だがこのクラスはIFileElementを実装している事に注意※。
    /// </remarks>

    [Serializable]
    public class File : IFileElement, IFileSystemElement
    {
        #region Class Members
        /// <summary>
        /// The wrapped FileInfo, never null after construction. Renames and moves replace it
        /// through UpdateFileInfo rather than changing it, so FullName follows the file on disk.
        /// </summary>
        private System.IO.FileInfo _fileInfo;

        #region Constructors
        /// <summary>Fileクラスの新しいインスタンスを初期化します。</summary>
        public File(string aFilePath)
            : this(new System.IO.FileInfo(aFilePath))
        {
        }

        /// <summary>
        /// Null until TextEncoding is assigned. While it is null, TextEncoding falls back to UTF-8
        /// or runs detection again on every read instead of caching a result.
        /// </summary>
        private System.Text.Encoding _textEncoding;

        /// <summary>Fileクラスの新しいインスタンスを初期化します。</summary>
        public File(System.IO.FileInfo aFileInfo)
        {
            // Only null is rejected; the path may name a missing file, so no existence check is
            // made here.
            if (aFileInfo.IsNull()) { throw new System.ArgumentNullException("aFileInfo"); }

            this._fileInfo = aFileInfo;
        }
        #endregion Constructors
        #endregion Class Members





        #region Instance Members
        #region Properties
        /// <summary>ファイルのバイト数を取得します。</summary>
        public long Byte
        {
            // Reads FileInfo.Length directly, which throws FileNotFoundException for a missing
            // file, whereas Length below returns 0. FileInfo caches its length, so the members
            // that rewrite or move the file replace the FileInfo to pick up the new size.
            get { return FileInfo.Length; }
        }


        /// <summary>ファイルのバイト数/1024を取得します。</summary>
        public long KiloByte
        {
            // Integer division truncates at each step: 1,500,000 bytes gives KiloByte 1464,
            // MegaByte 1 and GigaByte 0.
            get { return this.Byte / 1024L; }
        }


        /// <summary>ファイルのバイト数/(1024*1024)を取得します。</summary>
        public long MegaByte
        {
            get { return this.KiloByte / 1024L; }
        }


        /// <summary>ファイルのバイト数/(1024*1024*1024)を取得します。</summary>
        public long GigaByte
        {
            get { return this.MegaByte / 1024L; }
        }


        /// <summary>テキストのエンコードフォーマットを取得または設定します。</summary>
        public System.Text.Encoding TextEncoding
        {
            get
            {
                //	設定されたエンコードフォーマットがあれば、それを返す
                if (this._textEncoding != null) { return this._textEncoding; }
                // After an assigned encoding, a missing or empty file gets UTF-8 because there is
                // no content to inspect; only a non-empty file is passed to EncodingProvider for
                // detection.
                if (this.IsExists == false || this.Length == 0)
                {
                    //	エンコードフォーマットが分からなければ、標準エンコードを返す
                    return System.Text.Encoding.UTF8;
                }
                else
                {
                    //	エンコードフォーマットを調べて返す。
                    return Velvotec.Libraries.Text.EncodingProvider.GetEncoding(this);
                }
            }
            set
            {
                // The getter for Text still runs with the old encoding here, so the file is read
                // in the old encoding and rewritten in the new one, which converts it rather than
                // just relabelling it. Assigning the field first would read the bytes with the
                // wrong encoding. Because Text is read, the file must already exist.
                System.IO.File.WriteAllText(this.FullName, this.Text, value);
                this._textEncoding = value;
            }
        }


        /// <summary>ファイルに書き込まれている文字列を出力します。</summary>
        public string Text
        {
            // Loads the whole file into one string using TextEncoding, so detection runs once per
            // read. A missing file makes the StreamReader throw.
            get
            {
                string returnValue = "";
                System.Text.Encoding targetEncoding = this.TextEncoding;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(this.FullName, targetEncoding))
                {
                    returnValue = sr.ReadToEnd();
                }

                return returnValue;
            }
            set
            {
                if (value.IsNull()) { throw new System.ArgumentNullException("value"); }

                System.Text.Encoding targetEncoding = this.TextEncoding;
                // With append set to false the file is truncated and replaced; a missing file is
                // created, provided its directory exists.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(this.FullName, false, targetEncoding))
                {
                    sw.Write(value);
                }

                // A fresh FileInfo drops the cached length and timestamps, so Byte, Length and the
                // time properties reflect the new content.
                this.UpdateFileInfo(this.FullName);
            }
        }


        /// <summary>_fileInfoクラスを取得します※。</summary>
        private System.IO.FileInfo FileInfo
        {
            get { return this._fileInfo; }
        }


        /// <summary>ファイルのバイト数を取得します。</summary>
        public int Length
        {
            get
            {
                // Unlike Byte, a missing file yields 0 here. TextEncoding relies on this to choose
                // UTF-8 without opening the file.
                if (this.IsExists == false) { return 0; }

                return (int)this.FileInfo.Length;
            }
        }


        /// <summary>拡張子を除いたファイル名を取得または設定します。</summary>
        public string NameOnly
        {
            get
            {
                if (this.HasExtension)
                {
                    return this.Name.GetInnerFromBack("", "." + this.Extension);
                }
                else
                {
                    return this.Name;
                }
            }
            set
            {
                if (value.IsNullOrEmpty()) { throw new System.ArgumentException("value は null 参照または空です。", "value"); }

                // The current extension is kept and the rename happens on disk through Name. For
                // example, "report.txt" with NameOnly set to "summary" becomes "summary.txt".
                if (this.HasExtension)
                {
                    this.Name = value + "." + this.Extension;
                }
                else
                {
                    this.Name = value;
                }
            }
        }


        /// <summary>ドライブ情報を取得します。</summary>
        public System.IO.DriveInfo Drive
        {
            get
            {
                // Paths beginning with a backslash, such as UNC shares like
                // "\\server\share\a.txt", give null because DriveInfo cannot represent them.
                if (this.FullName.StartsWith("\\"))
                {
                    //	ネットワークドライブは DriveInfo がサポートしていない。
                    return null;
                }
                else
                {
                    // The first three characters are taken as the drive root, so "C:\data\a.txt"
                    // gives "C:\".
                    return new System.IO.DriveInfo(this.FullName.Substring(0, 3));
                }
            }
        }


        /// <summary>拡張子があるかどうかを取得します。</summary>
        public bool HasExtension
        {
            // Any dot anywhere in the name counts. This is a plain text test, not the
            // FileInfo.Extension logic used by Extension.
            get { return this.Name.Contains("."); }
        }


        /// <summary>ファイルの拡張子を表す文字列を取得または設定します</summary>
        public string Extension
        {
            get
            {
                // FileInfo.Extension includes the leading dot (".txt"), which is cut off so
                // callers see "txt". A name without an extension gives an empty string.
                string extension = this.FileInfo.Extension;
                if (extension.Length == 0) { return ""; }

                return (extension).Substring("." .Length);
            }
            set
            {
                if (value.IsNull()) { throw new System.ArgumentNullException("value"); }

                // The trimmed value is compared with the current extension, so setting the same
                // extension does nothing and touches no file.
                if (value.Trim() != this.Extension)
                {
                    System.String destinationFilePath;

                    // A blank value removes the extension: ChangeExtension with null turns
                    // "C:\d\a.txt" into "C:\d\a". A value of "log" gives "C:\d\a.log", because
                    // ChangeExtension supplies the dot.
                    if (value.Trim().Length == 0)
                    {
                        destinationFilePath = System.IO.Path.ChangeExtension(this.FullName, null);
                    }
                    else
                    {
                        destinationFilePath = System.IO.Path.ChangeExtension(this.FullName, value.Trim());
                    }

                    // An existing target file raises InvalidOperationException here, before
                    // File.Move is attempted, so the rename does not replace another file.
                    if (System.IO.File.Exists(destinationFilePath))
                    {
                        throw new System.InvalidOperationException("既にファイル" + destinationFilePath + "は存在します。");
                    }

                    System.IO.File.Move(this.FullName, destinationFilePath);
                    // Points this instance at the renamed file; without this, FullName would still
                    // name the old, now vacated path.
                    this.UpdateFileInfo(destinationFilePath);
                }
            }
        }


        /// <summary>ファイルの属性を表す定数を取得または設定します。</summary>
        /// <remarks>このプロパティ設定時にエラーは発行されない。</remarks>
        public System.IO.FileAttributes Attribute
        {
            get { return this.FileInfo.Attributes; }
            // Passes straight through to FileInfo, so assigning writes the attributes to the file
            // at once.
            set { this.FileInfo.Attributes = value; }
        }


        /// <summary>ファイル名を取得または設定します。</summary>
        public string Name
        {
            get { return this.FileInfo.Name; }
            set
            {
                if (value == null) { throw new System.ArgumentNullException("value"); }
                if (value.Trim().Length == 0) { throw new System.ArgumentException("", "value"); }
                // The trimmed name is compared with the current one, and equal names skip the
                // rename.
                if (value.Trim() != this.Name)
                {
                    // Helper.Rename takes a File, so this FileInfo is wrapped by the implicit
                    // conversion. Rename moves the file within the same parent directory and
                    // throws InvalidOperationException if the new name is taken. Its result is
                    // cast back to FileInfo only to read the new full path.
                    System.IO.FileInfo aFileInfo = (System.IO.FileInfo)File.Helper.Rename(this.FileInfo, value.Trim());
                    this.UpdateFileInfo(aFileInfo.FullName);
                }
            }
        }


        /// <summary>ディレクトリであるかどうかを取得します。</summary>
        public bool IsDirectory
        {
            // Fixed value: an instance of this class describes a file even when nothing exists at
            // its path.
            get { return false; }
        }


        /// <summary>ファイルであるかどうかを取得します。</summary>
        public bool IsFile
        {
            get { return true; }
        }


        /// <summary>ショートカットファイルかどうかを取得します。</summary>
        public bool IsShortcut
        {
            get
            {
                // Decided only by the lowercased extension, so "A.LNK" counts as a shortcut; the
                // file content is never inspected.
                if (this.Extension.ToLower().Is("lnk"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>インターネットショートカットファイルかどうかを取得します。</summary>
        public bool IsInternetShortcut
        {
            // Same rule as IsShortcut, applied to the "url" extension.
            get { return this.Extension.ToLower() == "url" ? true : false; }
        }


        /// <summary>最終更新時間を取得します。</summary>
        public System.DateTime LastWriteTime
        {
            get { return this.FileInfo.LastWriteTime; }
            set { this.FileInfo.LastWriteTime = value; }
        }


        /// <summary>最終アクセス時間を取得します。</summary>
        public System.DateTime LastAccessTime
        {
            get { return this.FileInfo.LastAccessTime; }
            set { this.FileInfo.LastAccessTime = value; }
        }


        /// <summary>作成日時を取得します。</summary>
        public System.DateTime CreationTime
        {
            get { return this.FileInfo.CreationTime; }
            set { this.FileInfo.CreationTime = value; }
        }


        /// <summary>ファイル名と拡張子を含む完全パスを表す文字列を取得します。</summary>
        public string FullName
        {
            get { return this.FileInfo.FullName; }
        }


        /// <summary>ファイルが存在するかどうかを取得します。</summary>
        public bool IsExists
        {
            // Checked against the disk on every call, not cached. File.Exists returns false when a
            // directory occupies the path.
            get { return System.IO.File.Exists(this.FullName); }
        }


        /// <summary>親ディレクトリを取得します。</summary>
        public Directory ParentDirectory
        {
            // Each access builds a new Directory wrapper from FileInfo.Directory.
            get { return new Directory(this.FileInfo.Directory); }
        }


        /// <summary>自身のファイル要素と同じレベルにある要素の配列を取得します。</summary>
        public List<IFileSystemElement> CurrentElements
        {
            // Each access builds a new parent Directory and lists its elements again.
            get { return this.ParentDirectory.SubElements; }
        }


        /// <summary>自身のサブディレクトリを含むかどうかを取得します。</summary>
        public bool HasChild
        {
            get { return false; }
        }
        #endregion Properties





        #region Methods
        #region InstanceMethods
        /// <summary>ファイルサイズを取得します。</summary>
        public long GetSize()
        {
            // Same value as Byte, and likewise throws for a missing file.
            return this.FileInfo.Length;
        }


        /// <summary>ファイルのMD5ハッシュを取得します。</summary>
        public string GetMD5()
        {
            byte[] result = null;
            // Read access with FileShare.Read lets other readers open the file during hashing
            // while write access by others is refused until the stream closes.
            using (System.IO.FileStream fs = new System.IO.FileStream(this.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read,
                                                       System.IO.FileShare.Read))
            {
                //MD5CryptoServiceProviderオブジェクトを作成
                System.Security.Cryptography.MD5CryptoServiceProvider md5 =
                    new System.Security.Cryptography.MD5CryptoServiceProvider();

                //ハッシュ値を計算する
                result = md5.ComputeHash(fs);

                //リソースを解放する
                md5.Clear();
            }

            //byte型配列を16進数の文字列に変換
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The "x2" format gives lowercase hex, two digits per byte, so the 16-byte MD5 digest
            // becomes a 32-character string.
            foreach (byte b in result)
            {
                //X2で16進数文字列に変換
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }


        /// <summary>ファイルのSHA1ハッシュを取得します。</summary>
        public string GetSHA1()
        {
            byte[] result = null;

            using (System.IO.FileStream fileStream = new System.IO.FileStream(this.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read,
                                                                   System.IO.FileShare.Read))
            {
                System.Security.Cryptography.SHA1CryptoServiceProvider sha1CSP =
                    new System.Security.Cryptography.SHA1CryptoServiceProvider();

                //ハッシュ値を計算する
                result = sha1CSP.ComputeHash(fileStream);

                //リソースを解放する
                sha1CSP.Clear();
            }

            //byte型配列を16進数の文字列に変換
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Same lowercase hex formatting; the 20-byte SHA-1 digest becomes 40 characters.
            foreach (byte b in result)
            {
                //X2で16進数文字列に変換
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }


        /// <summary>f(x)=X番目の文字列が"FullName ( X ).Extension"という文字列で、かつ、存在していないファイルの名前が得られるかどうか</summary>
        public static string GetUniquePath(string aFullPath)
        {
            // The input is returned unchanged when nothing exists at it. Both files and
            // directories count as taken.
            string returnValue = aFullPath;
            int index = 1;
            while (File.Exists(returnValue) || Directory.Exists(returnValue))
            {
                string extension = System.IO.Path.GetExtension(aFullPath);
                // Each candidate is built from the original path, not the previous candidate, so
                // suffixes do not stack. For example, "C:\d\a.txt" becomes "C:\d\a ( 1 ).txt",
                // then "C:\d\a ( 2 ).txt", and so on.
                returnValue = string.Concat(aFullPath.Substring(0, aFullPath.Length - extension.Length), " ( ", index, " )", extension);
                index++;
            }

            return returnValue;
        }


        /// <summary>システム直下に存在するファイルを、引数で与えられた条件で探し出して、ファイルを返します。返せない場合はnullを返します。</summary>
        public static File GetSystemFileByArrange(string aFileName)
        {
            // A name that exists as given, whether absolute or relative to the current directory,
            // wins before any Windows folder is tried.
            if (File.Exists(aFileName))
            {
                //	対象に設定されたファイル名が含まれていれば、フルネーム付きファイル名等が指定されているとみなして
                //	ファイルの所在を判定する。
                return new File(aFileName);
            }
            else
            {
                // Searched in order: this folder itself, then its "system" subfolder, then
                // "system32". The first hit is returned.
                string windowsDir = @"c:\windows\";

                if (File.Exists(windowsDir + aFileName))
                {
                    //	windowsディレクトリ直下から探した。
                    return new File(windowsDir + aFileName);
                }
                else if (File.Exists(windowsDir + "system\\" + aFileName))
                {
                    //	windowsディレクトリのsystenフォルダから探した。
                    return new File(windowsDir + "system\\" + aFileName);
                }
                else if (File.Exists(windowsDir + "system32\\" + aFileName))
                {
                    //	32bit Windows用ファイルは system32 フォルダに入っている
                    return new File(windowsDir + "system32\\" + aFileName);
                }
                else
                {
                    //	見つからなかった
                    return null;
                }
            }
        }


        /// <summary>ファイル名インスタンスに関連づけされているアイコンを取得します。</summary>
        public Icon GetIcon()
        {
            // Files ending in .lnk go through Icon.ExtractAssociatedIcon; every other file asks
            // the shell through SHGetFileInfoW.
            if (this.IsShortcut)
            {
                return Icon.ExtractAssociatedIcon(this.FullName);
            }

            else
            {
                SHFILEINFOW info;

                info = new SHFILEINFOW();
                // The structure size tells the shell how much it may fill in. With the Icon flag,
                // it places a native icon handle in hIcon.
                Shell32Api.SHGetFileInfoW(this.FullName, 0, ref info, (uint)System.Runtime.InteropServices.Marshal.SizeOf(info), ShellFileInfoFlags.Icon);

                // Icon.FromHandle does not take ownership of the handle, so a clone is made first.
                // Only then can DestroyIcon free the native handle without leaving the returned
                // Icon pointing at freed memory.
                Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
                User32Api.DestroyIcon(info.hIcon);
                return icon;
            }
        }


        /// <summary>規定値(サイズ"0";)値を作成します。</summary>
        /// <exception cref="System.IO.IOException">このファイルのハンドルがクローズされていない場合。</exception>
        public void Create()
        {
            // Does nothing when the file already exists, so existing content is kept.
            if (this.IsExists == false)
            {
                if (this.ParentDirectory.IsExists == false)
                {
                    List<string> parentDirectoryNamelist = new List<string>();
                    System.IO.DirectoryInfo parentDirectory = this.FileInfo.Directory;
                    // Walks upward collecting each missing ancestor until an existing one is
                    // reached. For "C:\a\b\c.txt" with only "C:\" present, the list is ["C:\a\b",
                    // "C:\a"].
                    do
                    {
                        parentDirectoryNamelist.Add(parentDirectory.FullName);
                        parentDirectory = parentDirectory.Parent;
                    } while (parentDirectory.Exists == false);

                    // Reversed so directories are created outermost first: "C:\a", then "C:\a\b".
                    parentDirectoryNamelist.Reverse();

                    parentDirectoryNamelist.ForEach(aParentDirectoryPath => System.IO.Directory.CreateDirectory(aParentDirectoryPath));
                }

                // File.Create returns an open stream. Closing it at once releases the handle and
                // leaves a zero-byte file.
                System.IO.FileStream file = System.IO.File.Create(this.FileInfo.FullName);
                file.Close();
            }
        }


        /// <summary>削除します。</summary>
        public void Delete()
        {
            if (this.IsExists)
            {
                // A missing file is skipped silently, so deleting twice does not throw.
                this.FileInfo.Delete();
            }
        }


        /// <summary>ファイルを指定の場所にコピーします。</summary>
        /// <param name="aTargetDirectoryPath">ファイルコピー先のディレクトリ</param>
        /// <remarks>このメソッドを使ったらnewインスタンスが必ず返る</remarks>
        public IFileSystemElement CopyTo(string aTargetDirectoryPath)
        {
            // Only this overload checks for null or empty; the string-and-bool overload passes the
            // path to Directory unchecked.
            if (aTargetDirectoryPath.IsNullOrEmpty()) { throw new System.ArgumentException("aTargetDirectoryPath は null 参照または空です。", "aTargetDirectoryPath"); }

            return this.CopyTo(aTargetDirectoryPath, false);
        }


        /// <summary>ファイルを指定の場所にコピーします。</summary>
        /// <param name="aTargetDirectoryPath">ファイルコピー先のディレクトリ</param>
        /// <param name="canOverWrite">上書きする場合　true、ファイルがすでに存在していた場合に例外ファイルを発生させる場合　false。</param>
        /// <remarks>このメソッドを使ったらnewインスタンスが必ず返る</remarks>
        public IFileSystemElement CopyTo(string aTargetDirectoryPath, bool canOverWrite)
        {
            return this.CopyTo(new Directory(aTargetDirectoryPath), canOverWrite);
        }


        /// <summary>ファイルを指定の場所にコピーします。</summary>
        /// <param name="aTargetDirectory">ファイルコピー先のディレクトリ</param>
        /// <remarks>このメソッドを使ったらnewインスタンスが必ず返る</remarks>
        public IFileSystemElement CopyTo(Directory aTargetDirectory)
        {
            return this.CopyTo(aTargetDirectory, false);
        }


        /// <summary>ファイルを指定の場所にコピーします。</summary>
        /// <param name="aTargetDirectory">ファイルコピー先のディレクトリ</param>
        /// <param name="canOverWrite">上書きする場合　true、ファイルがすでに存在していた場合に例外ファイルを発生させる場合　false。</param>
        /// <remarks>このメソッドを使ったらnewインスタンスが必ず返る</remarks>
        public IFileSystemElement CopyTo(Directory aTargetDirectory, bool canOverWrite)
        {
            // Every CopyTo overload ends here.
            if (aTargetDirectory == null) { throw new System.ArgumentNullException("aTargetDirectory"); }

            if (this.IsNotExists())
            {
                throw new System.InvalidOperationException("ファイル" + this.FullName + "は存在しません。");
            }

            // A missing target directory is created before the destination path is built.
            if (!aTargetDirectory.IsExists) { aTargetDirectory.Create(); }

            // The destination keeps this file's name. The paths are compared as plain strings, so
            // a difference in letter case makes them unequal.
            string destinationFilePath = aTargetDirectory.FullName + "\\" + this.Name;
            // Copying onto itself returns this same instance rather than a new File.
            if (destinationFilePath == this.FullName)
            {
                //	コピー先がコピー元と同じだった場合は何もせず、自身を返す
                return this;
            }

            // When overwriting is off, an existing destination becomes InvalidOperationException
            // here, before File.Copy is called.
            if (System.IO.File.Exists(destinationFilePath) && !canOverWrite)
            {
                //	上書きを禁止しているのにコピー先にファイルが存在する場合は例外を発生させる。
                throw new System.InvalidOperationException("ファイル" + this.FullName + "は書き込み禁止です。");
            }

            System.IO.File.Copy(this.FullName, destinationFilePath, canOverWrite);
            // This instance still refers to the source; the copy is a separate File object.
            return new File(destinationFilePath);
        }


        /// <summary>ファイルを指定のディレクトリに移動します。</summary>
        /// <param name="aTargetDirectoryPath">ファイルコピー先のディレクトリ</param>
        public void MoveTo(string aTargetDirectoryPath)
        {
            this.MoveTo(aTargetDirectoryPath, false);
        }


        /// <summary>ファイルを指定のディレクトリに移動します。</summary>
        /// <param name="aTargetDirectoryPath">ファイルコピー先のディレクトリ</param>
        /// <param name="canOverWrite">上書きする場合　true、ファイルがすでに存在していた場合に例外ファイルを発生させる場合　false。</param>
        public void MoveTo(string aTargetDirectoryPath, bool canOverWrite)
        {
            this.MoveTo(new Directory(aTargetDirectoryPath), canOverWrite);
        }


        /// <summary>ファイルを指定のディレクトリに移動します。</summary>
        /// <param name="aTargetDirectory">ファイルコピー先のディレクトリ</param>
        public void MoveTo(Directory aTargetDirectory)
        {
            this.MoveTo(aTargetDirectory, false);
        }


        /// <summary>ファイルを指定のディレクトリに移動します。</summary>
        /// <param name="aTargetDirectory">ファイルコピー先のディレクトリ</param>
        /// <param name="canOverWrite">上書きする場合　true、ファイルがすでに存在していた場合に例外ファイルを発生させる場合　false。</param>
        public void MoveTo(Directory aTargetDirectory, bool canOverWrite)
        {
            // Every MoveTo overload ends here; the checks mirror CopyTo.
            if (aTargetDirectory == null) { throw new System.ArgumentNullException("aTargetDirectory"); }
            if (this.IsNotExists())
            {
                throw new System.InvalidOperationException("ファイル" + this.FullName + "は存在しません。");
            }

            if (!aTargetDirectory.IsExists) { aTargetDirectory.Create(); }

            string destinationFilePath = aTargetDirectory.FullName + "\\" + this.Name;
            //	移動先がコピー元と同じだった場合は何もしない
            if (destinationFilePath == this.FullName) { return; }

            // File.Move does not replace an existing file, so when overwriting is allowed the
            // destination is deleted first. When overwriting is off, the method throws before the
            // move.
            if (System.IO.File.Exists(destinationFilePath))
            {
                //	移動先にファイルが存在していたら
                if (canOverWrite)
                {
                    //	上書き許可であれば移動先のファイルを削除する。
                    System.IO.File.Delete(destinationFilePath);
                }
                else
                {
                    //	上書き禁止であれば例外
                    throw new System.InvalidOperationException("ファイル" + this.FullName + "は書き込み禁止です。");
                }
            }

            System.IO.File.Move(this.FullName, destinationFilePath);
            // Repoints this instance at the new location, so unlike CopyTo the same object follows
            // the file.
            this.UpdateFileInfo(destinationFilePath);
        }
        #endregion InstanceMethods
        #endregion Methods
        #endregion Instance Members





        #region Operators
        /// <summary>Fileクラスのインスタンスから、stringクラスのインスタンスへ変換する。ファイルのフルパスを取得できる。</summary>

        public static implicit operator string(File aFile)
        {
            // Returns the full path; the InternetShortCut conversion below relies on this cast.
            return aFile.FullName;
        }


        /// <summary>Fileクラスのインスタンスから、Shortcutクラスのインスタンスへ変換する。</summary>
        /// <exception cref="System.ArgumentException">対象のインスタンスがnullなどの理由により生成していない場合。</exception>
        public static implicit operator Shortcut(File aFile)
        {
            // Wraps the same path in a Shortcut object; whether the file really is a shortcut is
            // not checked here.
            ForArgument.That((object)aFile, "aFile").InstanceIsCreated();

            return new Shortcut(aFile.FullName);
        }


        /// <summary>Fileクラスのインスタンスから、InternetShortCutクラスのインスタンスへ変換する。</summary>
        /// <exception cref="System.ArgumentException">対象のインスタンスがnullなどの理由により生成していない場合。</exception>
        public static implicit operator InternetShortCut(File aFile)
        {
            ForArgument.That((object)aFile, "aFile").InstanceIsCreated();

            return new InternetShortCut((string)aFile);
        }


        /// <summary>インスタンスをSystem.IO.FileInfoへ暗黙的に変換します。</summary>
        public static implicit operator System.IO.FileInfo(File aFile)
        {
            if (aFile.IsNull()) { throw new System.ArgumentNullException("aFile"); }

            // Returns the held FileInfo itself, so changes made through it, such as to Attributes,
            // are seen by this File.
            return aFile.FileInfo;
        }


        /// <summary>ファイルのパスからFileへ明示的に変換します。</summary>
        public static explicit operator File(string aFilePath)
        {
            return new File(aFilePath);
        }


        /// <summary>インスタンスをFileへ暗黙的に変換します。</summary>
        public static implicit operator File(System.IO.FileInfo aFileInfo)
        {
            if (aFileInfo.IsNull()) { throw new System.ArgumentNullException("aFileInfo"); }

            return new File(aFileInfo);
        }
        #endregion Operators





        #region StaticMethods
        /// <summary>このファイルを参照するショートカットファイルを作成します。</summary>
        /// <remarks>
        /// ここではショートカットファイルのインスタンスを返す。
        /// 同じ名前のショートカットファイルが存在している場合には、上書きを行わずに存在しているファイルのインスタンスを返す。
        /// </remarks>
        public Shortcut CreateShortcut()
        {
            string filePath = this.FullName;
            //	既にファイルに拡張子が付属している場合は、拡張子を外した名前にする。
            if (this.HasExtension)
            {
                filePath = filePath.GetInnerFromBack("", ".");
            }

            //	ファイル名.lnk を作成する。
            Shortcut shortcut = new Shortcut(filePath + ".lnk");
            // The shortcut targets this file, starts in its parent directory, and is written to
            // disk by Save before being returned.
            shortcut.Description = "";
            shortcut.TargetFile = new File(this.FullName);
            shortcut.WorkingDirectory = System.IO.Directory.GetParent(this.FullName).FullName;
            shortcut.ShowStyleKind = WindowShowStyleKind.Normal; //	通常のウィンドウで表示
            shortcut.Save(); //	ファイルを保存
            return shortcut;
        }


        /// <summary>XMLDocument インスタンスを取得します。</summary>
        public System.Xml.XmlDocument CreateXmlDocument()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // A null XmlResolver stops LoadXml from fetching external DTDs or entities, so only
            // the file's own text is parsed. That text comes through Text and its encoding
            // detection.
            doc.XmlResolver = null;
            doc.LoadXml(this.Text);

            return doc;
        }


        /// <summary>ファイルが存在しているかどうかを取得します。</summary>
        /// <param name="aPath">ファイルのパス</param> 
        /// <returns>ファイルが存在する場合は true。存在しない場合は false。</returns>
        public static bool Exists(string aPath)
        {
            // Reports files only; a directory at aPath gives false.
            return System.IO.File.Exists(aPath);
        }



        #region Serialization Methods
        /// <summary>シリアライズされているオブジェクトをデシリアライズして返します。</summary>
        /// <returns>デシリアライズしたオブジェクト</returns>
        public object Deserialize()
        {
            // The cast uses the implicit FileInfo operator and passes the held FileInfo on.
            return BinarySerializeUtility.Desirialize((System.IO.FileInfo)this);
        }
        #endregion Serialization Methods





        #region Extension Methods
        /// <summary>ファイル名に含まれる文字列の一部または全てを指定の文字列で置換します。</summary>
        /// <param name="anOldString">置換前の文字列</param>
        /// <param name="aNewString">置換後の文字列</param>
        public void ReplaceName(string anOldString, string aNewString)
        {
            // String.Replace changes every occurrence, then the Name setter renames the file on
            // disk. For example, "a_b_c.txt" with "_" replaced by "-" becomes "a-b-c.txt". An
            // unchanged name skips the rename, and a blank result throws.
            this.Name = this.Name.Replace(anOldString, aNewString);
        }


        /// <summary>このインスタンスが示すファイルを関連づけれられているソフトで開きます。</summary> 
        /// <remarks>
        /// ここでは外部プロセスで開くため、ファイルハンドルは取得できない。
        /// したがって、同じファイルが複数同時に開かれる可能性があるので、注意して使用すること。
        /// </remarks>
        [CoverageExclude]
        public void OpenByAssociatedProgram()
        {
            // Returns as soon as the program is started, so the file may stay open in that
            // program.
            ProcessUtility.OpenByAssociatedProgram(this.FullName);
            return;
        }


        /// <summary>一時的に使用されるファイルを生成する。</summary>
        /// <remarks>返されるインスタンスは規定値ファイル(サイズ"0")であることが保障されている。</remarks>
        public static File CreateTemporaryFile()
        {
            // Path.GetTempFileName creates a uniquely named zero-byte file on disk, so the
            // returned file already exists.
            return new File(Path.GetTempFileName());
        }


        /// <summary>指定のファイル名で、一時的に使用されるファイルを生成する。</summary>
        /// <exception cref="System.InvalidOperationException">指定した名前のファイルが、仮想フォルダ名の直下に既に存在していた場合。</exception>
        /// <remarks>返されるインスタンスは規定値ファイル(サイズ"0")であることが保障されている。</remarks>
        public static File CreateTemporaryFile(string aName)
        {
            if (aName.IsNullOrEmpty()) { throw new System.ArgumentException(ObjectExtender.String(aName) + "です。", "aName"); }

            string fileName = Directory.TemporaryDirectory.FullName + "\\" + aName;
            // An existing file is rejected rather than overwritten; Create then makes the empty
            // file under the temp directory.
            if (System.IO.File.Exists(fileName))
            {
                throw new System.InvalidOperationException("ファイル" + fileName + "は既に存在します。");
            }

            File aFile = new File(fileName);
            aFile.Create();

            return aFile;
        }


        /// <summary>オブジェクトが等価かどうかを調べる</summary>
        public override bool Equals(object anObject)
        {
            // Full paths are compared with an ordinal, case-sensitive match, so "C:\A.txt" and
            // "c:\a.txt" are unequal even though Windows treats them as one file. GetHashCode uses
            // the same string, so the two stay consistent.
            if (anObject == null) { return false; }

            File file = anObject as File;
            if (file == null) { return false; }

            return file.FullName == this.FullName;
        }


        /// <summary>このファイルインスタンスをスタートアップフォルダに登録します。登録時に、引数anArgumentをコマンド引数にします。</summary>
        public void RegisterStartupFolder(string anArgument)
        {
            //	ユーザーに適用されているスタートアップフォルダと、全ユーザーに
            //	適用されているスタートアップフォルダを使って
            Directory startupDirectory = Directory.GetSpecialDirectory(SpecialFolderKind.Startup);
            // Both the per-user and the all-users startup folders are searched.
            Directory commonStartupDirectory = Directory.GetSpecialDirectory(SpecialFolderKind.CommonStartup);
            //	そこに含まれているショートカットファイルを対象に
            List<IFileElement> allStartupShortcut = new List<IFileElement>();
            allStartupShortcut.AddRange(startupDirectory.AllSubFiles);
            allStartupShortcut.AddRange(commonStartupDirectory.AllSubFiles);
            //	登録しようとしているファイルがスタートアップに登録されていないかどうかを調べる
            bool hasFile = allStartupShortcut.Has(element => {
                if (element.IsShortcut)
                {
                    // Each shortcut element is cast to File and then converted with the implicit
                    // Shortcut operator so its target can be read.
                    File targetFile = (File)element;
                Shortcut shortcut = (Shortcut)targetFile;
                    if (shortcut.TargetFile.Name.ToLower() == this.Name.ToLower()) { return true; }
                }

                return false;
            });

            if (hasFile == false)
            {
                //	登録されていなかったらスタートアップに登録する。
                Shortcut shortCut = this.CreateShortcut();
                shortCut.Arguments = anArgument;
                shortCut.MoveTo(Directory.GetSpecialDirectory(SpecialFolderKind.Startup));
            }
            else
            {
                /* すでに登録されていたらスタートアップ登録に失敗するだけなので
                 * なにもしなくて良い。
                 */
            }
        }


        /// <summary>このファイルをインスタンススタートアップフォルダに登録します。(引数なし)</summary>
        public void RegisterStartupFolder()
        {
            // An empty string means the shortcut passes no command-line arguments.
            this.RegisterStartupFolder("");
        }


        /// <summary>このファイルインスタンスをスタートアップフォルダから解除します。</summary>
        public void UnregisterStartupFolder()
        {
            //	ユーザーに適用されているスタートアップフォルダと、全ユーザーに
            //	適用されているスタートアップフォルダを使って
            Directory startupDirectory = Directory.GetSpecialDirectory(SpecialFolderKind.Startup);
            Directory commonStartupDirectory = Directory.GetSpecialDirectory(SpecialFolderKind.CommonStartup);
            //	そこに含まれているショートカットファイルを対象に
            List<IFileElement> allStartupShortcut = new List<IFileElement>();
            allStartupShortcut.AddRange(startupDirectory.AllSubFiles);
            allStartupShortcut.AddRange(commonStartupDirectory.AllSubFiles);
            //	登録しようとしているファイルがスタートアップに登録されているかどうかを調べる
            foreach (IFileElement element in allStartupShortcut)
            {
                if (element.IsShortcut)
                {
                    File targetFile = (File)element;
                    Shortcut shortcut = (Shortcut)targetFile;
                    // Uses the same name-only, case-insensitive match as registration. The first
                    // matching shortcut is deleted and the search stops, so at most one is removed
                    // per call.
                    if (shortcut.TargetFile.Name.ToLower() == this.Name.ToLower())
                    {
                        //	このインスタンスが登録されているファイルを解除する
                        shortcut.Delete();
                        return;
                    }
                }
            }
        }
        #endregion Extension Methods





        #region LocalUtilityMethods
        /// <summary>指定したファイルが存在しないことを表す値を返します。</summary>
        /// <returns>
        /// 指定のパスにファイルが存在する場合　false、ファイルが見つからない時 true。
        /// ディレクトリが見つかっても true が返る。
        /// </returns>

        public bool IsNotExists()
        {
            return !this.IsExists;
        }


        /// <summary>現在の文字列を表すための文字列を取得  文字列として解釈されドキュメント化されるのはファイルのフルパス</summary>
        public override string ToString()
        {
            return this.FullName;
        }


        /// <summary>ハッシュ値を取得する(ファイルインスタンスにおいては、ファイル名を元に作られる。同じフルパスであるならば同じ値になる)</summary>
        public override int GetHashCode()
        {
            // Built from the full path string, matching Equals.
            return this.FullName.GetHashCode();
        }


        /// <summary>ファイルに含まれる文字列の一部または全てを指定の文字列で置換します。</summary>
        /// <param name="anOldString">置換前の文字列</param>
        /// <param name="aNewString">置換後の文字列</param>
        public void ReplaceText(string anOldString, string aNewString)
        {
            // Reads the whole text, replaces every occurrence and writes it back in the same
            // TextEncoding. The file must exist for the read.
            this.Text = this.Text.Replace(anOldString, aNewString);
        }


        /// <summary>ファイル名を変更した時にそれを反映します。</summary>
        private void UpdateFileInfo(string aNewFilePath)
        {
            // A new FileInfo is built because a FileInfo's path cannot be changed, and the old
            // one's cached size and times would no longer apply. The path is trimmed first.
            this._fileInfo = new System.IO.FileInfo(aNewFilePath.Trim());
        }
        #endregion LocalUtilityMethods





        #region UtilityClass
        /// <summary>
        /// Private helpers; the Name setter depends on Rename.
        /// </summary>
        private static class Helper
        {
            public static void CreateNew(string aFilePath)
            {
                if (aFilePath.IsNull()) { throw new System.ArgumentNullException("aFilePath"); }

                // Only the immediate parent is checked, but Directory.CreateDirectory also creates
                // any missing ancestors.
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(aFilePath)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(aFilePath));
                }

                // File.Create truncates an existing file to zero bytes; the stream is closed at
                // once to release the handle.
                System.IO.FileStream file = System.IO.File.Create(aFilePath);
                file.Close();
            }


            public static string GetCurrentDirectoryPath(string aFilePath)
            {
                if (aFilePath.IsNull()) { throw new System.ArgumentNullException("aFilePath"); }

                System.IO.FileInfo fileInfo = new System.IO.FileInfo(aFilePath);
                return fileInfo.Directory.FullName;
            }


            /// <summary>一時的に使用されるファイルを生成する。</summary>
            public static File CreateTemporaryFile()
            {
                return new File(Path.GetTempFileName());
            }




            /// <summary>指定のファイル名で、一時的に使用されるファイルを生成する。</summary>
            /// <exception cref="System.InvalidOperationException">指定した名前のファイルが、仮想フォルダ名の直下に既に存在していた場合。</exception>
            public static File CreateTemporaryFile(string aFileName)
            {
                // Null or blank names fall back to a generated temp file. Otherwise only the path
                // under the temp directory is built, and no file is created.
                if (aFileName == null || aFileName.Trim().Length == 0) { return CreateTemporaryFile(); }

                return new File(Directory.TemporaryDirectory.FullName + "\\" + aFileName);
            }


            /// <summary>ファイル内の文字列をTextModelとして取得します。</summary>
            public static TextModel GetText(File aSourceFileInfo)
            {
                // Reads with EncodingProvider.DefaultEncoding and converts the resulting string
                // with TextModel's cast.
                return (TextModel)GetText(aSourceFileInfo, Velvotec.Libraries.Text.EncodingProvider.DefaultEncoding);
            }

            /// <summary>ファイル内に書き込まれている文字列を取得します。</summary>
            public static string GetText(File aFileInfo, Encoding anEncoding)
            {
                using (StreamReader reader = new StreamReader(aFileInfo.FullName, anEncoding))
                {
                    return reader.ReadToEnd();
                }
            }


            /// <summary>ファイル名を変更し、新しいFileオブジェクトのインスタンスを返します。</summary>
            public static File Rename(File aTargetFile, string aNewName)
            {
                // The new name is placed in the same parent directory, so Rename never moves a
                // file between folders.
                System.IO.FileInfo destinationFileInfo = new System.IO.FileInfo(
                    aTargetFile.ParentDirectory.FullName + "\\" + aNewName);

                // An existing target is refused, and the message lists both the source path and
                // the requested name.
                if (destinationFileInfo.Exists)
                {
                    throw new System.InvalidOperationException(
                        "変更しようとしたファイル名は既に存在しています。" + System.Environment.NewLine +
                        "情報 : aTargetFile == " + aTargetFile.FullName + System.Environment.NewLine +
                        "       aNewName    == " + aNewName);
                }

                System.IO.File.Move(aTargetFile.FullName, destinationFileInfo.FullName);
                return new File(destinationFileInfo.FullName);
            }


            public static void Write(string aFilePath, string aWritingString)
            {
                Write(aFilePath, aWritingString, Encoding.Default);
            }


            public static void Write(string aFilePath, string aWritingString, Encoding anEncoding)
            {
                // With append set to false, any existing content is replaced.
                using (StreamWriter sw = new StreamWriter(aFilePath, false, anEncoding))
                {
                    sw.Write(aWritingString);
                    sw.Flush();
                }
            }


            public static void Write(string aFilePath, Stream aStream, Encoding anEncoding)
            {
                // The whole stream is read as text in anEncoding and written back in the same
                // encoding. Disposing the reader also disposes aStream.
                using (StreamReader sr = new StreamReader(aStream, anEncoding))
                {
                    Write(aFilePath, sr.ReadToEnd(), anEncoding);
                }
            }
        }
        #endregion UtilityClass
        #endregion StaticMethods
    }
    #endregion File Class
}
