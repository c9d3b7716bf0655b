/*
 * Gives managed code the User32 structures, flag and index enumerations and callback signatures
 * for native calls; two structures start with a cbSize field that the caller sets to the marshaled
 * size, and the callbacks marshal as function pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace Windows.APIs.User32
{
    // Structures, enumerations and callbacks of User32Api. The structures have the Win32 layouts;
    // the enumerations name only the Win32 values that the code uses, any other value is cast
    // from its Win32 constant.

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MSG
    {
        public IntPtr hwnd;
        public uint message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        /// <summary>
        /// pt holds the cursor position, in screen coordinates, at the time the message was posted.
        /// </summary>
        public POINT pt;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public int fErase;
        public RECT rcPaint;
        public int fRestore;
        public int fIncUpdate;
        /// <summary>
        /// The array is marshaled inline as 32 bytes, so the structure's size matches the native
        /// PAINTSTRUCT.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }

    /// <summary>
    /// The lParam of a low-level mouse hook (MSLLHOOKSTRUCT).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MOUSEINFO
    {
        public POINT pt;
        public uint mouseData;
        public uint flags;
        public uint time;
        /// <summary>
        /// dwExtraInfo is pointer-sized, so in a 64-bit process the structure grows and gets
        /// padding before this field.
        /// </summary>
        public IntPtr dwExtraInfo;
    }

    /// <summary>
    /// MOUSEINPUT is the largest member of the Win32 union, so it gives INPUT its full size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct INPUT
    {
        /// <summary>
        /// A type of 0 (INPUT_MOUSE) marks mouse input, the only kind this layout holds.
        /// </summary>
        public uint type;
        public MOUSEINPUT mi;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MOUSEINPUT
    {
        public int dx;
        public int dy;
        public uint mouseData;
        public uint dwFlags;
        public uint time;
        public IntPtr dwExtraInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct WNDCLASS
    {
        public WindowClassStyle style;
        /// <summary>
        /// The delegate is marshaled as a function pointer that Windows calls for each message of
        /// the class, so the delegate object must stay referenced while the class is registered, or
        /// the garbage collector can free it.
        /// </summary>
        public WNDPROC lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        public IntPtr hInstance;
        public IntPtr hIcon;
        public IntPtr hCursor;
        public IntPtr hbrBackground;
        /// <summary>
        /// With CharSet.Ansi both strings are marshaled as ANSI character pointers, matching the A
        /// versions of the class functions.
        /// </summary>
        public string lpszMenuName;
        public string lpszClassName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NONCLIENTMETRICS
    {
        /// <summary>
        /// cbSize must hold the marshaled size of this structure before it is passed; the ANSI
        /// LOGFONT members decide that size.
        /// </summary>
        public uint cbSize;
        public int iBorderWidth;
        public int iScrollWidth;
        public int iScrollHeight;
        public int iCaptionWidth;
        public int iCaptionHeight;
        public LOGFONT lfCaptionFont;
        public int iSmCaptionWidth;
        public int iSmCaptionHeight;
        public LOGFONT lfSmCaptionFont;
        public int iMenuWidth;
        public int iMenuHeight;
        public LOGFONT lfMenuFont;
        public LOGFONT lfStatusFont;
        public LOGFONT lfMessageFont;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        /// <summary>
        /// Under CharSet.Ansi the face name takes 32 bytes inline, the LF_FACESIZE limit including
        /// the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TRACKMOUSEEVENT
    {
        /// <summary>
        /// TrackMouseEvent needs cbSize set to the marshaled size of this structure.
        /// </summary>
        public uint cbSize;
        public uint dwFlags;
        public IntPtr hwndTrack;
        public uint dwHoverTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BLENDFUNCTION
    {
        public byte BlendOp;
        public byte BlendFlags;
        /// <summary>
        /// Ranges from 0 (transparent) to 255 (opaque) and applies to the whole source.
        /// </summary>
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }

    public enum WindowsMessageKind : uint
    {
        GetHeaderInfo = 0x101F, // LVM_GETHEADER
    }

    public enum SystemMetricsType : int
    {
        SM_CYCAPTION = 4,
        SM_CXFRAME = 32,
        SM_CYFRAME = 33,
    }

    [Flags]
    public enum LayeredWindowFlags : uint
    {
        /// <summary>
        /// The flags combine: LWA_COLORKEY | LWA_ALPHA (3) makes the key color transparent and
        /// applies the alpha to the rest.
        /// </summary>
        LWA_COLORKEY = 0x1,
        LWA_ALPHA = 0x2,
    }

    public enum SystemParametersKind : uint { }

    public enum SystemColorTypes : int { }

    public enum SetWindowLongType : int { }

    [Flags]
    public enum SetWindowsPosFlags : uint { }

    public enum SetWindowsPosPosition : int { }

    public enum ShowWindowCommand : int { }

    public enum ScrollBarShowKind : int { }

    [Flags]
    public enum RedrawWindowFlags : uint { }

    public enum PeekMessageType : uint { }

    public enum MouseOperationKind : int { }

    [Flags]
    public enum ModufuerKind : uint
    {
        /// <summary>
        /// The values combine with bitwise or; for example MOD_CONTROL | MOD_SHIFT gives 0x6.
        /// </summary>
        MOD_ALT = 0x1,
        MOD_CONTROL = 0x2,
        MOD_SHIFT = 0x4,
        MOD_WIN = 0x8,
    }

    public enum UpdateLayeredWindowFlags : uint { }

    public enum CursorName : int { }

    /// <summary>
    /// As with the window procedure, a delegate passed as a hook or timer callback must stay
    /// referenced for as long as Windows can still call it.
    /// </summary>
    public delegate int MouseHookDelegate(int nCode, MouseOperationKind aMouseOperationKind, ref MOUSEINFO aMouseInfo);

    public delegate void TimerProc(IntPtr hwnd, uint uMsg, uint nIDEvent, uint dwTime);
}
