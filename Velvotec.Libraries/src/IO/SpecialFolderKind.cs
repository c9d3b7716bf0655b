using System;

namespace Velvotec.Libraries.IO
{
    /// <summary>
    /// Special folders that Directory.GetSpecialDirectory gives.
    /// </summary>
    public enum SpecialFolderKind
    {
        Startup = Environment.SpecialFolder.Startup,
        CommonStartup = Environment.SpecialFolder.CommonStartup,
    }
}
