using System.Runtime.InteropServices;

namespace Windows.APIs.Kernel32
{
    /// <summary>
    /// This class holds declarations only. The BOOL results are int: zero means the call failed.
    /// </summary>
    public static class Kernel32Api
    {
        [DllImport("kernel32.dll", EntryPoint = "QueryPerformanceCounter")]
        public static extern int QueryPerformanceCounter(ref long lpPerformanceCount);

        [DllImport("kernel32.dll", EntryPoint = "QueryPerformanceFrequency")]
        public static extern int QueryPerformanceFrequency(ref long lpFrequency);
    }
}
