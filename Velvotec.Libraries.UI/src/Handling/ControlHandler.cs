using System.Windows.Forms;
using Velvotec.Assertions;

namespace Velvotec.Libraries.UI.Handling
{
    /// <summary>
    /// Base of the handlers that act on one control: Bind attaches the handler to its target
    /// (ProcessBinding), Unbind detaches it (ProcessUnbinding), Process does the handler's work
    /// while it is enabled.
    /// </summary>
    public abstract class ControlHandler
    {
        protected bool _enabled = true;
        private Control _targetControl;

        public virtual bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Control TargetControl
        {
            get { return _targetControl; }
        }

        /// <summary>
        /// Binds the handler to the control, unbinding it from any earlier one.
        /// </summary>
        public virtual void Bind(Control aTargetControl)
        {
            Expects.ForArgument.That(aTargetControl, "aTargetControl").InstanceIsCreated();

            Unbind();
            _targetControl = aTargetControl;
            ProcessBinding();
        }

        public void Unbind()
        {
            if (_targetControl == null)
            {
                return;
            }

            ProcessUnbinding();
            _targetControl = null;
        }

        public abstract void Process();

        protected abstract void ProcessBinding();

        protected abstract void ProcessUnbinding();
    }
}
