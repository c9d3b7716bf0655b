namespace Velvotec.Libraries.UI.Drawing {
    using System;
    
    /// <summary>
    /// This type enumerates the kinds of corner location about a rectangular region.
    /// </summary>
    [Flags]
    public enum CornerLocationFlags {
        /// <summary>
        /// None
        /// </summary>
        None = 0x0,

        /// <summary>
        /// TopLeft
        /// </summary>
        TopLeft = 0x1,

        /// <summary>
        /// TopRight
        /// </summary>
        TopRight = 0x2,

        /// <summary>
        /// BottomLeft
        /// </summary>
        BottomLeft = 0x4,

        /// <summary>
        /// BottomRight
        /// </summary>
        BottomRight = 0x8,

        /// <summary>
        /// All
        /// </summary>
        All = 0xf
    }
}
