/*
 * Adds a get-only Items property typed as the Collections library's own List of controls.
 */
namespace Velvotec.Libraries.UI {
	using System.Windows.Forms;

	using Velvotec.Libraries.Collections;

	public interface IExtendableListControl :
		IExtendableControl {
		#region Property.

		List<Control> Items {
			get;
		}
		#endregion
	}
}
