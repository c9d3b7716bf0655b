/*
 * Immutable event data that pairs a Keys value with a ModufuerKind value. Both values are fixed in
 * the constructor, and the class has no other behaviour.
 */
using System;
using System.Windows.Forms;
using Windows.APIs.User32;

namespace Velvotec.Libraries.UI.Devices
{
	/// <summary>
	/// 押されたキーと修飾キーの情報です。
	/// </summary>
	public class KeyboardEventArgs : EventArgs
	{
		private readonly Keys _keys;

		private readonly ModufuerKind _modufuerKind;

		public KeyboardEventArgs(Keys aKeys, ModufuerKind aModufuerKind)
		{
			this._keys = aKeys;
			this._modufuerKind = aModufuerKind;
		}

		public Keys Keys
		{
			get { return this._keys; }
		}

		public ModufuerKind ModufuerKind
		{
			get { return this._modufuerKind; }
		}
	}
}
