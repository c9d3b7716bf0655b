/*
 * Brings a window to the front by its handle. When the handle belongs to a form of this process,
 * the form extension is used; otherwise the Win32 function is called.
 */
using System;
using System.Windows.Forms;
using Windows.APIs.User32;

namespace Velvotec.Libraries.UI.Windows
{
	/// <summary>
	/// ウィンドウハンドルで扱うウィンドウの操作です。
	/// </summary>
	public static class WindowUtility
	{
		/// <summary>
		/// 指定したウィンドウを最前面のアクティブウィンドウにします。フォームなら FormExtender.SetForegroundWindow と同じです。
		/// </summary>
		public static void SetForegroundWindow(IntPtr aWindowHandle)
		{
			var aForm = Control.FromHandle(aWindowHandle) as Form;
			if (aForm != null)
			{
				aForm.SetForegroundWindow();
				return;
			}
			User32Api.SetForegroundWindow(aWindowHandle);
		}
	}
}
