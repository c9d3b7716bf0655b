/*
 * Combines a ControlDraggingLocater and a ControlDraggingSizer so that one target control can be
 * moved and resized by dragging. Binding, unbinding and the Enabled flag are forwarded to both
 * helpers together.
 */
namespace Velvotec.Libraries.UI.Handling
{
    using Velvotec.Libraries;
    using Velvotec.Libraries.UI;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class ControlDraggingMover : ControlHandler
    {
        private readonly ControlDraggingLocater _locater = new ControlDraggingLocater();
        private readonly ControlDraggingSizer _sizer = new ControlDraggingSizer();

        public override bool Enabled
        {
            // Synchronized locks on this instance, so get and set of Enabled cannot interleave
            // across threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get =>
                this._enabled;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Only a real change is forwarded, so setting the same value again neither touches
                // the helpers nor calls Process.
                if (this._enabled != value)
                {
                    this._enabled = value;
                    this._locater.Enabled = value;
                    this._sizer.Enabled = value;
                    this.Process();
                }
            }
        }

        public override void Process()
        {
        }

        protected override void ProcessBinding()
        {
            // Both helpers use a fixed 10-pixel zone: padding for the dragging area and width for
            // the resize border.
            this._locater.DraggingAreaPadding = new Padding(10);
            this._locater.Bind(this.TargetControl);
            this._sizer.ResizingBorderWidth = 10;
            this._sizer.Bind(this.TargetControl);
        }

        protected override void ProcessUnbinding()
        {
            this._locater.Unbind();
            this._sizer.Unbind();
        }
    }
}
