/*
 * Reads and writes .lnk files as raw bytes. The constructor sets empty defaults, and Load then
 * fills them from an existing file. Save rewrites the whole file from the properties in the same
 * field order that Load reads, so a saved shortcut loads back with the same values. MoveTo and
 * Delete act on the file itself, and MoveTo keeps FullName in step.
 */
using System;
using System.IO;
using System.Text;
using Windows.APIs.Shell32;

namespace Velvotec.Libraries.IO
{
    /// <summary>
    /// A shell shortcut (.lnk) file. Reads and writes the shell link format (MS-SHLLINK) itself:
    /// the target is read from the link information or the relative path, and written as the
    /// relative path together with the description, working folder, arguments and show style.
    /// </summary>
    public class Shortcut
    {
        /// <summary>
        /// These are bits of the link-flags field. Save always sets name, relative path, working
        /// dir, arguments and Unicode (0x4|0x8|0x10|0x20|0x80 = 0xBC), and Load tests each bit it
        /// handles.
        /// </summary>
        private const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasName = 0x4, HasRelativePath = 0x8,
            HasWorkingDir = 0x10, HasArguments = 0x20, IsUnicode = 0x80;
        private static readonly Guid LinkClassId = new Guid("00021401-0000-0000-C000-000000000046");

        private FileInfo _fileInfo;

        /// <summary>ショートカットファイルを開きます。ファイルが存在すれば、その内容を読み込みます。</summary>
        public Shortcut(string aFilePath)
        {
            if (aFilePath.IsNullOrEmpty()) { throw new ArgumentException("aFilePath は null 参照または空です。", "aFilePath"); }

            this._fileInfo = new FileInfo(aFilePath);
            // The empty defaults stay when Load finds no matching flag. TargetFile, by contrast,
            // stays null until a path is found.
            this.Description = "";
            this.WorkingDirectory = "";
            this.Arguments = "";
            this.ShowStyleKind = WindowShowStyleKind.Normal;
            if (this._fileInfo.Exists) { this.Load(); }
        }

        public string Description { get; set; }

        public File TargetFile { get; set; }

        public string WorkingDirectory { get; set; }

        public string Arguments { get; set; }

        public WindowShowStyleKind ShowStyleKind { get; set; }

        public string FullName
        {
            get { return this._fileInfo.FullName; }
        }

        /// <summary>ショートカットファイルを保存します。</summary>
        public void Save()
        {
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(this.FullName)))
            {
                // The int (4 bytes) plus the 16-byte class id make up the 20 bytes that Load
                // skips.
                writer.Write(0x4C);
                writer.Write(LinkClassId.ToByteArray());
                writer.Write(HasName | HasRelativePath | HasWorkingDir | HasArguments | IsUnicode);
                // Writes 36 zero bytes, the same span Load skips before the show style.
                writer.Write(new byte[4 + 8 * 3 + 4 + 4]);
                writer.Write((int)this.ShowStyleKind);
                // Writes 12 zero bytes, matching Load's second skip before the strings.
                writer.Write(new byte[2 + 2 + 4 + 4]);
                // The order must match Load: name, relative path, working dir, arguments. The full
                // target path goes into the relative-path slot, and because Path.Combine returns a
                // rooted second path unchanged, Load gets it back as given.
                foreach (string text in new[] { this.Description, this.TargetFile == null ? "" : this.TargetFile.FullName, this.WorkingDirectory, this.Arguments })
                {
                    // The length counts UTF-16 characters, not bytes, as ReadText expects when
                    // IsUnicode is set.
                    writer.Write((ushort)text.Length);
                    writer.Write(Encoding.Unicode.GetBytes(text));
                }
                // A 4-byte zero ends the file.
                writer.Write(0);
            }
        }

        /// <summary>ショートカットファイルを指定のディレクトリに移動します。</summary>
        public void MoveTo(Directory aTargetDirectory)
        {
            if (aTargetDirectory == null) { throw new ArgumentNullException("aTargetDirectory"); }

            string destinationFilePath = Path.Combine(aTargetDirectory.FullName, this._fileInfo.Name);
            System.IO.File.Move(this.FullName, destinationFilePath);
            // The field is replaced so that FullName, Save and Delete follow the moved file.
            // File.Move throws if the destination already exists.
            this._fileInfo = new FileInfo(destinationFilePath);
        }

        /// <summary>ショートカットファイルを削除します。</summary>
        public void Delete()
        {
            this._fileInfo.Delete();
        }

        private void Load()
        {
            using (BinaryReader reader = new BinaryReader(System.IO.File.OpenRead(this.FullName)))
            {
                // Skips the size int and the class id, which Save writes as these 20 bytes.
                reader.ReadBytes(20);
                int flags = reader.ReadInt32();
                reader.ReadBytes(4 + 8 * 3 + 4 + 4);
                this.ShowStyleKind = (WindowShowStyleKind)reader.ReadInt32();
                reader.ReadBytes(2 + 2 + 4 + 4);
                // An ID list is stored as a ushort byte count followed by its bytes. It is
                // skipped, because the target is taken from the link info or the relative path
                // instead.
                if ((flags & HasLinkTargetIDList) != 0) { reader.ReadBytes(reader.ReadUInt16()); }

                string targetPath = null;
                if ((flags & HasLinkInfo) != 0)
                {
                    // The Int32 size counts its own 4 bytes, so 4 is subtracted, and every index
                    // into linkInfo is the structure offset minus 4.
                    byte[] linkInfo = reader.ReadBytes(reader.ReadInt32() - 4);
                    // LinkInfoFlags bit 1: the local base path and the common path suffix are given.
                    if ((BitConverter.ToInt32(linkInfo, 4) & 1) != 0)
                    {
                        // Indexes 12 and 20 hold the local base path offset and the common path
                        // suffix offset. These are measured from the start of the structure, hence
                        // the further -4. The two NUL-terminated ANSI strings are joined, for
                        // example base C:\Tools\a.exe with an empty suffix.
                        targetPath = ReadAnsiText(linkInfo, BitConverter.ToInt32(linkInfo, 12) - 4)
                            + ReadAnsiText(linkInfo, BitConverter.ToInt32(linkInfo, 20) - 4);
                    }
                }

                // The string fields follow in a fixed order, so each flag test must run in this
                // sequence to keep the reader aligned.
                bool isUnicode = (flags & IsUnicode) != 0;
                if ((flags & HasName) != 0) { this.Description = ReadText(reader, isUnicode); }
                if ((flags & HasRelativePath) != 0)
                {
                    string relativePath = ReadText(reader, isUnicode);
                    // Link info wins when present; otherwise the relative path is combined with
                    // the shortcut's own folder without normalising it, e.g. ..\b.txt beside
                    // C:\x\s.lnk gives C:\x\..\b.txt.
                    if (targetPath == null) { targetPath = Path.Combine(this._fileInfo.DirectoryName, relativePath); }
                }
                if ((flags & HasWorkingDir) != 0) { this.WorkingDirectory = ReadText(reader, isUnicode); }
                if ((flags & HasArguments) != 0) { this.Arguments = ReadText(reader, isUnicode); }
                // TargetFile stays null when neither source gave a path.
                if (targetPath != null) { this.TargetFile = new File(targetPath); }
            }
        }

        private static string ReadText(BinaryReader aReader, bool isUnicode)
        {
            // The count is in characters, so Unicode text takes two bytes per character; otherwise
            // each character is one byte in the system ANSI code page.
            int length = aReader.ReadUInt16();
            return isUnicode ? Encoding.Unicode.GetString(aReader.ReadBytes(length * 2)) : Encoding.Default.GetString(aReader.ReadBytes(length));
        }

        private static string ReadAnsiText(byte[] someBytes, int anOffset)
        {
            // The string ends at the first zero byte at or after the offset. Without one, end is
            // -1 and GetString throws.
            int end = Array.IndexOf(someBytes, (byte)0, anOffset);
            return Encoding.Default.GetString(someBytes, anOffset, end - anOffset);
        }
    }
}
