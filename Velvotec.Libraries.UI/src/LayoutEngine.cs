using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI
{
    /// <summary>
    /// Base of the library's layout engines: a Windows Forms layout engine that, whenever its
    /// container lays out, places the controls added to it (with the constraint each was added
    /// with) in ProcessLayout. Children the container holds but never added to the engine are
    /// left where they are.
    /// </summary>
    public abstract class LayoutEngine : System.Windows.Forms.Layout.LayoutEngine
    {
        private readonly Collections.List<Control> _controls = new Collections.List<Control>();
        private readonly Dictionary<Control, object> _controlConstraintDictionary = new Dictionary<Control, object>();
        private readonly Collections.List<Control> _suspendLayoutRequestingControls = new Collections.List<Control>();
        private Control _containerControl;

        public virtual bool IsSupportConstraint
        {
            get { return false; }
        }

        /// <summary>
        /// The enum type of the constraints this engine takes, or null without constraints.
        /// </summary>
        public virtual Type ConstraintEnumType
        {
            get { return null; }
        }

        /// <summary>
        /// Controls added here keep their place while the others are laid out.
        /// </summary>
        public Collections.List<Control> SuspendLayoutRequestingControls
        {
            get { return _suspendLayoutRequestingControls; }
        }

        protected Collections.List<Control> Controls
        {
            get { return _controls; }
        }

        protected IDictionary<Control, object> ControlConstraintDictionary
        {
            get { return _controlConstraintDictionary; }
        }

        protected Control ContainerControl
        {
            get { return _containerControl; }
        }

        public void Add(Control aControl)
        {
            _controls.Add(aControl);
        }

        public void Add(Control aControl, Enum aConstraint)
        {
            if (!IsSupportConstraint || aConstraint.GetType() != ConstraintEnumType)
            {
                throw new ArgumentException(aConstraint + " は " + GetType().Name + " の制約ではありません。", "aConstraint");
            }
            _controlConstraintDictionary[aControl] = aConstraint;
            _controls.Add(aControl);
        }

        public void Remove(Control aControl)
        {
            _controlConstraintDictionary.Remove(aControl);
            _controls.Remove(aControl);
        }

        public override bool Layout(object aContainer, LayoutEventArgs anArgument)
        {
            _containerControl = (Control)aContainer;
            ProcessLayout();
            return false;
        }

        protected abstract void ProcessLayout();
    }
}
