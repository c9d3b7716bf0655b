/*
 * Stand-in for the Windows DLLs that Windows.APIs.dll calls, for Mono on
 * Linux: user32.dll, kernel32.dll, shell32.dll, winmm.dll and gdi32.dll are mapped to this
 * library by Windows.APIs/Windows.APIs.dll.config. It holds only the entry points that
 * the jobs call; the signatures match the DllImports (BOOL = int, HWND/HANDLE = pointer).
 * Built by Windows.APIs.csproj with gcc into libwin32stub.so.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <spawn.h>
#include <sys/syscall.h>

extern char **environ;

/* ---- kernel32 ---- */

/* The counter is CLOCK_MONOTONIC in nanoseconds, so the frequency is 10^9 per second. */
int QueryPerformanceCounter(int64_t *count)
{
    struct timespec now;
    if (count == NULL || clock_gettime(CLOCK_MONOTONIC, &now) != 0)
        return 0;
    *count = (int64_t)now.tv_sec * 1000000000 + now.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    if (frequency == NULL)
        return 0;
    *frequency = 1000000000;
    return 1;
}

/* ---- winmm ---- */

#define SND_ASYNC 0x0001

static uint32_t read_u32(const unsigned char *p)
{
    return p[0] | (p[1] << 8) | (p[2] << 16) | ((uint32_t)p[3] << 24);
}

/* No sound is made: TRUE when the file is a RIFF/WAVE file, FALSE otherwise. Without SND_ASYNC
 * the call returns after the clip's duration (data size / byte rate), as the real one does. */
int PlaySound(const char *sound, int module, uint32_t flags)
{
    unsigned char header[12], chunk[8], format[12];
    uint32_t byteRate = 0, dataSize = 0, size;
    FILE *file;
    (void)module;

    if (sound == NULL || (file = fopen(sound, "rb")) == NULL)
        return 0;
    if (fread(header, 1, 12, file) != 12 || memcmp(header, "RIFF", 4) != 0 || memcmp(header + 8, "WAVE", 4) != 0)
    {
        fclose(file);
        return 0;
    }
    while (fread(chunk, 1, 8, file) == 8)
    {
        size = read_u32(chunk + 4);
        if (memcmp(chunk, "fmt ", 4) == 0 && size >= 16 && fread(format, 1, 12, file) == 12)
        {
            byteRate = read_u32(format + 8);
            size -= 12;
        }
        else if (memcmp(chunk, "data", 4) == 0)
        {
            dataSize = size;
            break;
        }
        if (fseek(file, size + (size & 1), SEEK_CUR) != 0)
            break;
    }
    fclose(file);

    if (!(flags & SND_ASYNC) && byteRate != 0)
    {
        double seconds = (double)dataSize / byteRate;
        struct timespec wait = { (time_t)seconds, (long)((seconds - (time_t)seconds) * 1e9) };
        while (nanosleep(&wait, &wait) != 0)
            ;
    }
    return 1;
}

/* ---- shell32 ---- */

#define ERROR_FILE_NOT_FOUND 2
#define SE_ERR_NOASSOC 31

/* SHFILEINFOW begins with hIcon. No icon is found: the result is 0 and hIcon is zero. */
intptr_t SHGetFileInfoW(const uint16_t *path, uint32_t attributes, void **fileInfo, uint32_t fileInfoSize, uint32_t flags)
{
    (void)path; (void)attributes; (void)flags;
    if (fileInfo != NULL && fileInfoSize >= sizeof(void *))
        fileInfo[0] = NULL;
    return 0;
}

/* Opens the file or folder with xdg-open without waiting; the verb, parameters and show style
 * are not used. The result is above 32 on success, as ShellExecute's. */
intptr_t ShellExecuteA(void *hwnd, const char *operation, const char *file, const char *parameters, const char *directory, int showCommand)
{
    char *argv[3];
    pid_t pid;
    (void)hwnd; (void)operation; (void)parameters; (void)directory; (void)showCommand;

    if (file == NULL || access(file, F_OK) != 0)
        return ERROR_FILE_NOT_FOUND;
    argv[0] = "xdg-open";
    argv[1] = (char *)file;
    argv[2] = NULL;
    if (posix_spawnp(&pid, "xdg-open", NULL, NULL, argv, environ) != 0)
        return SE_ERR_NOASSOC;
    return 42;
}

/* ---- user32 ---- */

/* One window is "foreground": the last one given to SetForegroundWindow. */
static intptr_t foregroundWindow;

intptr_t GetForegroundWindow(void)
{
    return foregroundWindow;
}

intptr_t SetForegroundWindow(intptr_t hwnd)
{
    foregroundWindow = hwnd;
    return 1;
}

/* Every window belongs to the calling thread of this process. */
uint32_t GetWindowThreadProcessId(intptr_t hwnd, int32_t *processId)
{
    (void)hwnd;
    if (processId != NULL)
        *processId = (int32_t)getpid();
    return (uint32_t)syscall(SYS_gettid);
}

int AttachThreadInput(uint32_t idAttach, uint32_t idAttachTo, int attach)
{
    (void)idAttach; (void)idAttachTo; (void)attach;
    return 1;
}

/* ---- user32 and gdi32 calls of Velvotec.Libraries.UI, read from the X server ----
 * libX11 (which Mono's WinForms loads anyway) and libgdiplus (Mono's System.Drawing) are opened
 * with dlopen, so no X or GDI+ headers are needed to build this file. The stand-in keeps its own
 * connection to the display of DISPLAY, one caller at a time. A window handle (HWND) of Mono's
 * WinForms is the X id of the control's client window. */
#include <dlfcn.h>
#include <pthread.h>

typedef struct
{
    int width, height, xoffset, format;
    char *data;
    int byte_order, bitmap_unit, bitmap_bit_order, bitmap_pad, depth, bytes_per_line, bits_per_pixel;
} XImagePrefix; /* the leading members of Xlib's XImage */

static pthread_mutex_t xLock = PTHREAD_MUTEX_INITIALIZER;
static void *x11Library, *xDisplay;

static void *x11(const char *name)
{
    if (x11Library == NULL)
        x11Library = dlopen("libX11.so.6", RTLD_LAZY);
    return x11Library == NULL ? NULL : dlsym(x11Library, name);
}

/* Locks and returns the display, or NULL (unlocked) when there is no X server. */
static void *lockDisplay(void)
{
    pthread_mutex_lock(&xLock);
    if (xDisplay == NULL && x11("XOpenDisplay") != NULL)
        xDisplay = ((void *(*)(const char *))x11("XOpenDisplay"))(NULL);
    if (xDisplay == NULL)
        pthread_mutex_unlock(&xLock);
    return xDisplay;
}

/* The window below the root that holds hwnd: the top-level window a window manager sees. */
static unsigned long topLevelWindow(void *display, unsigned long window)
{
    int (*queryTree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *) =
        (int (*)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *))x11("XQueryTree");
    unsigned long root, parent, *children;
    unsigned int count;
    while (queryTree(display, window, &root, &parent, &children, &count) && parent != root && parent != 0)
    {
        ((int (*)(void *))x11("XFree"))(children);
        window = parent;
    }
    return window;
}

/* Sets _NET_WM_WINDOW_OPACITY, the X property for a window's alpha that a compositing window
 * manager applies (as Mono's Form.Opacity does). X has no colour key: LWA_COLORKEY changes
 * nothing. */
#define LWA_ALPHA 0x2
int SetLayeredWindowAttributes(uintptr_t hwnd, int colorKey, uint8_t alpha, uint32_t flags)
{
    void *display;
    unsigned long opacity = alpha * 0x01010101UL, atom;
    (void)colorKey;
    if (!(flags & LWA_ALPHA))
        return 1;
    if (hwnd == 0 || (display = lockDisplay()) == NULL)
        return 0;
    atom = ((unsigned long (*)(void *, const char *, int))x11("XInternAtom"))(display, "_NET_WM_WINDOW_OPACITY", 0);
    ((int (*)(void *, unsigned long, unsigned long, unsigned long, int, int, const void *, int))x11("XChangeProperty"))(
        display, topLevelWindow(display, hwnd), atom, 6 /* XA_CARDINAL */, 32, 0 /* PropModeReplace */, &opacity, 1);
    ((int (*)(void *, int))x11("XSync"))(display, 0);
    pthread_mutex_unlock(&xLock);
    return 1;
}

/* The size of the window from the X server; the client area of an X window is the window. */
typedef struct { int32_t left, top, right, bottom; } RECT;
int GetClientRect(uintptr_t hwnd, RECT *rect)
{
    void *display;
    unsigned long root;
    int x, y, result = 0;
    unsigned int width = 0, height = 0, border, depth;
    memset(rect, 0, sizeof(RECT));
    if (hwnd == 0 || (display = lockDisplay()) == NULL)
        return 0;
    result = ((int (*)(void *, unsigned long, unsigned long *, int *, int *, unsigned int *, unsigned int *, unsigned int *, unsigned int *))
        x11("XGetGeometry"))(display, hwnd, &root, &x, &y, &width, &height, &border, &depth);
    pthread_mutex_unlock(&xLock);
    rect->right = (int32_t)width;
    rect->bottom = (int32_t)height;
    return result != 0;
}

/* No window procedure of Mono's windows can be reached from here (and Mono's list view has no
 * native header window for LVM_GETHEADER): every message gets 0, "not handled". */
intptr_t SendMessage(uintptr_t hwnd, uint32_t message, intptr_t wParam, intptr_t lParam)
{
    (void)hwnd; (void)message; (void)wParam; (void)lParam;
    return 0;
}

/* Stand-in for the window manager's frame metrics, which X does not give to a client: the
 * caption height and frame width that Mono's WinForms itself uses (SystemInformation.CaptionHeight
 * 19, FrameBorderSize 4 x 4). Other indexes give 0, as Windows does for an unknown index. */
int GetSystemMetrics(int index)
{
    switch (index)
    {
    case 4:  /* SM_CYCAPTION */
        return 19;
    case 32: /* SM_CXFRAME */
    case 33: /* SM_CYFRAME */
        return 4;
    default:
        return 0;
    }
}

/* Whether the key is down now, from the X server's keymap (high bit set when down). Only the
 * Windows keys (the X Super keys) are mapped; any other key reads as up. */
int16_t GetKeyState(int virtualKey)
{
    char keys[32];
    unsigned long keysym = virtualKey == 91 ? 0xffeb : virtualKey == 92 ? 0xffec : 0; /* VK_LWIN, VK_RWIN */
    unsigned int keycode;
    void *display;
    if (keysym == 0 || (display = lockDisplay()) == NULL)
        return 0;
    keycode = ((unsigned char (*)(void *, unsigned long))x11("XKeysymToKeycode"))(display, keysym);
    ((int (*)(void *, char *))x11("XQueryKeymap"))(display, keys);
    pthread_mutex_unlock(&xLock);
    return (keycode != 0 && (keys[keycode / 8] & (1 << (keycode % 8)))) ? (int16_t)0x8000 : 0;
}

/* StretchBlt from the screen: the source DC this library blits from is the desktop's
 * (Graphics.FromHwnd(0)), so the source pixels are read from the X root window. Under Mono an HDC
 * is the GpGraphics of libgdiplus itself: the pixels are drawn into the destination with
 * GdipDrawImageRectRectI, scaled by libgdiplus. The part of the source rectangle outside the
 * screen is left undrawn. */
int StretchBlt(void *hdcDest, int xDest, int yDest, int wDest, int hDest,
               void *hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, uint32_t rop)
{
    static void *gdiplus;
    void *display, *bitmap = NULL, *hdc;
    XImagePrefix *image;
    int screenWidth, screenHeight, left, top, right, bottom, drawn = 0;
    (void)hdcSrc; (void)rop;
    if (hdcDest == NULL || wSrc <= 0 || hSrc <= 0 || (display = lockDisplay()) == NULL)
        return 0;
    if (gdiplus == NULL)
        gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
    screenWidth = ((int (*)(void *, int))x11("XDisplayWidth"))(display, 0);
    screenHeight = ((int (*)(void *, int))x11("XDisplayHeight"))(display, 0);
    left = xSrc < 0 ? 0 : xSrc;
    top = ySrc < 0 ? 0 : ySrc;
    right = xSrc + wSrc > screenWidth ? screenWidth : xSrc + wSrc;
    bottom = ySrc + hSrc > screenHeight ? screenHeight : ySrc + hSrc;
    image = (gdiplus == NULL || left >= right || top >= bottom) ? NULL
        : ((XImagePrefix * (*)(void *, unsigned long, int, int, unsigned int, unsigned int, unsigned long, int))x11("XGetImage"))(
            display, ((unsigned long (*)(void *))x11("XDefaultRootWindow"))(display), left, top,
            (unsigned int)(right - left), (unsigned int)(bottom - top), ~0UL, 2 /* ZPixmap */);
    pthread_mutex_unlock(&xLock);
    if (image == NULL)
        return 0;
    /* 32 bits a pixel in X's byte order on this machine: B, G, R, unused = PixelFormat32bppRGB. */
    if (image->bits_per_pixel == 32 &&
        ((int (*)(int, int, int, int, void *, void **))dlsym(gdiplus, "GdipCreateBitmapFromScan0"))(
            image->width, image->height, image->bytes_per_line, 0x22009, image->data, &bitmap) == 0)
    {
        /* The destination's HDC is held by the caller: it is handed back while drawing. */
        ((int (*)(void *, void *))dlsym(gdiplus, "GdipReleaseDC"))(hdcDest, hdcDest);
        drawn = ((int (*)(void *, void *, int, int, int, int, int, int, int, int, int, void *, void *, void *))
            dlsym(gdiplus, "GdipDrawImageRectRectI"))(hdcDest, bitmap,
                xDest + (left - xSrc) * wDest / wSrc, yDest + (top - ySrc) * hDest / hSrc,
                (right - left) * wDest / wSrc, (bottom - top) * hDest / hSrc,
                0, 0, image->width, image->height, 2 /* UnitPixel */, NULL, NULL, NULL) == 0;
        ((int (*)(void *, void **))dlsym(gdiplus, "GdipGetDC"))(hdcDest, &hdc);
        ((int (*)(void *))dlsym(gdiplus, "GdipDisposeImage"))(bitmap);
    }
    ((int (*)(void *))x11("XDestroyImage"))(image);
    return drawn;
}
