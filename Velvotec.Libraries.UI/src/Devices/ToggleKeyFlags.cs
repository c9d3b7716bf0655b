namespace Velvotec.Libraries.UI.Devices {
	using System;

	/// <summary>
	/// This type enumerates the kinds of toggle key.
	/// </summary>
	[Flags]
	public enum ToggleKeyFlags {
		/// <summary>
		/// Each key is one bit, so several held keys combine into one value.
		/// </summary>
		None = 0x0,

		Alt = 0x1,

		Control = 0x2,

		Shift = 0x4,

		Windows = 0x8
	}
}
