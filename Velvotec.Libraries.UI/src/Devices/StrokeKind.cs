namespace Velvotec.Libraries.UI.Devices {
	/// <summary>
	/// This type enumerates the kinds of drawing device stroke.
	/// </summary>
	public enum StrokeKind {
		/// <summary>
		/// Values are 0 and 2, not consecutive, so any code indexing by this value must not assume
		/// 0 and 1.
		/// </summary>
		Down = 0,

		Up = 2
	}
}
