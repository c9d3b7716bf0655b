/*
 * Declares the GDI StretchBlt call with its raster operation code and the Win32 SIZE structure.
 */
using System;
using System.Runtime.InteropServices;

namespace Windows.APIs.Gdi32
{
    /// <summary>
    /// This class holds declarations only.
    /// </summary>
    public static class Gdi32Api
    {
        /// <summary>
        /// StretchBlt copies the source rectangle into the destination rectangle, scaling it when
        /// the two sizes differ, and returns false on failure.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "StretchBlt")]
        public static extern bool StretchBlt(
          IntPtr hdcDest,
          int xDest,
          int yDest,
          int wDest,
          int hDest,
          IntPtr hdcSrc,
          int xSrc,
          int ySrc,
          int wSrc,
          int hSrc,
          RasterOperationKind rop);
    }

    public enum RasterOperationKind : uint
    {
        SourceCopy = 0x00CC0020, // SRCCOPY
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SIZE
    {
        public int cx;
        public int cy;
    }
}
