using System.Runtime.InteropServices;

namespace Windows.APIs.Winmm
{
    /// <summary>
    /// This class holds declarations only.
    /// </summary>
    public static class WinmmApi
    {
        [DllImport("winmm.dll", EntryPoint = "PlaySound")]
        public static extern bool PlaySound(string pszSound, int hmod, SoundPlayKind fdwSound);
    }

    public enum SoundPlayKind : uint
    {
        SndSync = 0x0, // SND_SYNC: returns when the sound has finished
    }
}
