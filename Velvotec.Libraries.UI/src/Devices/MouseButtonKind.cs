/*
 * Numbers mouse buttons in sequence from None = 0 to XButton2 = 5; the values are not bit flags.
 */
namespace Velvotec.Libraries.UI.Devices {
	using System.Windows.Forms;

	public enum MouseButtonKind {
		None = 0,

		LeftButton = 1,

		MiddleButton = 2,

		RightButton = 3,

		XButton1 = 4,

		XButton2 = 5
	}
}
