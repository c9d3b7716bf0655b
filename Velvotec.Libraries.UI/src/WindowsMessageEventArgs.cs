/*
 * Carries a window message, together with the control that received it, to event handlers.
 */
using System;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// Formまたはコントロールが受信したウィンドウズメッセージの情報を提供します。
	/// </summary>
	public class WindowsMessageEventArgs : EventArgs
	{
		private readonly Control _control;

		private readonly Message _message;

		public WindowsMessageEventArgs(Control aControl, ref Message aMessage)
		{
			this._control = aControl;
			// Message is a struct, so this stores a copy, and changes a handler makes do not reach
			// the caller's ref argument.
			this._message = aMessage;
		}

		/// <summary>
		/// メッセージを受信したコントロールを取得します。
		/// </summary>
		public Control Control
		{
			get { return this._control; }
		}

		/// <summary>
		/// 受信したウィンドウズメッセージを取得します。
		/// </summary>
		public Message Message
		{
			get { return this._message; }
		}
	}
}
