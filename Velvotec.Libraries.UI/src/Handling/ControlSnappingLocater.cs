/*
 * Places a form next to a control on screen and keeps it there. Binding, through the
 * ControlHandler overrides, sets the form to manual placement, hooks the form's visibility, size
 * and activation events and the control's location and size events, then places the form once.
 * Each of these events re-runs Process, and unbinding removes the same handlers. The form can also
 * hand activation back to the control's form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvotec.Assertions;

namespace Velvotec.Libraries.UI.Handling
{
    /// <summary>
    /// Keeps the bound form beside a control (below it, above it, or to its right or left),
    /// following the control when it moves or changes size.
    /// </summary>
    public class ControlSnappingLocater : ControlHandler
    {
        private readonly Control _snappingTargetControl;
        private readonly SnappingLocationKind _snappingLocationKind;
        /// <summary>
        /// Starts true, so by default showing the form lets it keep the activation.
        /// </summary>
        private bool _canFocusSnappingFormByShow = true;

        public ControlSnappingLocater(Control aSnappingTargetControl, SnappingLocationKind aSnappingLocationKind)
        {
            Expects.ForArgument.That(aSnappingTargetControl, "aSnappingTargetControl").InstanceIsCreated();

            _snappingTargetControl = aSnappingTargetControl;
            _snappingLocationKind = aSnappingLocationKind;
        }

        /// <summary>
        /// When false, activating the form gives the activation straight back to the control's
        /// form, so showing the form does not take the focus from the control.
        /// </summary>
        public bool CanFocusSnappingFormByShow
        {
            get { return _canFocusSnappingFormByShow; }
            set { _canFocusSnappingFormByShow = value; }
        }

        private Form SnappingForm
        {
            get { return (Form)TargetControl; }
        }

        public override void Process()
        {
            if (!Enabled || TargetControl == null)
            {
                return;
            }

            // The form's Location is in screen coordinates, so the control's client area is
            // converted to them first. For example, a client area at (100, 200) sized 80x20 puts
            // the form at (100, 220) for Bottom, and a form 150 high goes to (100, 50) for Top.
            Rectangle target = _snappingTargetControl.RectangleToScreen(_snappingTargetControl.ClientRectangle);
            switch (_snappingLocationKind)
            {
                case SnappingLocationKind.Bottom:
                    SnappingForm.Location = new Point(target.Left, target.Bottom);
                    break;
                case SnappingLocationKind.Top:
                    SnappingForm.Location = new Point(target.Left, target.Top - SnappingForm.Height);
                    break;
                case SnappingLocationKind.Left:
                    SnappingForm.Location = new Point(target.Left - SnappingForm.Width, target.Top);
                    break;
                // Right and any other value place the form against the control's right edge, with
                // the tops aligned.
                default:
                    SnappingForm.Location = new Point(target.Right, target.Top);
                    break;
            }
        }

        protected override void ProcessBinding()
        {
            Asserts.ForArgument.That(TargetControl, "aTargetControl").Type.IsInheritedOrEqualTo(typeof(Form));
            // Manual placement makes showing the form keep the Location set here, rather than a
            // start position chosen by Windows Forms.
            SnappingForm.StartPosition = FormStartPosition.Manual;
            SnappingForm.VisibleChanged += receivedEvents;
            SnappingForm.SizeChanged += receivedEvents;
            SnappingForm.Activated += receivedSnappingForm_Activated;
            _snappingTargetControl.LocationChanged += receivedEvents;
            _snappingTargetControl.SizeChanged += receivedEvents;
            // Places the form at once instead of waiting for the first event.
            Process();
        }

        protected override void ProcessUnbinding()
        {
            // Must mirror ProcessBinding, or a handler left on the control would keep moving the
            // form after unbinding.
            SnappingForm.VisibleChanged -= receivedEvents;
            SnappingForm.SizeChanged -= receivedEvents;
            SnappingForm.Activated -= receivedSnappingForm_Activated;
            _snappingTargetControl.LocationChanged -= receivedEvents;
            _snappingTargetControl.SizeChanged -= receivedEvents;
        }

        private void receivedEvents(object sender, EventArgs e)
        {
            Process();
        }

        private void receivedSnappingForm_Activated(object sender, EventArgs e)
        {
            Form targetForm = _snappingTargetControl.FindForm();
            // The form check keeps a control that sits on the snapping form itself from
            // reactivating that same form.
            if (!CanFocusSnappingFormByShow && targetForm != null && targetForm != SnappingForm)
            {
                targetForm.Activate();
                _snappingTargetControl.Focus();
            }
        }
    }
}
