/*
 * Read-only TextBox that captures a key combination. KeyDown, and KeyUp for PrintScreen only, feed
 * keyboardOnKeyDown, which replaces the held HotKey with one built from the event and shows its
 * formatted text. Initialize seeds the HotKey and text before any input.
 */
using System.Windows.Forms;
using Velvotec.Libraries.UI;
using Velvotec.Libraries.UI.Devices;
namespace Velvotec.Libraries.UI
{
	public partial class HotKeyInputBox : TextBox
	{
		/// <summary>
		/// ホットキー
		/// </summary>
		private HotKey _hotKey;

		/// <summary>
		/// ホットキー
		/// </summary>
		public HotKey HotKey {
			get
			{
				return this._hotKey;
			}
		}
		/// <summary>
		/// コンストラクタ

		/// </summary>
		public HotKeyInputBox()
		{
			InitializeComponent();

			// null is passed as sender because keyboardOnKeyDown never reads it.
			this.KeyDown += delegate(
			object sender,
			System.Windows.Forms.KeyEventArgs args )
			   {
				   //keys拾えないときがあるので・・・人任せ・・・
				   keyboardOnKeyDown( null, args );
			   };
			// PrintScreen is handled on KeyUp and every other key returns at once;
			// SuppressKeyPress also marks the event handled.
			this.KeyUp += delegate(
			object sender,
			System.Windows.Forms.KeyEventArgs args )
				{
					//PrintScreenキー（PrtSc・PrtScr）以外は処理しない
					if ( args.KeyCode != Keys.Snapshot )
						return;
					//判定するのでKeyPressイベントは起動させない
					args.SuppressKeyPress = true;
					//keys拾えないときがあるので・・・人任せ・・・
					keyboardOnKeyDown( null, args );

				};
		}

		/// <summary>
		/// ホットキー入力前の表現
		/// </summary>
		public void Initialize( HotKey aHotKey )
		{
			this._hotKey = aHotKey;
			// aHotKey must not be null, since its ToString is called here.
			this.Text = aHotKey.ToString();
		}

		/// <summary>
		/// キー押下時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		private void keyboardOnKeyDown( object sender,System.Windows.Forms.KeyEventArgs eventArgs)
		{
			//フォーカス
			if ( !this.Focused )
				return;
			// Handled is set before the filters below, so modifier-only presses are consumed too
			// and leave the previous HotKey and text unchanged.
			eventArgs.Handled = true;
			//未定義のキーは破棄する

			if ( eventArgs.KeyCode == Keys.None )
				return;
			//ホットキーがセットされた
			Keys key = eventArgs.KeyCode;

			//ALT（SHIFT、コントロール）キー単体ではホットキーにセットできない
			if ( key == Keys.Alt || key == Keys.LMenu ||
				key == Keys.RMenu || key == Keys.Menu ||
				key == Keys.LControlKey || key == Keys.RControlKey ||
				key == Keys.Control || key == Keys.ControlKey ||
				key == Keys.LShiftKey || key == Keys.RShiftKey ||
				key == Keys.Shift || key == Keys.ShiftKey ||
				key == Keys.LWin || key == Keys.RWin )
				return;

			//表示用に取得したキー情報をHotKeyオブジェクトにして画面に表示させる
			this._hotKey = new HotKey( eventArgs );
			// Shows the new combination, e.g. "Control + Shift + A".
			this.Text = this.HotKey.ToString();
		}
	}
}
