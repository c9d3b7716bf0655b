namespace Velvotec.Libraries.UI.Drawing.Rendering {
    using System;
    
    /// <summary>
    /// This type enumerates the kinds of border location about its own rectangular region.
    /// </summary>
    [Flags]
    public enum BorderLocationFlags {
        /// <summary>
        /// Each side is one bit, so sides combine with bitwise OR and are tested with HasFlag or a
        /// mask.
        /// </summary>
        None = 0x0,

        Top = 0x1,

        Right = 0x2,

        Bottom = 0x4,

        Left = 0x8,

        /// <summary>
        /// All is the four side bits together: 0x1 | 0x2 | 0x4 | 0x8 = 0xf.
        /// </summary>
        All = 0xf
    }
}
