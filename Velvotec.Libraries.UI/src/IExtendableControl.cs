/*
 * Declares two Windows-message delegates and a control contract with a replaceable
 * ControlRenderer. It also has read-write switches for transparent back color, double buffering,
 * redraw on resize and base painting, and raises WindowsMessageReceived with the plain message
 * arguments.
 */
namespace Velvotec.Libraries.UI {
	using System.Windows.Forms;

	public delegate void WindowsMessageCancelEventHandler(Control aSenderControl, WindowsMessageCancelEventArgs anArgument);
	public delegate void WindowsMessageEventHandler(Control aSenderControl, WindowsMessageEventArgs anArgument);

	public interface IExtendableControl :
		IControl {
		#region Property.
		ControlRenderer Renderer {
			get;
			set;
		}

		bool IsSupportTransparentBackColor {
			get;
			set;
		}

		bool IsEnabledDoubleBuffered {
			get;
			set;
		}

		bool IsEnabledResizeRedraw {
			get;
			set;
		}

		bool IsEnabledBasePainting {
			get;
			set;
		}
		#endregion
		#region Event.
		event WindowsMessageEventHandler WindowsMessageReceived;
		#endregion
	}
}
