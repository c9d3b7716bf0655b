using System.Drawing;

namespace Velvotec.Libraries.UI.Devices
{
	/// <summary>
	/// マウスです。
	/// </summary>
	public static class Mouse
	{
		/// <summary>
		/// カーソルの現在のスクリーン座標を取得します。
		/// </summary>
		public static Point Location
		{
			get { return System.Windows.Forms.Control.MousePosition; }
		}
	}
}
