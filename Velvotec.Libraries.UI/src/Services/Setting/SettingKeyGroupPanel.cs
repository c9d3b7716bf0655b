using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services.Setting
{
	/// <summary>
	/// 設定画面の一つの設定グループを載せるパネルです。
	/// </summary>
	public class SettingKeyGroupPanel : Panel
	{
	}
}
