namespace Velvotec.Libraries.UI.Drawing {
    using System;

	/// <summary>
	/// This type enumerates the kinds of side of a rectangle.
	/// </summary>
	[Flags]
	public enum RectangleSideFlags {
        /// <summary>
        /// None
        /// </summary>
		None = 0x0,

        /// <summary>
        /// Top
        /// </summary>
		Top = 0x1,

        /// <summary>
        /// Bottom
        /// </summary>
		Bottom = 0x2,

        /// <summary>
        /// Left
        /// </summary>
		Left = 0x4,

        /// <summary>
        /// Right
        /// </summary>
		Right = 0x8,

        /// <summary>
        /// All
        /// </summary>
		All = 0xf
	}
}
