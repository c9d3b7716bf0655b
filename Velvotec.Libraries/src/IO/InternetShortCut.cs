/*
 * Treats a text file of key=value lines as an internet shortcut. It wraps a File, reads and
 * rewrites its URL= line, and gets its shell icon through SHGetFileInfoW. All other IFileElement
 * members forward to the wrapped File, except the fixed type flags: IsFile and IsInternetShortcut
 * are true, while IsDirectory, IsShortcut and HasChild are false.
 */
using System;
using System.IO;
using System.Text;
using static Velvotec.Assertions.Expects;
using Velvotec.Libraries.Collections;
using Windows.APIs.Shell32;
using Windows.APIs.User32;

namespace Velvotec.Libraries.IO
{
	public class InternetShortCut : IFileElement
	{
		private readonly File _file;

		public InternetShortCut(string aFilePath)
		{
			ForArgument.That(aFilePath, "aFilePath").InstanceIsCreated();

			_file = new File(aFilePath);
		}

		/// <summary>
		/// Returns the text after the prefix on the first line starting with URL=, or an empty
		/// string if no line has it. The match is case-sensitive.
		/// </summary>
		public string Url
		{
			get
			{
				foreach (string line in File.Text.Lines())
				{
					if (line.StartsWith("URL="))
					{
						return line.Substring("URL=".Length);
					}
				}
				return "";
			}

			set
			{
				// Skipped when unchanged, so the file is not rewritten needlessly.
				if (value == Url) return;

				// Rebuilds the whole text line by line and replaces every URL= line with the
				// trimmed value, so " abc " is stored as URL=abc. Other lines are copied with
				// AppendLine's line ending.
				StringBuilder builder = new StringBuilder();
				foreach (string line in File.Text.Lines())
				{
					if (line.StartsWith("URL="))
					{
						builder.AppendLine("URL=" + value.Trim());
					}
					else
					{
						builder.AppendLine(line);
					}
				}
				File.Text = builder.ToString();
			}
		}

		private File File
		{
			get { return _file; }
		}

		public System.Drawing.Icon GetIcon()
		{
			SHFILEINFOW shellInfo = new SHFILEINFOW();
			// With the Icon flag the shell fills shellInfo.hIcon with a native icon handle that
			// the caller must free.
			Shell32Api.SHGetFileInfoW(FullName, 0, ref shellInfo, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shellInfo), ShellFileInfoFlags.Icon);
			System.Drawing.Icon icon;
			// The clone is independent of the native handle, so the returned Icon stays valid
			// after DestroyIcon frees the shell's handle.
			using (System.Drawing.Icon shellIcon = System.Drawing.Icon.FromHandle(shellInfo.hIcon))
			{
				icon = (System.Drawing.Icon)shellIcon.Clone();
			}
			User32Api.DestroyIcon(shellInfo.hIcon);
			return icon;
		}

		public DateTime LastWriteTime
		{
			get { return File.LastWriteTime; }
			set { File.LastWriteTime = value; }
		}

		public DateTime LastAccessTime
		{
			get { return File.LastAccessTime; }
			set { File.LastAccessTime = value; }
		}

		public DateTime CreationTime
		{
			get { return File.CreationTime; }
			set { File.CreationTime = value; }
		}

		public string FullName
		{
			get { return File.FullName; }
		}

		public bool IsDirectory
		{
			get { return false; }
		}

		public bool IsFile
		{
			get { return true; }
		}

		public bool IsShortcut
		{
			// Kept separate from ordinary shortcuts; IsInternetShortcut identifies this type.
			get { return false; }
		}

		public bool IsInternetShortcut
		{
			get { return true; }
		}

		public bool IsExists
		{
			get { return File.IsExists; }
		}

		public Directory ParentDirectory
		{
			get { return File.ParentDirectory; }
		}

		public List<IFileSystemElement> CurrentElements
		{
			get { return File.CurrentElements; }
		}

		public bool HasChild
		{
			get { return false; }
		}

		public FileAttributes Attribute
		{
			get
			{
				return File.Attribute;
			}
			set
			{
				File.Attribute = value;
			}
		}

		public string Name
		{
			get
			{
				return File.Name;
			}
			set
			{
				File.Name = value;
			}
		}

		/// <summary>
		/// This and the copy, move, delete and create members below return or do exactly what the
		/// wrapped File does.
		/// </summary>
		public IFileSystemElement CopyTo(string aTargetDirectoryPath)
		{
			return File.CopyTo(aTargetDirectoryPath);
		}

		public IFileSystemElement CopyTo(string aTargetDirectoryPath, bool canOverWrite)
		{
			return File.CopyTo(aTargetDirectoryPath, canOverWrite);
		}

		public IFileSystemElement CopyTo(Directory aTargetDirectory)
		{
			return File.CopyTo(aTargetDirectory);
		}

		public IFileSystemElement CopyTo(Directory aTargetDirectoryPath, bool canOverWrite)
		{
			return File.CopyTo(aTargetDirectoryPath, canOverWrite);
		}

		public void MoveTo(string aTargetDirectoryPath)
		{
			File.MoveTo(aTargetDirectoryPath);
		}

		public void MoveTo(string aTargetDirectoryPath, bool canOverWrite)
		{
			File.MoveTo(aTargetDirectoryPath, canOverWrite);
		}

		public void MoveTo(Directory aTargetDirectory)
		{
			File.MoveTo(aTargetDirectory);
		}

		public void MoveTo(Directory aTargetDirectory, bool canOverWrite)
		{
			File.MoveTo(aTargetDirectory, canOverWrite);
		}

		public void Delete()
		{
			File.Delete();
		}

		public void Create()
		{
			File.Create();
		}

		public string Extension
		{
			get
			{
				return File.Extension;
			}
			set
			{
				File.Extension = value;
			}
		}
	}
}
