/*
 * Extends the control contract for containers with a settable WinForms LayoutEngine, the child
 * control collection, the vertical and horizontal scroll properties, Add and Remove for child
 * controls, and a Layout event.
 */
namespace Velvotec.Libraries.UI {
	using System.Windows.Forms;

	public interface IExtendableContainerControl :
		IExtendableControl {
		#region Property.
		LayoutEngine LayoutEngine {
			get;
			set;
		}

		Control.ControlCollection Controls {
			get;
		}

		VScrollProperties VerticalScroll {
			get;
		}

		HScrollProperties HorizontalScroll {
			get;
		}
		#endregion
		#region Method.
		void Add(Control aControl);

		void Remove(Control aControl);
		#endregion
		#region Event.
		event LayoutEventHandler Layout;
		#endregion
	}
}
