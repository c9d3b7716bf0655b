using Velvotec.Assertions;
using Velvotec.Libraries.UI.Devices;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Handling
{
    /// <summary>
    /// <para>Provides means for getting any control to be displayed within the desktop area despite of its 
    /// own position and size.</para>
    /// </summary>
    public class FormDisplayFittingLocater : ControlHandler
    {
        /// <summary>
        /// Returns the target control as <see cref="ExtendableForm"/>.
        /// </summary>
        public ExtendableForm TargetForm
        {
            get { return TargetControl as ExtendableForm; }
        }

        /// <summary>
        /// <para>Returns the currently effective size of the device screen.</para>
        /// </summary>
        private static Size ScreenSize
        { 
            get { return Devices.Screen.PrimaryScreenSize; }
        }

        /// <see cref="ControlHandler.Bind(Control)"/>
        public override void Bind(Control aTargetControl)
        {
        }

        /// <see cref="ControlHandler.Process()"/>
        public override void Process()
        {
            // Only a visible, enabled ExtendableForm is moved; any other bound Form gives a null
            // TargetForm and is left where it is.
            if (!Enabled || TargetForm == null || !TargetForm.Visible || !TargetForm.Enabled) { return; }

            // horizontal adjustments:
            if (TargetControl.ClientSize.Width + 1 < ScreenSize.Width)
            {
                if (TargetControl.Left <= 0) TargetForm.Left = 0;
                // The right-edge rule runs after the left one and wins. For a 1024-wide screen and
                // a 300-wide form it sets Left = 724.
                if (ScreenSize.Width <= TargetControl.Right) TargetForm.Left = Math.Max(0, ScreenSize.Width - TargetForm.Width);
            }

            // vertical adjustments:
            if (TargetControl.ClientSize.Height + 1 < ScreenSize.Height)
            {
                if (TargetControl.Top <= 0) TargetForm.Top = 0;
                // Right and Bottom cover the full outer size, while the fit test uses ClientSize.
                // So a form whose client area fits but whose borders do not is kept at Top = 0
                // here, e.g. screen height 768, form height 780 gives Top = 0 rather than -12.
                if (ScreenSize.Height <= TargetControl.Bottom) TargetForm.Top = Math.Max(0, ScreenSize.Height - TargetForm.Height);
            }
        }

        /// <see cref="ControlHandler.ProcessBinding()"/>
        protected override void ProcessBinding ()
        {
            Asserts.ForArgument.That(TargetControl, "aTargetControl").Type.IsInheritedOrEqualTo(typeof(Form));
            // Setting Left or Top inside Process raises LocationChanged again. That second pass
            // finds the form inside the edges and changes nothing.
            TargetControl.VisibleChanged += receivedTargetControl_Events;
            TargetControl.Resize += receivedTargetControl_Events;
            TargetControl.LocationChanged += receivedTargetControl_Events;
            // This runs once at bind time, so a form that is already showing is placed without
            // waiting for an event.
            Process();
        }

        /// <see cref="ControlHandler.ProcessUnbinding()"/>
        protected override void ProcessUnbinding()
        {
            TargetControl.VisibleChanged -= receivedTargetControl_Events;
            TargetControl.Resize -= receivedTargetControl_Events;
            TargetControl.LocationChanged -= receivedTargetControl_Events;
        }

        private void receivedTargetControl_Events(object sender, EventArgs e)
        {
            Process();
        }

    }
}
