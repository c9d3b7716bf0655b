/*
 * Extension method that sends a Windows message to a control's window through the User32 wrapper
 * and returns the reply.
 */
using System;
using System.Windows.Forms;
using Windows.APIs.User32;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// コントロールの拡張メソッドです。
	/// </summary>
	public static class ControlExtender
	{
		/// <summary>
		/// コントロールのウィンドウにメッセージを送り、その結果を返します。
		/// </summary>
		public static IntPtr SendMessage(this Control aControl, WindowsMessageKind aMessageKind, IntPtr aWParam, IntPtr anLParam)
		{
			// Reading Handle makes WinForms create the window if it does not exist yet.
			return User32Api.SendMessage(aControl.Handle, aMessageKind, aWParam, anLParam);
		}
	}
}
