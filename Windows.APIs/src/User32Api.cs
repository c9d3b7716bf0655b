/*
 * Declares P/Invoke entry points into user32.dll, along with enums of Win32 constants and a
 * window-procedure delegate. Managed code uses them to create and paint windows, run a message
 * loop, move focus, read keyboard and mouse state, install hooks and read system settings. Each
 * extern maps to the native export named in its DllImport, and enum parameters marshal as their
 * underlying integers, so callers pass typed flags instead of raw numbers. The file holds no
 * state. Handles it returns, such as device contexts, hooks, timers and hot keys, are the caller's
 * to release through the matching call here, for example GetDC with ReleaseDC or BeginPaint with
 * EndPaint.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Windows.APIs.User32
{
    /// <summary>
    /// Several natives appear as overloads sharing one EntryPoint, so one export can be called with
    /// different parameter shapes; SendMessage, for instance, takes IntPtr, int, StringBuilder or
    /// out int arguments.
    /// </summary>
    public static class User32Api
    {
        /// <summary>
        /// System.Drawing.Point has two int fields laid out like the native POINT, so it can
        /// receive the caret position directly; per Win32 the position is in client coordinates of
        /// the window owning the caret.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetCaretPos(out Point lpPoint);

        [DllImport("User32.dll", EntryPoint = "DestroyIcon")]
        public static extern bool DestroyIcon(global::System.IntPtr hIcon);

        /// <summary>
        /// This form passes pvParam by value as a 32-bit number, so it fits actions whose pvParam
        /// is a plain value; the SystemParametersInfoA overloads further down take out or ref
        /// parameters for actions that write into a buffer.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, uint pvParam, uint fWinIni);

        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        public static extern global::System.IntPtr SetActiveWindow(global::System.IntPtr hwnd);

        /// <summary>
        /// Joins or separates the input state of two threads, whose ids come from
        /// GetWindowThreadProcessId; while attached, focus calls can act on the other thread's
        /// windows, and each attach needs a later call with fAttach false to undo it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "AttachThreadInput")]
        public static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        /// <summary>
        /// Grows lpRect in place from a wanted client area to the full window rectangle for the
        /// given styles, so a client rect of 0,0,200,100 with a caption and border comes back with
        /// negative left and top and larger right and bottom.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "AdjustWindowRectEx")]
        public static extern bool AdjustWindowRectEx(
          ref RECT lpRect,
          WindowStyle dwStyle,
          bool bMenu,
          WindowsExtendedStyle dwExStyle);

        /// <summary>
        /// Valid only while handling WM_PAINT and must be paired with EndPaint on the same
        /// PAINTSTRUCT; the returned device context lasts until EndPaint.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "BeginPaint")]
        public static extern global::System.IntPtr BeginPaint(global::System.IntPtr hwnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        /// <summary>
        /// The native wParam and lParam are typed here as MouseOperationKind and a MOUSEINFO
        /// reference, so a mouse hook callback can forward its own arguments unchanged; per Win32,
        /// a hook must return this result whenever nCode is negative.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(
          IntPtr hhk,
          int nCode,
          MouseOperationKind aMouseOperationKind,
          ref MOUSEINFO aMouseInfo);

        /// <summary>
        /// Default DllImport marshaling sends both names as ANSI strings, matching the A export;
        /// lpszClassName must name a class already registered, for example through RegisterClassA,
        /// and a zero handle means creation failed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr CreateWindowExA(
          WindowsExtendedStyle dwExStyle,
          string lpszClassName,
          string lpszWindowName,
          WindowStyle style,
          int x,
          int y,
          int width,
          int height,
          IntPtr hWndParent,
          IntPtr hMenu,
          IntPtr hInst,
          IntPtr pvParam);

        /// <summary>
        /// Rewrites the point in place from client to screen coordinates; ScreenToClient below does
        /// the reverse.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ClientToScreen")]
        public static extern bool ClientToScreen(global::System.IntPtr hWnd, ref POINT lpPoint);

        /// <summary>
        /// The native CloseWindow minimizes the window; DestroyWindow is the call that removes it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "CloseWindow")]
        public static extern bool CloseWindow(global::System.IntPtr hWnd);

        /// <summary>
        /// NextWnd must be the handle SetClipboardViewer returned for hWnd, so the viewers on
        /// either side of hWnd stay linked after it leaves.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ChangeClipboardChain")]
        public static extern uint ChangeClipboardChain(global::System.IntPtr hWnd, global::System.IntPtr NextWnd);

        /// <summary>
        /// The int wParam and lParam match the WNDPROC delegate below, so such a procedure can pass
        /// unhandled messages straight through.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DefWindowProcA")]
        public static extern int DefWindowProcA(global::System.IntPtr hwnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "DestroyWindow")]
        public static extern bool DestroyWindow(global::System.IntPtr hWnd);

        /// <summary>
        /// Delivers a message from GetMessageA or PeekMessageA to its window procedure; in a loop
        /// TranslateMessage runs first so key presses also produce character messages.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DispatchMessageA")]
        public static extern int DispatchMessageA(ref MSG msg);

        /// <summary>
        /// Covers the whole window, caption and borders included, while GetDC covers only the
        /// client area; both handles go back through ReleaseDC.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        public static extern global::System.IntPtr GetWindowDC(global::System.IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(out Point lpPoint);

        /// <summary>
        /// A negative result, meaning the high bit is set, tells that the key is down at the moment
        /// of the call, independent of this thread's message queue.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState")]
        public static extern short GetAsyncKeyState(int vKey);
       

        /// <summary>
        /// lpKeyState must hold 256 bytes, one per virtual key; a set high bit marks a key that is
        /// down, and for toggle keys such as caps lock the low bit marks it on. ToAscii accepts the
        /// same array.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
        public static extern int GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll", EntryPoint = "GetFocus")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll", EntryPoint = "GetParent")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        /// <summary>
        /// Writes at most nMaxCount - 1 characters plus a terminating null, so size the builder
        /// from GetWindowTextLengthA plus one: a 5-character title needs nMaxCount 6.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowTextA")]
        public static extern int GetWindowTextA(IntPtr hwnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Returns the id of the thread that created the window and writes the owning process id;
        /// the IntPtr overload below allows IntPtr.Zero when only the thread id is wanted.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern int GetWindowTextLengthA([In] IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);


        [DllImport("user32.dll", EntryPoint = "GetCapture")]
        public static extern global::System.IntPtr GetCapture();

        [DllImport("user32.dll", EntryPoint = "GetMessageExtraInfo")]
        public static extern global::System.IntPtr GetMessageExtraInfo();

        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        public static extern int GetSystemMetrics(SystemMetricsType nIndex);

        [DllImport("user32.dll", EntryPoint = "GetSysColor")]
        public static extern int GetSysColor(SystemColorTypes colorTypes);

        /// <summary>
        /// Reports key state as of the last message this thread read, unlike GetAsyncKeyState; a
        /// negative result means down, and (GetKeyState(VK_CAPITAL) &amp; 1) == 1 means caps lock
        /// is on.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern short GetKeyState(VirtualKeyType nVirtKey);

        /// <summary>
        /// Screen coordinates including the non-client area; GetClientRect below returns client
        /// coordinates, so its left and top are always 0.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        public static extern bool GetWindowRect(global::System.IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll", EntryPoint = "GetDC")]
        public static extern global::System.IntPtr GetDC(global::System.IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", EntryPoint = "GetClientRect")]
        public static extern bool GetClientRect(global::System.IntPtr hwnd, out RECT rect);

        /// <summary>
        /// Blocks until a message arrives; it returns 0 on WM_QUIT, such as one posted by
        /// PostQuitMessage, and -1 on error, so a loop should continue only while the result is
        /// above 0. Zero filters accept every message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMessageA")]
        public static extern int GetMessageA(out MSG msg, global::System.IntPtr hwnd, int minFilter, int maxFilter);

        /// <summary>
        /// Reads the 32-bit value at nIndex, such as the current style bits, which can be changed
        /// and written back through SetWindowLongA.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongA")]
        public static extern int GetWindowLongA(global::System.IntPtr hWnd, SetWindowLongType nIndex);

        [DllImport("user32.dll", EntryPoint = "EndPaint")]
        public static extern bool EndPaint(global::System.IntPtr hwnd, ref PAINTSTRUCT ps);


        [DllImport("user32.dll", EntryPoint = "GetLastActivePopup")]
        public static extern global::System.IntPtr GetLastActivePopup(global::System.IntPtr hwnd);

        /// <summary>
        /// Succeeds only while the calling task has the clipboard open.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EmptyClipboard")]
        public static extern bool EmptyClipboard();

        /// <summary>
        /// A null class name or title matches any value, so either argument alone can select a
        /// top-level window; zero means none matched.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern global::System.IntPtr FindWindow(StringBuilder lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "FillRect")]
        public static extern int FillRect(global::System.IntPtr hDC, ref RECT lprc, global::System.IntPtr hbr);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern global::System.IntPtr ReleaseCapture();

        /// <summary>
        /// Once registered, pressing the combination posts WM_HOTKEY with wParam equal to id to
        /// hWnd; zero means the combination is taken or invalid. Each id must later be freed
        /// through UnregisterHotKey with the same window and id.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterHotKey")]
        public static extern int RegisterHotKey(global::System.IntPtr hWnd, int id, ModufuerKind fsModufuers, Keys vk);

        /// <summary>
        /// Passing IntPtr.Zero for both update arguments redraws the whole window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RedrawWindow")]
        public static extern bool RedrawWindow(global::System.IntPtr hWnd, global::System.IntPtr lprcUpdate, global::System.IntPtr hrgnUpdate, RedrawWindowFlags flags);

        /// <summary>
        /// The native side keeps only a function pointer, so the caller must keep the
        /// MouseHookDelegate instance referenced until UnhookWindowsHookEx, or the garbage
        /// collector may free it. The returned handle is the hhk for CallNextHookEx and
        /// UnhookWindowsHookEx.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern global::System.IntPtr SetWindowsHookEx(int idHook, MouseHookDelegate hookDelegate, global::System.IntPtr hMod, uint dwThreadId);

        /// <summary>
        /// The returned handle is the next viewer in the chain; keep it for ChangeClipboardChain
        /// and for forwarding clipboard messages.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetClipboardViewer")]
        public static extern global::System.IntPtr SetClipboardViewer(global::System.IntPtr hWndNewViewer);

        /// <summary>
        /// Waits until the target window procedure has handled the message and returns its result;
        /// PostMessageA below queues the message and returns at once.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern global::System.IntPtr SendMessage(global::System.IntPtr hWnd, WindowsMessageKind Msg, global::System.IntPtr wParam, global::System.IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SetClassLongA")]
        public static extern int SetClassLongA(int hwnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Typed to take WindowStyle, so it suits the style index; it returns the previous value.
        /// Per Win32, frame style changes take effect after a SetWindowPos call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        public static extern int SetWindowLongA(global::System.IntPtr hWnd, SetWindowLongType nIndex, WindowStyle dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowTextA")]
        public static extern bool SetWindowTextA(global::System.IntPtr hWnd, string lpString);

        [DllImport("user32.dll", EntryPoint = "SetCapture")]
        public static extern global::System.IntPtr SetCapture(global::System.IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        public static extern int SetCursorPos(int aX, int aY);


        [DllImport("user32.dll", EntryPoint = "SetWindowRgn")]
        public static extern int SetWindowRgn(global::System.IntPtr hWnd, int hRgn, int bRedraw);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(
          global::System.IntPtr hWnd,
          WindowsMessageKind Msg,
          int wParam,
          int lParam);

        /// <summary>
        /// Lets a message fill a text buffer, such as a request for a control's text; the builder
        /// needs enough capacity for the reply.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(
         global::System.IntPtr hWnd,
         WindowsMessageKind Msg,
         int wParam,
         StringBuilder lParam);

        /// <summary>
        /// Fits messages that return two values through pointers in wParam and lParam, for example
        /// an edit control's selection start and end.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(
          global::System.IntPtr hWnd,
          WindowsMessageKind Msg,
          out int wParam,
          out int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessageA(
          global::System.IntPtr hWnd,
          WindowsMessageKind Msg,
          int wParam,
          int lParam);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern IntPtr SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// cbSize must be the byte size of one INPUT, such as Marshal.SizeOf(typeof(INPUT)); the
        /// result counts events inserted, so a value below nInputs means some were blocked.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendInput")]
        public static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);


        /// <summary>
        /// As with hooks, the TimerProc delegate must stay referenced until KillTimer with the same
        /// hwnd and id; with hwnd zero the return value is a new id to use instead of nIDEvent.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetTimer")]
        public static extern uint SetTimer(global::System.IntPtr hwnd, uint nIDEvent, uint uElapse, TimerProc lpTimerFunc);

        [DllImport("user32.dll", EntryPoint = "SetCursor")]
        public static extern global::System.IntPtr SetCursor(global::System.IntPtr hCursor);

        /// <summary>
        /// Acts only on a window with the layered extended style; bAlpha 0 is fully transparent and
        /// 255 opaque, and crKey is a 0x00BBGGRR color used when the flags choose color keying.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetLayeredWindowAttributes")]
        public static extern int SetLayeredWindowAttributes(
          global::System.IntPtr hwnd,
          int crKey,
          byte bAlpha,
          LayeredWindowFlags dwFlags);

        [DllImport("user32.dll", EntryPoint = "ScreenToClient")]
        public static extern bool ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("user32.dll", EntryPoint = "SetParent")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", EntryPoint = "SetFocus")]
        public static extern IntPtr SetFocus(global::System.IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowScrollBar")]
        public static extern int ShowScrollBar(global::System.IntPtr handle, ScrollBarShowKind wBar, int bShow);

        /// <summary>
        /// Each overload fits a different pvParam shape: a RECT, such as the work area, an int, or
        /// a bool. The action in uiKind decides what the native side writes, so the overload must
        /// match the action.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoA")]
        public static extern bool SystemParametersInfoA(
          SystemParametersKind uiKind,
          uint uiParam,
          out RECT pvParam,
          uint fWinIni);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoA")]
        public static extern bool SystemParametersInfoA(
          SystemParametersKind uiKind,
          uint uiParam,
          out int pvParam,
          uint fWinIni);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoA")]
        public static extern bool SystemParametersInfoA(
          SystemParametersKind uiKind,
          uint uiParam,
          out bool pvParam,
          uint fWinIni);

        /// <summary>
        /// Per Win32, the struct's cbSize member and uiParam must both equal the struct's byte size
        /// before the call, or it fails.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoA")]
        public static extern bool SystemParametersInfoA(
          uint uiAction,
          uint uiParam,
          ref NONCLIENTMETRICS pvParam,
          uint fWinIni);

        /// <summary>
        /// This overload places the window after a real window handle; the next one takes the
        /// special z-order positions through SetWindowsPosPosition, and uFlags decide whether
        /// position, size or z-order are ignored.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        public static extern bool SetWindowPos(
          global::System.IntPtr hwnd,
          global::System.IntPtr hWndInsertAfter,
          int X,
          int Y,
          int cx,
          int cy,
          SetWindowsPosFlags uFlags);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        public static extern bool SetWindowPos(
          global::System.IntPtr hwnd,
          SetWindowsPosPosition hWndInsertAfter,
          int X,
          int Y,
          int cx,
          int cy,
          SetWindowsPosFlags uFlags);

        /// <summary>
        /// Posts the show request and returns without waiting, so it fits windows owned by another
        /// thread; cmdShow is a raw int here rather than ShowWindowCommand.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool ShowWindowAsync(global::System.IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        public static extern bool ShowWindow(global::System.IntPtr hwnd, ShowWindowCommand nCmdShow);

        /// <summary>
        /// Translates a virtual key plus the 256-byte state from GetKeyboardState into characters
        /// in lpwTransKey; the result is 0 for no translation and 1 or 2 for the number of
        /// characters written.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ToAscii")]
        public static extern int ToAscii(int uVirtKey, int uScanCode, byte[] lpbKeyState, byte[] lpwTransKey, int fuState);

        [DllImport("user32.dll", EntryPoint = "TranslateMessage")]
        public static extern bool TranslateMessage(ref MSG msg);

        /// <summary>
        /// Replaces the layered window's whole image from the source device context in one call,
        /// placing it at aDestinationPoint with aSize; the window must carry the layered extended
        /// style.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "UpdateLayeredWindow")]
        public static extern bool UpdateLayeredWindow(
          global::System.IntPtr aLayeredWindowHandle,
          global::System.IntPtr aDestinationDeviceContextHandle,
          ref POINT aDestinationPoint,
          ref Gdi32.SIZE aSize,
          global::System.IntPtr aSourceDeviceContext,
          ref POINT aSourcePoint,
          int crKey,
          ref BLENDFUNCTION aBlendFunction,
          UpdateLayeredWindowFlags aFlags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(global::System.IntPtr hhk);

        [DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
        public static extern int UnregisterHotKey(global::System.IntPtr hwnd, int id);

        [DllImport("user32.dll", EntryPoint = "UpdateWindow")]
        public static extern bool UpdateWindow(global::System.IntPtr hwnd);

        /// <summary>
        /// Queues the message and returns without waiting for it to be handled; false means it
        /// could not be posted.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        public static extern bool PostMessageA(
          IntPtr hwnd,
          WindowsMessageKind Msg,
          int wParam,
          int lParam);

        /// <summary>
        /// Synthesizes one key event, and dwFlags chooses press or release, so each press needs a
        /// matching release call or the system sees the key held down; SendInput above sends
        /// batches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(
          byte bVk,
          byte bScan,
          uint dwFlags,
          UIntPtr dwExtraInfo);

        /// <summary>
        /// Width and height include the non-client area, as with GetWindowRect.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        public static extern int MoveWindow(
          global::System.IntPtr aWindowHandle,
          int aX,
          int aY,
          int aWidth,
          int aHeight,
          bool isEnableRepaint);

        [DllImport("user32.dll", EntryPoint = "KillTimer")]
        public static extern bool KillTimer(global::System.IntPtr hwnd, uint uIDEvent);

        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        public static extern bool IsWindowVisible(global::System.IntPtr hWnd);

        /// <summary>
        /// This overload invalidates just the given rectangle; the IntPtr one below accepts
        /// IntPtr.Zero for the whole client area. The repaint arrives later as WM_PAINT, or at once
        /// through UpdateWindow.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "InvalidateRect")]
        public static extern bool InvalidateRect(
          global::System.IntPtr hWnd,
          ref RECT hRgn,
          bool bErase);

        [DllImport("user32.dll", EntryPoint = "InvalidateRect")]
        public static extern bool InvalidateRect(global::System.IntPtr hWnd, IntPtr hRgn, bool bErase);

        [DllImport("user32.dll", EntryPoint = "TrackMouseEvent")]
        public static extern bool TrackMouseEvent(ref TRACKMOUSEEVENT lpEventTrack);

        /// <summary>
        /// Per Win32, system cursors are loaded with hInstance IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadCursorA")]
        public static extern global::System.IntPtr LoadCursorA(global::System.IntPtr hInstance, CursorName lpCursorName);

        /// <summary>
        /// Returns the same id for the same name in every process, so separate programs can agree
        /// on a message; zero means failure. It is typed as WindowsMessageKind to pass straight to
        /// SendMessage or PostMessageA.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA")]
        public static extern WindowsMessageKind RegisterWindowMessageA(string msgName);

        /// <summary>
        /// Zero means registration failed; the class must be registered before CreateWindowExA can
        /// use its name.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterClassA")]
        public static extern int RegisterClassA(ref WNDCLASS wc);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(global::System.IntPtr hwnd, global::System.IntPtr hDC);

        /// <summary>
        /// Makes the next GetMessageA call return 0, ending a loop that runs while the result is
        /// positive.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostQuitMessage")]
        public static extern void PostQuitMessage(int nExitCode);


        /// <summary>
        /// Returns at once, true only when a message was available; wRemoveMsg picks whether that
        /// message also leaves the queue.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PeekMessageA")]
        public static extern bool PeekMessageA(
          out MSG lpMsg,
          IntPtr hWnd,
          uint wMsgFilterMin,
          uint wMsgFilterMax,
          PeekMessageType wRemoveMsg);

        /// <summary>
        /// POINT is passed by value in screen coordinates, such as those from GetCursorPos.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        public static extern IntPtr WindowFromPoint(POINT Point);
    }

    /// <summary>
    /// Win32 virtual-key codes for GetKeyState; VK_SHIFT, VK_CONTROL and VK_MENU report either
    /// side, while the L and R members test one side.
    /// </summary>
    public enum VirtualKeyType : int
    {
        VK_SHIFT = 16, // SHIFT key
        VK_CONTROL = 17, // CTRL key
        VK_MENU = 18, // ALT key
        VK_LSHIFT = 160, // Left SHIFT key
        VK_RSHIFT = 161, // Right SHIFT key
        VK_LCONTROL = 162, // Left CONTROL key
        VK_RCONTROL = 163, // Right CONTROL key
        VK_LMENU = 164, // Left MENU key
        VK_RMENU = 165, // Right MENU key
        VK_LWIN = 91, // Left Windows
        VK_RWIN = 92, // Right Windows
        VK_CAPITAL = 0x14, // CAPS Lock
    }


    /// <summary>
    /// Matches DefWindowProcA so unhandled messages can pass through; any instance given to native
    /// code must stay referenced while it can be called.
    /// </summary>
    public delegate int WNDPROC(IntPtr hwnd, int msg, int wParam, int lParam);


    /// <summary>
    /// The sign carries the direction: Forward is +1, Backward is -1 and None is 0.
    /// </summary>
    public enum WheelDirection : int
    {
        None = 0,
        Forward = 1,
        Backward = -1,
    }


    /// <summary>
    /// Bit flags combined with OR; CS_HREDRAW | CS_VREDRAW is 0x3, repainting the whole window when
    /// its width or height changes.
    /// </summary>
    public enum WindowClassStyle : uint
    {
        CS_VREDRAW = 0x1,
        CS_HREDRAW = 0x2,
        CS_DBLCLKS = 0x8,
        CS_OWNDC = 0x20,
        CS_CLASSDC = 0x40,
        CS_PARENTDC = 0x80,
        CS_NOCLOSE = 0x200,
        CS_SAVEBITS = 0x800,
        CS_BYTEALIGNCLIENT = 0x1000,
        CS_BYTEALIGNWINDOW = 0x2000,
        CS_GLOBALCLASS = 0x4000,
        CS_IME = 0x00010000,
        CS_DROPSHADOW = 0x00020000,
    }


    /// <summary>
    /// The underlying type is uint because WS_POPUP sets the top bit, 0x80000000, which a positive
    /// int cannot hold.
    /// </summary>
    public enum WindowStyle : uint
    {
        WS_OVERLAPPED = 0,
        WS_POPUP = 0x80000000,
        WS_CHILD = 0x40000000,
        WS_MINIMIZE = 0x20000000,
        WS_VISIBLE = 0x10000000,
        WS_DISABLED = 0x08000000,
        WS_CLIPSIBLINGS = 0x04000000,
        WS_CLIPCHILDREN = 0x02000000,
        WS_MAXIMIZE = 0x01000000,
        /// <summary>
        /// WS_CAPTION equals WS_BORDER | WS_DLGFRAME, so testing style &amp; WS_BORDER is also
        /// nonzero for any captioned window.
        /// </summary>
        WS_CAPTION = 0x00C00000,
        WS_BORDER = 0x00800000,
        WS_DLGFRAME = 0x00400000,
        WS_VSCROLL = 0x00200000,
        WS_HSCROLL = 0x00100000,
        WS_SYSMENU = 0x00080000,
        WS_THICKFRAME = 0x00040000,
        WS_GROUP = 0x00020000,
        WS_TABSTOP = 0x00010000,
        /// <summary>
        /// WS_MINIMIZEBOX shares 0x20000 with WS_GROUP, and WS_MAXIMIZEBOX shares 0x10000 with
        /// WS_TABSTOP; Win32 reads them by window kind, and ToString may print either name.
        /// </summary>
        WS_MINIMIZEBOX = 0x00020000,
        WS_MAXIMIZEBOX = 0x00010000,
        WS_TILED = WS_OVERLAPPED,
        WS_ICONIC = WS_MINIMIZE,
        WS_SIZEBOX = WS_THICKFRAME,
        /// <summary>
        /// Refers to WS_OVERLAPPEDWINDOW declared below; C# resolves enum member references
        /// regardless of order.
        /// </summary>
        WS_TILEDWINDOW = WS_OVERLAPPEDWINDOW,
        /// <summary>
        /// Works out to 0x00CF0000: 0xC00000 caption + 0x80000 sysmenu + 0x40000 thickframe +
        /// 0x20000 + 0x10000 for the two boxes.
        /// </summary>
        WS_OVERLAPPEDWINDOW = (WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU | WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX),
        /// <summary>
        /// Works out to 0x80880000: 0x80000000 popup + 0x800000 border + 0x80000 sysmenu.
        /// </summary>
        WS_POPUPWINDOW = (WS_POPUP | WS_BORDER | WS_SYSMENU),
        WS_CHILDWINDOW = (WS_CHILD),
    }

    /// <summary>
    /// Passed as dwExStyle to CreateWindowExA and AdjustWindowRectEx. WS_EX_LEFT, WS_EX_LTRREADING
    /// and WS_EX_RIGHTSCROLLBAR are zero, so OR-ing them changes nothing and a bitwise AND test
    /// with them always yields zero.
    /// </summary>
    public enum WindowsExtendedStyle : uint
    {
        WS_EX_DLGMODALFRAME = 0x00000001,
        WS_EX_NOPARENTNOTIFY = 0x00000004,
        WS_EX_TOPMOST = 0x00000008,
        WS_EX_ACCEPTFILES = 0x00000010,
        WS_EX_TRANSPARENT = 0x00000020,
        WS_EX_MDICHILD = 0x00000040,
        WS_EX_TOOLWINDOW = 0x00000080,
        WS_EX_WINDOWEDGE = 0x00000100,
        WS_EX_CLIENTEDGE = 0x00000200,
        WS_EX_CONTEXTHELP = 0x00000400,
        WS_EX_RIGHT = 0x00001000,
        WS_EX_LEFT = 0x00000000,
        WS_EX_RTLREADING = 0x00002000,
        WS_EX_LTRREADING = 0x00000000,
        WS_EX_LEFTSCROLLBAR = 0x00004000,
        WS_EX_RIGHTSCROLLBAR = 0x00000000,
        WS_EX_CONTROLPARENT = 0x00010000,
        WS_EX_STATICEDGE = 0x00020000,
        WS_EX_APPWINDOW = 0x00040000,
        /// <summary>
        /// Works out to 0x300: window edge 0x100 plus client edge 0x200.
        /// </summary>
        WS_EX_OVERLAPPEDWINDOW = (WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE),
        /// <summary>
        /// Works out to 0x188: 0x100 + 0x80 + 0x8.
        /// </summary>
        WS_EX_PALETTEWINDOW = (WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST),
    }
}
