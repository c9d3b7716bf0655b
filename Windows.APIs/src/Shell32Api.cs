/*
 * Declares the shell calls that read a file's icon and type information and that open a file with
 * its associated program, with the structure and flag values they take.
 */
using System;
using System.Runtime.InteropServices;

namespace Windows.APIs.Shell32
{
    /// <summary>
    /// This class holds declarations only.
    /// </summary>
    public static class Shell32Api
    {
        /// <summary>
        /// cbFileInfo must be the marshaled size of SHFILEINFOW; with the Icon flag, hIcon receives
        /// an icon handle that the caller releases with DestroyIcon.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfoW", CharSet = CharSet.Unicode)]
        public static extern IntPtr SHGetFileInfoW(string pszPath, uint dwFileAttributes, ref SHFILEINFOW psfi, uint cbFileInfo, ShellFileInfoFlags uFlags);

        /// <summary>
        /// A result greater than 32 means success; 32 or less is an error code.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteA", CharSet = CharSet.Ansi)]
        public static extern IntPtr ShellExecuteA(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHFILEINFOW
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// Both strings are held inline as counts of UTF-16 characters, 260 (MAX_PATH) and 80, as
        /// the native structure lays them out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    [Flags]
    public enum ShellFileInfoFlags : uint
    {
        Icon = 0x100, // SHGFI_ICON
    }

    public enum WindowShowStyleKind : int
    {
        Normal = 1, // SW_SHOWNORMAL
    }
}
