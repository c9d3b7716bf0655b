/*
 * Stand-in for the Windows DLLs that Windows.APIs.dll (005_WindowsAPIsUser32) calls, for Mono on
 * Linux: user32.dll, kernel32.dll, shell32.dll, winmm.dll and gdi32.dll are mapped to this
 * library by 005_WindowsAPIsUser32/Windows.APIs.dll.config. It holds only the entry points that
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
