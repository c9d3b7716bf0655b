/*
 * Static shortcuts that return System.Windows.Forms.Screen values for the primary display and for
 * all displays.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Velvotec.Libraries.UI.Devices
{
	/// <summary>
	/// ディスプレイです（System.Windows.Forms.Screen の値を返します）。
	/// </summary>
	public static class Screen
	{
		public static System.Windows.Forms.Screen PrimaryScreen
		{
			get { return System.Windows.Forms.Screen.PrimaryScreen; }
		}

		public static Size PrimaryScreenSize
		{
			// Bounds covers the whole display, including the taskbar; it is not the working area.
			get { return PrimaryScreen.Bounds.Size; }
		}

		public static IEnumerable<System.Windows.Forms.Screen> Screens
		{
			get { return System.Windows.Forms.Screen.AllScreens; }
		}
	}
}
