/*
 * Cancellable event data carrying the control a window message came from, together with that
 * message; Cancel is inherited from CancelEventArgs for a handler to set.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// Formまたはコントロールの処理をキャンセルする可能性のあるメッセージの情報を提供します。
	/// </summary>
	public class WindowsMessageCancelEventArgs : CancelEventArgs
	{
		private readonly Control _control;

		/// <summary>
		/// 受信したウィンドウズメッセージです。
		/// </summary>
		private readonly Message _message = new Message();

		/// <summary>
		/// WindowsMessageCancelEventArgs クラスの新しいインスタンスを構築させます。
		/// </summary>
		/// <param name="aControl">キャンセル可能なイベントがあるメッセージの起源です。</param>
		/// <param name="aMessage"><paramref name="aControl"/> の機能により発生されたメッセージです。</param>
		public WindowsMessageCancelEventArgs(Control aControl, ref Message aMessage)
		{
			Velvotec.Assertions.Asserts.ForArgument.That(aControl, "aControl").InstanceIsCreated();
			Velvotec.Assertions.Asserts.ForArgument.That(aMessage, "aMessage").InstanceIsCreated();
			this._control = aControl;
			// Message is a struct, so this field holds a copy taken at construction, and the
			// property returns further copies.
			this._message = aMessage;
		}

		/// <summary>
		/// キャンセル可能なイベントがある起点のコントロールを取得します。
		/// </summary>
		public Control Control
		{
			get
			{
				return this._control;
			}
		}
		/// <summary>
		/// 受信したウィンドウズメッセージを取得します。
		/// </summary>
		public Message Message
		{
			get
			{
				return this._message;
			}
		}
	}
}
