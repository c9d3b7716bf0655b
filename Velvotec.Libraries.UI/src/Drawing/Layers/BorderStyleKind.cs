namespace Velvotec.Libraries.UI.Drawing.Layers {
    using System.Drawing.Drawing2D;

    /// <summary>
    /// This type enumerates the kinds of border style.
    /// </summary>
    public enum BorderStyleKind {
        /// <summary>
        /// None is zero, so a default-initialized field or an unset value reads as no border.
        /// </summary>
        None = 0x0,

        Solid = 0x1,

        Dashed = 0x2,

        Dotted = 0x3
    }
}
