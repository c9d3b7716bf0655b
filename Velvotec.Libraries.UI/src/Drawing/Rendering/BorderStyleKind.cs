namespace Velvotec.Libraries.UI.Drawing.Rendering {
    using System.Drawing.Drawing2D;

    /// <summary>
    /// This type enumerates the kinds of border style.
    /// </summary>
    public enum BorderStyleKind {
        /// <summary>
        /// None is zero, so a default value draws no border; the other members map one-to-one with
        /// the Layers enum of the same name.
        /// </summary>
        None = 0x0,

        Solid = 0x1,

        Dashed = 0x2,

        Dotted = 0x3
    }
}
