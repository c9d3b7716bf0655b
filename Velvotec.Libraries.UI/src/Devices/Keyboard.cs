/*
 * Keeps one process-wide hot key list and a single message filter that inspects key-down messages
 * in the WinForms message loop. The filter is added when the first hot key is registered and
 * removed when the last one is unregistered.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Windows.APIs.User32;

namespace Velvotec.Libraries.UI.Devices
{
	/// <summary>
	/// キーボードです。登録されたホットキーは、このアプリケーションのウィンドウに届くキー入力を
	/// フック（メッセージループのメッセージフィルタ）して判別し、一致すれば HotKey.Callied を
	/// 発生させます。一致したキー入力はウィンドウへ送られません。
	/// </summary>
	public static class Keyboard
	{
		private const int WM_KEYDOWN = 0x100;

		/// <summary>
		/// Windows sends this message instead of WM_KEYDOWN for Alt combinations and F10.
		/// </summary>
		private const int WM_SYSKEYDOWN = 0x104;

		private static readonly List<HotKey> _hotKeys = new List<HotKey>();

		private static readonly HotKeyHook _hook = new HotKeyHook();

		/// <summary>
		/// Windowsキーが押されているかを取得します。
		/// </summary>
		public static bool IsToggledWindowsKey
		{
			// GetKeyState sets the high bit while a key is held down, which makes the returned
			// short negative.
			get { return User32Api.GetKeyState(VirtualKeyType.VK_LWIN) < 0 || User32Api.GetKeyState(VirtualKeyType.VK_RWIN) < 0; }
		}

		/// <summary>
		/// ホットキーを登録します。フックは呼び出したスレッドのメッセージループに掛かります。
		/// </summary>
		public static void RegistHotKey(HotKey aHotKey)
		{
			lock (_hotKeys)
			{
				// A repeated registration returns early, so each hot key is listed once and the
				// filter is never added twice.
				if (_hotKeys.Contains(aHotKey))
					return;
				if (_hotKeys.Count == 0)
					Application.AddMessageFilter(_hook);
				_hotKeys.Add(aHotKey);
			}
		}

		/// <summary>
		/// ホットキーの登録を解除します。
		/// </summary>
		public static void UnregistHotKey(HotKey aHotKey)
		{
			lock (_hotKeys)
			{
				// The filter is removed only when a hot key was actually removed and the list is
				// now empty.
				if (_hotKeys.Remove(aHotKey) && _hotKeys.Count == 0)
					Application.RemoveMessageFilter(_hook);
			}
		}

		private class HotKeyHook : IMessageFilter
		{
			public bool PreFilterMessage(ref Message aMessage)
			{
				if (aMessage.Msg != WM_KEYDOWN && aMessage.Msg != WM_SYSKEYDOWN)
					return false;

				// WParam carries the virtual-key code; OR-ing in the current modifier keys gives
				// key data such as Ctrl+S.
				var argument = new KeyEventArgs((Keys)aMessage.WParam.ToInt32() | Control.ModifierKeys);
				HotKey[] hotKeys;
				lock (_hotKeys)
				{
					// Callbacks run on a snapshot outside the lock, so a callback can register or
					// unregister hot keys without disturbing this loop.
					hotKeys = _hotKeys.ToArray();
				}
				bool isCalled = false;
				foreach (HotKey hotKey in hotKeys)
				{
					if (hotKey.IsMatch(argument))
					{
						hotKey.Call();
						isCalled = true;
					}
				}
				// Returning true consumes the message.
				return isCalled;
			}
		}
	}
}
