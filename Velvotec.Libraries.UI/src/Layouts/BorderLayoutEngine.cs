/*
 * Arranges a container's controls in five regions (north, south, west, east and center) according
 * to the BorderLayoutControlKind constraint stored for each control. ProcessLayout places the
 * regions in a fixed order while layout is suspended. North and south span the padded width, west
 * and east fill the height left between them, and center takes the remaining rectangle. Each
 * region property re-runs its search whenever it is read, so every step sees the current
 * constraint dictionary. A region that is absent, hidden or listed in
 * SuspendLayoutRequestingControls is not positioned.
 */
namespace Velvotec.Libraries.UI.Layouts
{
    using Velvotec.Libraries;
    using Velvotec.Libraries.UI;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class BorderLayoutEngine : LayoutEngine
    {
        /// <summary>
        /// Returned by ConstraintEnumType; the region lookups cast stored constraints to this enum.
        /// </summary>
        private readonly Type _constraintEnumType = typeof(BorderLayoutControlKind);

        public override bool IsSupportConstraint =>
            true;

        public override Type ConstraintEnumType =>
            this._constraintEnumType;

        /// <summary>
        /// Matches a control whose stored constraint is North or the enum's zero value; a control
        /// with no stored constraint never matches here.
        /// </summary>
        private System.Windows.Forms.Control NorthControl =>
            base.Controls.Find(delegate (System.Windows.Forms.Control aControl) {
                if (!base.ControlConstraintDictionary.ContainsKey(aControl))
                {
                    return false;
                }
                BorderLayoutControlKind kind = (BorderLayoutControlKind)((Enum)base.ControlConstraintDictionary[aControl]);
                return ((kind == 0) || (kind == BorderLayoutControlKind.North));
            });

        private System.Windows.Forms.Control WestControl =>
            base.Controls.Find(delegate (System.Windows.Forms.Control aControl) {
                if (!base.ControlConstraintDictionary.ContainsKey(aControl))
                {
                    return false;
                }
                BorderLayoutControlKind kind = (BorderLayoutControlKind)((Enum)base.ControlConstraintDictionary[aControl]);
                return ((kind == BorderLayoutControlKind.West) || (kind == BorderLayoutControlKind.West));
            });

        /// <summary>
        /// Unlike the other regions, a control with no stored constraint matches here, so
        /// unconstrained controls are candidates for the center.
        /// </summary>
        private System.Windows.Forms.Control CenterControl =>
            base.Controls.Find(delegate (System.Windows.Forms.Control aControl) {
                if (!base.ControlConstraintDictionary.ContainsKey(aControl))
                {
                    return true;
                }
                return (((BorderLayoutControlKind)((Enum)base.ControlConstraintDictionary[aControl])) == BorderLayoutControlKind.Center);
            });

        private System.Windows.Forms.Control EastControl =>
            base.Controls.Find(delegate (System.Windows.Forms.Control aControl) {
                if (!base.ControlConstraintDictionary.ContainsKey(aControl))
                {
                    return false;
                }
                BorderLayoutControlKind kind = (BorderLayoutControlKind)((Enum)base.ControlConstraintDictionary[aControl]);
                return ((kind == BorderLayoutControlKind.East) || (kind == BorderLayoutControlKind.East));
            });

        private System.Windows.Forms.Control SouthControl =>
            base.Controls.Find(delegate (System.Windows.Forms.Control aControl) {
                if (!base.ControlConstraintDictionary.ContainsKey(aControl))
                {
                    return false;
                }
                BorderLayoutControlKind kind = (BorderLayoutControlKind)((Enum)base.ControlConstraintDictionary[aControl]);
                return ((kind == BorderLayoutControlKind.South) || (kind == BorderLayoutControlKind.South));
            });

        private Padding ContainerPadding =>
            base.ContainerControl.Padding;

        /// <summary>
        /// Order matters: west and east read north's and south's sizes, east reads west's position,
        /// and center reads all four. Each side region is therefore placed before the regions that
        /// depend on it. A visible region skipped for requesting suspended layout is still
        /// subtracted by the later steps at its current size.
        /// </summary>
        protected override void ProcessLayout()
        {
            // Suspending keeps each Location and Size assignment below from triggering its own
            // layout pass until ResumeLayout.
            base.ContainerControl.SuspendLayout();
            if (((this.NorthControl != null) && this.NorthControl.Visible) && !base.SuspendLayoutRequestingControls.Has(this.NorthControl))
            {
                this.LayoutNorthControl();
            }
            if (((this.SouthControl != null) && this.SouthControl.Visible) && !base.SuspendLayoutRequestingControls.Has(this.SouthControl))
            {
                this.LayoutSouthControl();
            }
            if (((this.WestControl != null) && this.WestControl.Visible) && !base.SuspendLayoutRequestingControls.Has(this.WestControl))
            {
                this.LayoutWestControl();
            }
            if (((this.EastControl != null) && this.EastControl.Visible) && !base.SuspendLayoutRequestingControls.Has(this.EastControl))
            {
                this.LayoutEastControl();
            }
            if (((this.CenterControl != null) && this.CenterControl.Visible) && !base.SuspendLayoutRequestingControls.Has(this.CenterControl))
            {
                this.LayoutCenterControl();
            }
            ((IControl)base.ContainerControl).ResumeLayout();
            base.ContainerControl.Update();
        }

        /// <summary>
        /// North keeps its own height; only its position and width change, stretching it across the
        /// client width minus padding and its horizontal margin.
        /// </summary>
        private void LayoutNorthControl()
        {
            this.NorthControl.Location = new Point(this.ContainerPadding.Left + this.NorthControl.Margin.Left, this.ContainerPadding.Top + this.NorthControl.Margin.Top);
            this.NorthControl.Width = base.ContainerControl.ClientSize.Width - (this.ContainerPadding.Horizontal + this.NorthControl.Margin.Horizontal);
        }

        private void LayoutSouthControl()
        {
            int left = this.ContainerPadding.Left + this.SouthControl.Margin.Left;
            Size clientSize = base.ContainerControl.ClientSize;
            // South keeps its height and sits on the bottom padding: a client height of 300,
            // bottom padding 10, margin 0 and height 40 give a top of 300-(10+0+40)=250.
            int top = clientSize.Height - ((this.ContainerPadding.Bottom + this.SouthControl.Margin.Bottom) + this.SouthControl.Height);
            int width = base.ContainerControl.ClientSize.Width - (this.ContainerPadding.Horizontal + this.SouthControl.Margin.Horizontal);
            // When the container is too short, top is clamped to north's Top, or to the top
            // padding without a visible north, so south never starts above it.
            if ((this.NorthControl != null) && this.NorthControl.Visible)
            {
                if (top < this.NorthControl.Top)
                {
                    top = this.NorthControl.Top;
                }
            }
            else if (top < this.ContainerPadding.Top)
            {
                top = this.ContainerPadding.Top;
            }
            this.SouthControl.Location = new Point(left, top);
            this.SouthControl.Width = width;
        }

        private void LayoutWestControl()
        {
            int left = this.ContainerPadding.Left + this.WestControl.Margin.Left;
            Padding containerPadding = this.ContainerPadding;
            int top = containerPadding.Top + this.WestControl.Margin.Top;
            // West keeps its width and fills the height between north and south, each taken with
            // its vertical margin. A client height of 300, padding 10, north 50 and south 40 with
            // zero margins give top 10+50=60 and height 300-20-50-40=190.
            int height = base.ContainerControl.ClientSize.Height - (this.ContainerPadding.Vertical + this.WestControl.Margin.Vertical);
            if ((this.NorthControl != null) && this.NorthControl.Visible)
            {
                top += (this.NorthControl.Margin.Vertical + this.NorthControl.Height);
                height -= (this.NorthControl.Margin.Vertical + this.NorthControl.Height);
            }
            if ((this.SouthControl != null) && this.SouthControl.Visible)
            {
                height -= this.SouthControl.Margin.Vertical + this.SouthControl.Height;
            }
            this.WestControl.Location = new Point(left, top);
            this.WestControl.Height = height;
        }

        private void LayoutEastControl()
        {
            Size clientSize = base.ContainerControl.ClientSize;
            // East is aligned to the right padding: a client width of 400, right padding 10 and
            // width 70 give left 400-(10+70)=320.
            int left = clientSize.Width - ((this.ContainerPadding.Right + this.EastControl.Margin.Right) + this.EastControl.Width);
            Padding containerPadding = this.ContainerPadding;
            int top = containerPadding.Top + this.EastControl.Margin.Top;
            int height = base.ContainerControl.ClientSize.Height - (this.ContainerPadding.Vertical + this.EastControl.Margin.Vertical);
            if ((this.NorthControl != null) && this.NorthControl.Visible)
            {
                top += this.NorthControl.Margin.Vertical + this.NorthControl.Height;
                height -= this.NorthControl.Margin.Vertical + this.NorthControl.Height;
            }
            if ((this.SouthControl != null) && this.SouthControl.Visible)
            {
                height -= this.SouthControl.Margin.Vertical + this.SouthControl.Height;
            }
            // If the container is narrower than the sides need, left is clamped to west's Left, or
            // to the left padding, so east never starts left of it.
            if ((this.WestControl != null) && this.WestControl.Visible)
            {
                if (left < this.WestControl.Left)
                {
                    left = this.WestControl.Left;
                }
            }
            else if (left < this.ContainerPadding.Left)
            {
                left = this.ContainerPadding.Left;
            }
            this.EastControl.Location = new Point(left, top);
            this.EastControl.Height = height;
        }

        /// <summary>
        /// Center is the only region given both width and height, filling what the visible sides
        /// leave. With the numbers above and a west width of 60, left is 10+60=70, width is
        /// 400-20-60-70=250 and height is 190.
        /// </summary>
        private void LayoutCenterControl()
        {
            int left = this.ContainerPadding.Left + this.CenterControl.Margin.Left;
            if ((this.WestControl != null) && this.WestControl.Visible)
            {
                left += this.WestControl.Margin.Horizontal + this.WestControl.Width;
            }
            Padding containerPadding = this.ContainerPadding;
            int top = containerPadding.Top + this.CenterControl.Margin.Top;
            if ((this.NorthControl != null) && this.NorthControl.Visible)
            {
                top += this.NorthControl.Margin.Vertical + this.NorthControl.Height;
            }
            Size clientSize = base.ContainerControl.ClientSize;
            int width = (clientSize.Width - this.ContainerPadding.Horizontal) - this.CenterControl.Margin.Horizontal;
            if ((this.WestControl != null) && this.WestControl.Visible)
            {
                width -= this.WestControl.Margin.Horizontal + this.WestControl.Width;
            }
            if ((this.EastControl != null) && this.EastControl.Visible)
            {
                width -= this.EastControl.Margin.Horizontal + this.EastControl.Width;
            }
            int height = base.ContainerControl.ClientSize.Height - (this.ContainerPadding.Vertical + this.CenterControl.Margin.Vertical);
            if ((this.NorthControl != null) && this.NorthControl.Visible)
            {
                height -= this.NorthControl.Margin.Vertical + this.NorthControl.Height;
            }
            if ((this.SouthControl != null) && this.SouthControl.Visible)
            {
                height -= this.SouthControl.Margin.Vertical + this.SouthControl.Height;
            }
            this.CenterControl.Size = new Size(width, height);
            this.CenterControl.Location = new Point(left, top);
        }
    }
}
