/*
 * Holds one key plus a fixed set of modifier flags (Alt, Control, Shift, Windows), built either
 * from a Windows Forms KeyEventArgs or from a key and flags. Nothing can change these after
 * construction. IsMatch checks an incoming KeyEventArgs against them, first by normalized key and
 * a modifier-subset test, then by comparing formatted text. Regist and Unregist pass the instance
 * to Devices.Keyboard, and Call raises Callied through a handler list keyed by name. ToString,
 * built on KeysUtility.Arrange, serves both as display text and as the fallback match key.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Velvotec.Libraries.UI.Devices;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// ホットキー

	/// フックして判別するホットキーのみ
	/// Windows標準のホットキー：通常の[KeyDown]イベントに送られる、と思われます（未確認）
	/// [KeyDown]イベントで取得した[KeyEventArgs]から作成可能
	/// </summary>
	[System.Serializable]
	public class HotKey
	{
		/// <summary>
		/// altキーの押下状態制御フラグ===============
		/// true  ：　押下済み
		/// false ：　押下してない（デフォルト）
		/// </summary>
		private readonly bool _isPushedAlt;

		/// <summary>コントロールキーの押下状態制御フラグ===============
		/// true  ：　押下済み
		/// false ：　押下してない（デフォルト）
		/// </summary>
		private readonly bool _isPushedControl;

		/// <summary>
		/// Shiftキーの押下状態制御フラグ===============
		/// true  ：　押下済み
		/// false ：　押下してない（デフォルト）
		/// </summary>
		private readonly bool _isPushedShift;

		/// <summary>
		/// Winキーの押下状態制御フラグ===============
		/// true  ：　押下済み
		/// false ：　押下してない（デフォルト）
		/// </summary>
		private readonly bool _isPushedWindows;

		/// <summary>
		/// キー
		/// </summary>
		private readonly Keys _keys;

		/// <summary>
		/// 修飾キーの状態
		/// </summary>
		private readonly ToggleKeyFlags _toggleKeys;

		/// <summary>
		/// Callied handlers are stored here under the key "Callied"; NonSerialized keeps the list
		/// out of serialized state.
		/// </summary>
		[NonSerialized()]
		private readonly EventHandlerList EventHandlers = new EventHandlerList();
		#region コンストラクタ
		/// <summary>
		/// キーイベント引数からホットキーを作成します
		/// </summary>
		/// <param name="anArgument"></param>
		public HotKey( System.Windows.Forms.KeyEventArgs anArgument )
		{
			// KeyData still carries modifier bits, so its enum name text is checked for these
			// combined names; a hit stores Keys.Capital, otherwise only KeyCode is kept and the
			// modifier bits are dropped.
			if ( anArgument.KeyData.ToString().Contains( "D0, Oemtilde" ) ||
					anArgument.KeyData.ToString().Contains( "D1, Oemtilde" ) ||
					anArgument.KeyData.ToString().Contains( "ShiftKey, OemBackslash" ) )
			{
				_keys = Keys.Capital;
			}
			else
			{
				_keys = anArgument.KeyCode;
			}
			// The flag checks below read ToggleKeys, which returns _toggleKeys, so this assignment
			// has to come before them.
			_toggleKeys = getToggleKeyFlags( anArgument );

			if ( ( this.ToggleKeys & ToggleKeyFlags.Alt ) != 0 )
			{
				this._isPushedAlt = true;
			}
			if ( ( this.ToggleKeys & ToggleKeyFlags.Control ) != 0 )
			{
				this._isPushedControl = true;
			}
			if ( ( this.ToggleKeys & ToggleKeyFlags.Shift ) != 0 )
			{
				this._isPushedShift = true;
			}
			// The Windows state comes from the keyboard device, the same source getToggleKeyFlags
			// uses, so it agrees with the Windows bit in ToggleKeys.
			if ( Velvotec.Libraries.UI.Devices.Keyboard.IsToggledWindowsKey )
			{
				this._isPushedWindows = true;
			}
			EventHandlers = new EventHandlerList();

		}
		/// <summary>
		/// Keyは、Shift CTRL ウインドウ などを含んだものを意図しない→Normalizeしたもの
		/// </summary>
		/// <param name="aKey"></param>
		/// <param name="aToggleKeys"></param>
		public HotKey( Keys aKey, ToggleKeyFlags aToggleKeys )
		{
			// Normalize maps only certain values onto Capital, IMENonconvert or IMEModeChange and
			// strips no modifier bits, so the caller must pass a bare key.
			_keys = KeysUtility.Normalize( aKey );
			_toggleKeys = aToggleKeys;

			if ( ( aToggleKeys & ToggleKeyFlags.Alt ) != 0 )
			{
				this._isPushedAlt = true;
			}
			if ( ( aToggleKeys & ToggleKeyFlags.Control ) != 0 )
			{
				this._isPushedControl = true;
			}
			if ( ( aToggleKeys & ToggleKeyFlags.Shift ) != 0 )
			{
				this._isPushedShift = true;
			}
			// Here the Windows flag comes from the argument, not from the current keyboard state.
			if ( ( aToggleKeys & ToggleKeyFlags.Windows ) != 0 )
			{
				this._isPushedWindows = true;
			}

		}
		#endregion コンストラクタ

		//================== プロパティ制御
		/// <summary>
		/// ALTキーが操作されたかどうか
		/// Altキー単体での割当はできません
		/// </summary>
		public bool IsPushedAlt { get { return this._isPushedAlt; } }

		/// <summary>
		/// コントロールキーが操作されたかどうか
		/// Ctrlキー単体での割当はできません
		/// </summary>
		public bool IsPushedControl { get { return this._isPushedControl; } }

		/// <summary>
		/// シフトキーが操作されたかどうか
		/// シフトキー単体での割当はできません
		/// </summary>
		public bool IsPushedShift { get { return this._isPushedShift; } }

		/// <summary>
		/// Winキーが操作されたかどうか
		/// Winキー単体での割当はできません
		/// </summary>
		public bool IsPushedWindows { get { return this._isPushedWindows; } }

		/// <summary>
		/// これらのキーの組み合わせ
		/// </summary>
		public ToggleKeyFlags ToggleKeys { get { return this._toggleKeys; } }

		/// <summary>
		/// 取得したキー
		/// </summary>
		public Keys Keys { get { return this._keys; } }
		//================== プロパティ制御 終了

		/// <summary>
		/// ホットキーをフォーマットした文字列を返します
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Parts always appear in the order Alt, Control, Shift, Windows; e.g. Control+Shift
			// with D1 gives "Control + Shift + 1". The fallback in IsMatch compares this exact
			// text.
			StringBuilder buf = new StringBuilder();
			if ( IsPushedAlt )
				buf.Append( "Alt + " );
			if ( IsPushedControl )
				buf.Append( "Control + " );
			if ( IsPushedShift )
				buf.Append( "Shift + " );
			if ( IsPushedWindows )
				buf.Append( "Windows + " );
			buf.Append( KeysUtility.Arrange( Keys ) );


			return buf.ToString();
		}

		/// <summary>
		/// ホットキーを登録します
		/// </summary>
		public void Regist()
		{
			UI.Devices.Keyboard.RegistHotKey( this );
		}

		/// <summary>
		/// ホットキーが入力されたときに呼び出すメソッドです

		/// </summary>
		internal void Call()
		{
			// Internal, so only this assembly can raise Callied; handlers receive this instance
			// and EventArgs.Empty.
			this.OnCallied( EventArgs.Empty );
		}

		/// <summary>
		/// ホットキーを解除します
		/// </summary>
		public void Unregist()
		{
			UI.Devices.Keyboard.UnregistHotKey( this );
		}

		/// <summary>
		/// このホットキーが入力された時（フック成功時）に発生するイベントです

		/// </summary>
		public event EventHandler Callied
		{
			// Synchronized locks on the instance, so concurrent add and remove calls on the
			// handler list are serialized.
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				EventHandlers.AddHandler( "Callied", value );
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				EventHandlers.RemoveHandler( "Callied", value );
			}
		}

		protected void OnCallied( EventArgs anEmptyArgs )
		{
			// The lookup yields null when no handler has been added, so the delegate is tested
			// before it is invoked.
			EventHandler calliedEventHandler = EventHandlers[ "Callied" ] as EventHandler;

			if ( calliedEventHandler != null )
			{
				calliedEventHandler( this, anEmptyArgs );
			}
		}

		/// <summary>
		/// 入力されたキーが現在のホットキーと一致するかどうかを判別します

		/// </summary>
		/// <param name="anArgument"></param>
		/// <returns></returns>
		public bool IsMatch( System.Windows.Forms.KeyEventArgs anArgument )
		{

			// A HotKey whose key is None never matches, whatever modifiers are pressed.
			if ( this.Keys == Keys.None )
			{
				return false;
			}
			// 入力されたかをチェック

			Keys normalizedKeys = KeysUtility.Normalize( anArgument.KeyCode );

			if ( normalizedKeys.ToString().Contains( "D0, Oemtilde" ) ||
				normalizedKeys.ToString().Contains( "D1, Oemtilde" ) ||
				normalizedKeys.ToString().Contains( "ShiftKey, OemBackslash" ) )
			{
				normalizedKeys = Keys.Capital;
			}

			// Primary path: the keys must be equal, and IsMatchPushedKey then accepts the input if
			// every modifier the hotkey requires is held.
			if ( this.Keys == normalizedKeys )
			{
				if ( IsMatchPushedKey( getToggleKeyFlags( anArgument ) ) )
				{
					return true;
				}
			}

			#region 修飾キー未取得対策
			//取りこぼしが発生している(EventArgに全部のキーの押下情報が無い
			if ( this.ToString() == new HotKey( anArgument.KeyCode, getToggleKeyFlags( anArgument ) ).ToString() )
			{
				// Fallback: a temporary HotKey built from the event is formatted and compared as
				// text. Distinct keys with the same display text therefore match; e.g. a stored
				// Control+Subtract matches a pressed Control+OemMinus, because both format as
				// "Control + -".
				return true;

			}
			#endregion 修飾キー未取得対策

			return false;

		}
		/// <summary>
		/// 押下されている修飾キー（コントロールなど）の組み合わせを取得する
		/// </summary>
		/// <param name="anArgument"></param>
		/// <returns></returns>
		private static ToggleKeyFlags getToggleKeyFlags( KeyEventArgs anArgument )
		{
			//keyFlagsにキーを記録する
			ToggleKeyFlags keyFlags = ToggleKeyFlags.None;

			// Altキーが押されているかを確認
			if ( anArgument.Alt )
			{
				// Flags accumulate by OR; Ctrl+Shift with Windows up yields Control | Shift.
				keyFlags |= ToggleKeyFlags.Alt;

			}

			//  Controlキーが押されているかを確認
			if ( anArgument.Control )
			{
				keyFlags |= ToggleKeyFlags.Control;

			}

			// Shiftキーが押されているかを確認
			if ( anArgument.Shift )
			{
				keyFlags |= ToggleKeyFlags.Shift;

			}
			// KeyEventArgs has no Windows property, so that bit is read from the keyboard device
			// state.
			if ( Velvotec.Libraries.UI.Devices.Keyboard.IsToggledWindowsKey )
			{
				keyFlags |= ToggleKeyFlags.Windows;

			}
			return keyFlags;
		}
		/// <summary>
		/// ホットキーの修飾キーが入力された修飾キーに含まれているかどうかを判別する
		/// </summary>
		/// <param name="aToggleKeys"></param>
		/// <returns></returns>
		private bool IsMatchPushedKey( ToggleKeyFlags aToggleKeys )
		{
			// Each modifier in the hotkey must be present in the input, and extra input modifiers
			// are ignored. A hotkey of Control matches input Control|Alt, and a hotkey with no
			// modifiers falls through to true for any input flags.
			if ( ( this.ToggleKeys == ToggleKeyFlags.None ) && ( aToggleKeys == ToggleKeyFlags.None ) )
				return true;

			//ホットキーにAltキーが含まれていて、Altキーが入力されていない場合は一致ならず

			if ( this.IsPushedAlt && !( ( aToggleKeys & ToggleKeyFlags.Alt ) != 0 ) )
				return false;

			//ホットキーにControlキーが含まれていて、Controlキーが入力されていない場合は一致ならず
			if ( this.IsPushedControl && !( ( aToggleKeys & ToggleKeyFlags.Control ) != 0 ) )
				return false;

			//ホットキーにShiftキーが含まれていて、Shiftキーが入力されていない場合は一致ならず
			if ( this.IsPushedShift && !( ( aToggleKeys & ToggleKeyFlags.Shift ) != 0 ) )
				return false;

			//ホットキーにWindowキーが含まれていて、Windowキーが入力されていない場合は一致ならず
			if ( this.IsPushedWindows && !( ( aToggleKeys & ToggleKeyFlags.Windows ) != 0 ) )
				return false;

			//修飾キー判定終了
			return true;
		}
	}
}
