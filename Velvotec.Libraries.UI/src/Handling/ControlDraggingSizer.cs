/*
 * Mouse down decides which edges are being dragged and records the start cursor and bounds. Each
 * mouse move then recomputes the bounds from that start point. Mouse up ends the drag. Bind,
 * through ProcessBinding, hooks the three mouse events, and Unbind removes them.
 */
using System.Drawing;
using System.Windows.Forms;
using Velvotec.Libraries.UI.Drawing;

namespace Velvotec.Libraries.UI.Handling
{
    /// <summary>
    /// Resizes the target control while its border strip (ResizingBorderWidth wide) is dragged
    /// with the left button: a drag on the left or top edge moves that edge, so the opposite edge
    /// stays where it is.
    /// </summary>
    public class ControlDraggingSizer : ControlHandler
    {
        /// <summary>
        /// None means no drag is under way, so Process does nothing.
        /// </summary>
        private AnchorStyles _draggingEdges = AnchorStyles.None;
        private Rectangle _controlStartBounds;
        /// <summary>
        /// Kept in screen coordinates, because client coordinates shift as soon as a left or top
        /// edge moves the control.
        /// </summary>
        private Point _cursorStartPoint;
        private int _resizingBorderWidth = 4;

        public int ResizingBorderWidth
        {
            get { return _resizingBorderWidth; }
            set { _resizingBorderWidth = value; }
        }

        public override void Process()
        {
            // Returns when the handler is disabled, no edge is held, no control is bound, or the
            // control is hidden.
            if (Enabled == false || _draggingEdges == AnchorStyles.None || TargetControl == null || TargetControl.Visible == false)
            {
                return;
            }

            Size moved = LocationUtility.GetMovedRangeSize(_cursorStartPoint, Devices.Mouse.Location);
            // Starts from the bounds at mouse down each time, so rounding and missed moves do not
            // add up. Example: a left-edge drag with moved.Width of -10 on X 100, Width 50 gives X
            // 90, Width 60, and the right edge stays at 150.
            Rectangle bounds = _controlStartBounds;
            if ((_draggingEdges & AnchorStyles.Left) != 0)
            {
                bounds.X += moved.Width;
                bounds.Width -= moved.Width;
            }
            if ((_draggingEdges & AnchorStyles.Right) != 0)
            {
                bounds.Width += moved.Width;
            }
            if ((_draggingEdges & AnchorStyles.Top) != 0)
            {
                bounds.Y += moved.Height;
                bounds.Height -= moved.Height;
            }
            if ((_draggingEdges & AnchorStyles.Bottom) != 0)
            {
                bounds.Height += moved.Height;
            }
            TargetControl.Bounds = bounds;
        }

        protected override void ProcessBinding()
        {
            TargetControl.MouseDown += receivedTargetControl_OnMouseDown;
            TargetControl.MouseMove += receivedTargetControl_OnMouseMove;
            TargetControl.MouseUp += receivedTargetControl_OnMouseUp;
        }

        protected override void ProcessUnbinding()
        {
            TargetControl.MouseDown -= receivedTargetControl_OnMouseDown;
            TargetControl.MouseMove -= receivedTargetControl_OnMouseMove;
            TargetControl.MouseUp -= receivedTargetControl_OnMouseUp;
        }

        private void receivedTargetControl_OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Size clientSize = TargetControl.ClientSize;
            _draggingEdges = AnchorStyles.None;
            // A point inside two strips sets two flags, which gives a corner drag. A control
            // narrower than twice the strip can get both Left and Right at once.
            if (e.X < ResizingBorderWidth) _draggingEdges |= AnchorStyles.Left;
            // With the default width of 4 and a client width of 100, only x from 96 upward hits
            // the right strip.
            if (clientSize.Width - ResizingBorderWidth <= e.X) _draggingEdges |= AnchorStyles.Right;
            if (e.Y < ResizingBorderWidth) _draggingEdges |= AnchorStyles.Top;
            if (clientSize.Height - ResizingBorderWidth <= e.Y) _draggingEdges |= AnchorStyles.Bottom;
            // A press outside every strip still records these values, but leaves the edges at
            // None, so no resize follows.
            _cursorStartPoint = Devices.Mouse.Location;
            _controlStartBounds = TargetControl.Bounds;
        }

        private void receivedTargetControl_OnMouseMove(object sender, MouseEventArgs e)
        {
            // WinForms captures the mouse on a left press, so these moves keep arriving while the
            // cursor is outside the control.
            Process();
        }

        private void receivedTargetControl_OnMouseUp(object sender, MouseEventArgs e)
        {
            _draggingEdges = AnchorStyles.None;
        }
    }
}
