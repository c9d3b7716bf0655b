using System.Windows.Forms;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// ExtendableForm に載せるラベルです。
	/// </summary>
	public class ExtendableLabel : Label
	{
	}
}
