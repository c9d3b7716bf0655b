/*
 * Static key helpers shared by the hotkey classes. Normalize folds certain Keys values, matched by
 * their enum name text, onto Capital, IMENonconvert or IMEModeChange. Arrange turns a key into
 * display text. IsPushedCapsLock and IsMatch apply Normalize to KeyboardEventArgs. HotKey uses
 * Normalize when it stores and compares keys and Arrange in ToString, so both sides of a
 * comparison go through the same mapping.
 */
using System;
using System.Linq;
using Windows.APIs;
using Velvotec.Libraries.UI.Devices;

namespace Velvotec.Libraries.UI
{
	public static class KeysUtility
	{
		/// <summary>
		/// Matching is by substring of ToString, so any combined value whose name contains one of
		/// these pieces maps as well. The checks run in order and the first hit wins; Capital maps
		/// to itself.
		/// </summary>
		public static System.Windows.Forms.Keys Normalize( System.Windows.Forms.Keys aKeys )
		{
			if ( aKeys.ToString().Contains( "D0, Oemtilde" ) ||
				aKeys.ToString().Contains( "D1, Oemtilde" ) ||
				aKeys.ToString().Contains( "ShiftKey, OemBackslash" ) || aKeys==System.Windows.Forms.Keys.Capital )
			{
				return System.Windows.Forms.Keys.Capital;
			}
			else if ( aKeys.ToString().Contains( "Tab, OemBackslash" ) )
			{
				return System.Windows.Forms.Keys.IMENonconvert;
			}
			else if ( aKeys.ToString().ToLower().Contains( "lbutton, oemclear" ) )
			{
				// The name text is lowercased first, so this check ignores case.
				return System.Windows.Forms.Keys.IMEModeChange;
			}
			// All values not caught above come back unchanged, modifier bits included.
			return aKeys;
		}

		/// <summary>
		/// 入力キーがCapsLockかどうか
		/// </summary>
		/// <param name="anArgument"></param>
		/// <returns></returns>
		public static bool IsPushedCapsLock( KeyboardEventArgs anArgument )
		{
			//バグらないようにcapital を capsLockへ変更
			System.Windows.Forms.Keys normalized = Normalize( anArgument.Keys );
			// True only when normalization yields Capital, so the folded combined values count as
			// CapsLock too.
			if (normalized == System.Windows.Forms.Keys.Capital )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 取得したキーイベント引数＆押下フラグがと一致するかどうか
		/// </summary>
		/// <param name="anEventArgs"></param>
		/// <param name="aKeys"></param>
		/// <param name="aModufuerKind"></param>
		/// <returns></returns>
		public static bool IsMatch( KeyboardEventArgs anEventArgs, System.Windows.Forms.Keys aKeys, global::Windows.APIs.User32.ModufuerKind aModufuerKind )
		{
			//returnでNormalizeすると（特殊なキー）は比較できないので…
			//引数側のキーを処理していたのでキー引数はNormalizeせず
			//引数はフック時点でNomalizeされていますのでフックから直接呼ばれる場合はNormalizeしているので
			//しなくてよい、ただテストメソッドからワンクッション挟む

			var normalizedAfterEvent = Normalize( anEventArgs.Keys );
			// Both the hooked key and the expected key are normalized, so values folded onto the
			// same key compare equal.
			if ( normalizedAfterEvent != Normalize( aKeys ) )
			{
				return false;
			}
			// The modifier kind must be exactly equal, unlike HotKey.IsMatchPushedKey, which
			// accepts extra modifiers.
			if ( anEventArgs.ModufuerKind != aModufuerKind )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 見栄えが良いキーストロークを返します
		/// </summary>
		/// <param name="aKeys"></param>
		/// <returns></returns>
		public static string Arrange( System.Windows.Forms.Keys aKeys )
		{
			// The same three names as in Normalize are shown as "CapsLock" without normalizing
			// first.
			if ( aKeys.ToString().Contains( "D0, Oemtilde" ) ||
				aKeys.ToString().Contains( "D1, Oemtilde" ) ||
				aKeys.ToString().Contains( "ShiftKey, OemBackslash" ) )
			{
				return "CapsLock";
			}
			// Some keys share text (Subtract and OemMinus both give "-", Add and Oemplus both give
			// "+"), so distinct keys can format alike, and this affects HotKey.IsMatch's text
			// fallback.
			switch ( aKeys )
			{
				//英語キーボードで日本語の記号を統合
				case System.Windows.Forms.Keys.IMENonconvert:
					return "無変換";
				case System.Windows.Forms.Keys.IMEModeChange:
					return "変換";
				case System.Windows.Forms.Keys.None:
					return "None";
				case System.Windows.Forms.Keys.Capital:
					return "CapsLock";
				case System.Windows.Forms.Keys.OemSemicolon:
					return ";";
				case System.Windows.Forms.Keys.Back:
					return "Backspace";
				case System.Windows.Forms.Keys.Return:
					return "Enter";
				case System.Windows.Forms.Keys.ShiftKey:
					return "Shift";
				case System.Windows.Forms.Keys.ControlKey:
					return "Control";
				case System.Windows.Forms.Keys.KanaMode:
					return "かな";
				case System.Windows.Forms.Keys.HanjaMode:
					return "漢字";
				case System.Windows.Forms.Keys.Escape:
					return "ESC";
				case System.Windows.Forms.Keys.Prior:
					return "PageUp";
				case System.Windows.Forms.Keys.Snapshot:
					return "PrintScreen";
				case System.Windows.Forms.Keys.D0:
					return "0";
				case System.Windows.Forms.Keys.D1:
					return "1";
				case System.Windows.Forms.Keys.D2:
					return "2";
				case System.Windows.Forms.Keys.D3:
					return "3";
				case System.Windows.Forms.Keys.D4:
					return "4";
				case System.Windows.Forms.Keys.D5:
					return "5";
				case System.Windows.Forms.Keys.D6:
					return "6";
				case System.Windows.Forms.Keys.D7:
					return "7";
				case System.Windows.Forms.Keys.D8:
					return "8";
				case System.Windows.Forms.Keys.D9:
					return "9";
				case System.Windows.Forms.Keys.Subtract:
					return "-";
				case System.Windows.Forms.Keys.Divide:
					return "/";
				case System.Windows.Forms.Keys.Scroll:
					return "ScrollLock";
				case System.Windows.Forms.Keys.LShiftKey:
					return "LShift";
				case System.Windows.Forms.Keys.RShiftKey:
					return "RShift";
				case System.Windows.Forms.Keys.LControlKey:
					return "LControl";
				case System.Windows.Forms.Keys.RControlKey:
					return "RControl";
				case System.Windows.Forms.Keys.LMenu:
					return "LAlt";
				case System.Windows.Forms.Keys.RMenu:
					return "RAlt";
				case System.Windows.Forms.Keys.Oemplus:
					return "+";
				case System.Windows.Forms.Keys.Oemcomma:
					return ",";
				case System.Windows.Forms.Keys.OemMinus:
					return "-";
				case System.Windows.Forms.Keys.OemPeriod:
					return ".";
				case System.Windows.Forms.Keys.OemQuestion:
					return "?";
				case System.Windows.Forms.Keys.Oemtilde:
					return "~";
				case System.Windows.Forms.Keys.OemOpenBrackets:
					return "[";
				case System.Windows.Forms.Keys.Multiply:
					return "*";
				case System.Windows.Forms.Keys.OemPipe:
					return "|";
				case System.Windows.Forms.Keys.Add:
					return "+";
				case System.Windows.Forms.Keys.OemCloseBrackets:
					return "]";
				case System.Windows.Forms.Keys.OemQuotes:
					return "'";
				case System.Windows.Forms.Keys.OemBackslash:
					return "\\";
			}
			// Unlisted keys use their enum name, e.g. Keys.A gives "A" and Keys.F5 gives "F5".
			return aKeys.ToString();
		}
	}
}
