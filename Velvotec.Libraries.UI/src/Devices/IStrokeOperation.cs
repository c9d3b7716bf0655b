/*
 * Adds a read-only StrokeKind to the operation contract, so a stroke can be told as Down or Up.
 */
#region Using.

using Velvotec.Libraries.UI.Devices;
#endregion
namespace Velvotec.Libraries.UI.Devices {
	#region Interface.
	public interface IStrokeOperation :
	  IOperation {
		#region Property.
		StrokeKind StrokeKind {
			get;
		}
		#endregion
	}
	#endregion
}
