namespace Velvotec.Libraries.UI.Layouts
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Lays the controls out in a row from the left, in the order they were added, inside the
    /// container's padding and each control's margin. A control keeps its size, except one added
    /// with LinearLayoutControlKind.Fill: it takes the width the others leave (shared among the
    /// Fill controls) and the container's inner height.
    /// </summary>
    public class LinearLayoutEngine : LayoutEngine
    {
        public override bool IsSupportConstraint =>
            true;

        public override Type ConstraintEnumType =>
            typeof(LinearLayoutControlKind);

        protected override void ProcessLayout()
        {
            Padding padding = base.ContainerControl.Padding;
            var controls = base.Controls.Selects(aControl => aControl.Visible && !base.SuspendLayoutRequestingControls.Has(aControl));
            int fillCount = 0;
            int fixedWidth = 0;
            foreach (Control control in controls)
            {
                fixedWidth += control.Margin.Horizontal + (this.IsFill(control) ? 0 : control.Width);
                fillCount += this.IsFill(control) ? 1 : 0;
            }
            int fillWidth = fillCount == 0 ? 0 : (base.ContainerControl.ClientSize.Width - padding.Horizontal - fixedWidth) / fillCount;
            int left = padding.Left;
            foreach (Control control in controls)
            {
                int width = this.IsFill(control) ? fillWidth : control.Width;
                int height = this.IsFill(control) ? base.ContainerControl.ClientSize.Height - padding.Vertical - control.Margin.Vertical : control.Height;
                control.SetBounds(left + control.Margin.Left, padding.Top + control.Margin.Top, width, height);
                left += control.Margin.Horizontal + width;
            }
        }

        private bool IsFill(Control aControl)
        {
            return base.ControlConstraintDictionary.TryGetValue(aControl, out object kind) && (LinearLayoutControlKind)kind == LinearLayoutControlKind.Fill;
        }
    }
}
