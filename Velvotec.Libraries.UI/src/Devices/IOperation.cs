/*
 * Declares one action, Operate, that takes no input and returns nothing.
 */
namespace Velvotec.Libraries.UI.Devices {
	public interface IOperation {
		#region Method.
		void Operate();
		#endregion
	}
}
