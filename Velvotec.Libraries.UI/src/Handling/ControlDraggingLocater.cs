/*
 * Lets the user move a control by pressing the left mouse button inside it and dragging.
 * ProcessBinding attaches mouse handlers to the target. MouseDown inside the padded drag area
 * records the starting mouse point and control location and sets a dragging flag. Each MouseMove
 * then calls Process to shift the control by the mouse offset since that press, and MouseUp clears
 * the flag. While dragging, a frame can also be drawn on the control with a configurable pen.
 */
#region USE
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velvotec.Assertions;
using Velvotec.Libraries.UI.Drawing;
using System;
#endregion

namespace Velvotec.Libraries.UI.Handling
{
    public class ControlDraggingLocater : ControlHandler
    {
        public ControlDraggingLocater() : this(true){}

        public ControlDraggingLocater(bool isEnabledDrawingFrameForDragging)
            : this(isEnabledDrawingFrameForDragging, new Pen(SystemColors.ActiveBorder, 1)){}

        /// <summary>
        /// The pen must be non-null; it is stored as given, not cloned.
        /// </summary>
        public ControlDraggingLocater(bool isEnabledDrawingFrameForDragging, Pen aDraggingFramePen)
        {
            Expects.ForArgument
                   .That(aDraggingFramePen, "aDraggingFramePen")
                   .InstanceIsCreated();

            _isEnabledDrawingFrameForDragging = isEnabledDrawingFrameForDragging;
            _framePen = aDraggingFramePen;
        }

        #region Properties
        private bool _isDragging;
        private Point _controlStartPoint = new Point(0, 0);
        private Point _cursorStartPoint = new Point(0, 0);
        private Padding _draggingAreaPadding = new Padding(0);
        private Pen _framePen = new Pen(SystemColors.ActiveBorder, 1);
        private bool _isEnabledDrawingFrameForDragging = true;
        private bool _isEnabledDrawingFrameForSelected = true;
        #endregion

        #region Getter Setter
        /// <summary>
        /// Changing the padding or the pen calls Process, which only acts during an active drag.
        /// </summary>
        public Padding DraggingAreaPadding
        {
            get { return _draggingAreaPadding; }
            set
            {
                if (value == _draggingAreaPadding)
                {
                    return;
                }

                _draggingAreaPadding = value;
                Process();
            }
        }

        public Pen DraggingFramePen
        {
            get { return _framePen; }
            set
            {
                Asserts.ForArgument
                       .That(value, "value")
                       .InstanceIsCreated();

                if (value == _framePen)
                {
                    return;
                }

                _framePen = value;
                Process();
            }
        }

        public bool IsEnabledDrawingFrameForSelected
        {
            get { return _isEnabledDrawingFrameForSelected; }
            set
            {
                if (value == _isEnabledDrawingFrameForSelected)
                {
                    return;
                }

                _isEnabledDrawingFrameForSelected = value;
            }
        }

        public bool IsEnabledDrawingFrameForDragging
        {
            get { return _isEnabledDrawingFrameForDragging; }
            set { _isEnabledDrawingFrameForDragging = value; }
        }

        /// <summary>
        /// Read both when a drag starts and on each move, so the offset is taken between two
        /// readings from the same source.
        /// </summary>
        private static Point MousePoint
        {
            get { return Devices.Mouse.Location; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Tests a client-coordinate point against the client area shrunk by the padding; e.g.
        /// ClientSize 100×40 with padding 5 on every side gives the rectangle (5,5,90,30), so a
        /// press at (3,10) starts no drag.
        /// </summary>
        public bool IsInDraggableArea(Point aCursorPoint)
        {
            var draggableRectangle = new Rectangle(DraggingAreaPadding.Left, DraggingAreaPadding.Top,
                                                   TargetControl.ClientSize.Width -
                                                   DraggingAreaPadding.Horizontal,
                                                   TargetControl.ClientSize.Height -
                                                   DraggingAreaPadding.Vertical);
            return draggableRectangle.Contains(aCursorPoint);
        }

        /// <summary>
        /// Acts only while a drag is active, the handler is enabled and the target exists and is
        /// visible.
        /// </summary>
        public override void Process()
        {
            if (Enabled == false || _isDragging == false || TargetControl == null || TargetControl.Visible == false)
            {
                return;
            }

            TargetControl.SuspendLayout();

            // The size from GetMovedRangeSize is added to the location saved at MouseDown, not to
            // the current location, so moves do not accumulate; e.g. a size of 15×-10 puts a
            // control that started at (10,20) at (25,10).
            Size movedRangeSize = LocationUtility.GetMovedRangeSize(_cursorStartPoint, MousePoint);
            TargetControl.Location = new Point(_controlStartPoint.X + movedRangeSize.Width,
                                               _controlStartPoint.Y + movedRangeSize.Height);

            if (IsEnabledDrawingFrameForDragging)
            {
                // Drawn straight onto the control through CreateGraphics, outside its paint cycle;
                // MouseUp invalidates the control to paint over it.
                GraphicsPath framePath = GraphicsPathUtility.CreateRectanglePath(TargetControl.Bounds);
                using (Graphics graphics = TargetControl.CreateGraphics())
                {
                    graphics.DrawPath(DraggingFramePen, framePath);
                }
            }

            TargetControl.ResumeLayout();
            // Update repaints pending invalidated areas immediately instead of waiting for the
            // message queue.
            TargetControl.Update();
        }
        #endregion

        #region Events

        /// <summary>
        /// Attaches the three mouse handlers that ProcessUnbinding removes; binding twice without
        /// unbinding would attach each handler twice.
        /// </summary>
        protected override void ProcessBinding()
        {
            if (TargetControl == null)
            {
                return;
            }


            TargetControl.MouseDown += receivedTargetControl_OnMouseDown;
            TargetControl.MouseUp += receivedTargetControl_OnMouseUp;
            TargetControl.MouseMove += receivedTargetControl_OnMouseMove;
        }

        protected override void ProcessUnbinding()
        {
            if (TargetControl == null)
            {
                return;
            }

            TargetControl.MouseDown -= receivedTargetControl_OnMouseDown;
            TargetControl.MouseMove -= receivedTargetControl_OnMouseMove;
            TargetControl.MouseUp -= receivedTargetControl_OnMouseUp;
        }

        private void receivedTargetControl_OnMouseMove(object sender, MouseEventArgs e)
        {
            Process();
        }

        private void receivedTargetControl_OnMouseUp(object sender, MouseEventArgs e)
        {
            // The flag is cleared for any button, and the invalidate repaints the control over any
            // drag frame.
            _isDragging = false;
            if (Enabled && TargetControl != null)
            {
                if (TargetControl.Visible)
                {
                    TargetControl.Invalidate();
                }
            }
        }

        private void receivedTargetControl_OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (IsInDraggableArea(e.Location) == false)
            {
                return;
            }

            _isDragging = true;
            // Both start points are captured before Process runs, so the frame is drawn as soon as
            // the drag begins.
            _cursorStartPoint = MousePoint;
            _controlStartPoint = TargetControl.Location;
            Process();
        }
        #endregion
    }
}
