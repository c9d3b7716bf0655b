using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Velvotec.Libraries.UI.Windows
{
	/// <summary>
	/// WindowのHandleを参照するためのクラスです。
	/// </summary>
	public class Window
	{
		/// <summary>
		/// HandleのIntPtr格納用
		/// </summary>
		private readonly IntPtr _handle = IntPtr.Zero;

		/// <summary>
		/// Handleを持たないインスタンスを構築します。
		/// </summary>
		public Window()
		{

		}

		/// <summary>
		/// 指定したWindowのHandleを参照します。
		/// </summary>
		/// <param name="sourceWindowHandle">参照するWindowのHandle</param>
		public Window(IntPtr sourceWindowHandle)
		{
			// Stores the handle as given, without checks.
			this._handle = sourceWindowHandle;
		}
		/// <summary>
		/// 指定したFormのアクティブなコントロールのHandleを参照します。
		/// </summary>
		/// <param name="sourceForm">参照するForm</param>
		public Window(IContainerControl sourceForm)
		{
			// Throws if the container has no active control; Handle creates the control's handle
			// if it does not yet exist.
			this._handle = sourceForm.ActiveControl.Handle;
		}

		/// <summary>
		/// 指定したControlのHandleを参照します。
		/// </summary>
		/// <param name="sourceControl">参照するControl</param>
		public Window(Control sourceControl)
		{
			this._handle = sourceControl.Handle;
		}

		/// <summary>
		/// このインスタンスのHandleを返します。
		/// </summary>
		public IntPtr Handle
		{
			get { return this._handle; }
		}

		public void SetForeground()
		{

		}
	}
}
