using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Velvotec.Assertions.Judgements;

namespace  Velvotec.Assertions.Constraints
{
    /// <summary>
    /// Constraint for assertion of an EnvironmentInfo object.
    /// </summary>
    internal class EnvironmentInfoConstraint : IEnvironmentInfoConstraint
    {

        /// <summary>
        /// Initialization of EnvironmentInfoConstraint class.
        /// </summary>
        public EnvironmentInfoConstraint()
        {
            // The judge is created here rather than passed in, so each constraint owns its own
            // judge.
            _environmentInfoJudge = new EnvironmentInfoJudge();
        }

        #region " Propaties "

        /// <summary>
        /// Gets the constraint of ActiveCofigurationName.
        /// </summary>
        public IStringConstraint ActiveConfigurationName
        {
            get
            {
                var constraint = new StringConstraint(this.InfoJudge.ActiveCofigurationName);
                // Child failures are forwarded to this constraint's Failed event.
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the event handlers.
        /// </summary>
        protected EventHandlerList EventHandlers
        {
            get
            {
                // The handler list is created on first use.
                if (_eventHandlers == null)
                {
                    _eventHandlers = new EventHandlerList();
                }

                return _eventHandlers;
            }
        }

        /// <summary>
        /// Gets the EnvironmentInfo Judge.
        /// </summary>
        protected EnvironmentInfoJudge InfoJudge
        {
            get { return _environmentInfoJudge; }
        }

        #endregion


        #region " Method "

        /// <summary>
        /// Assertion that is debugging.
        /// </summary>
        public void IsDebugging()
        {
            if (this.InfoJudge.IsDebugging == false)
            {
                this.OnFailed();
            }
        }
        #endregion

        #region " Event and Event method"
        
        
        /// <summary>
        /// Link "Failed" event of cconstraint that is the argument.
        /// </summary>
        /// <param name="aConstraint">target constraint</param>
        protected void BindFailedEvent(ObjectConstraint aConstraint)
        {
            aConstraint.Failed += (sender, e) => this.OnFailed(e);
        }

        private System.ComponentModel.EventHandlerList _eventHandlers;

        /// <summary>
        /// Rises Failed event.
        /// </summary>
        protected void OnFailed()
        {
            // Failure text is read from the judge at the moment the event is raised, so it
            // reflects the last check the judge made.
            this.OnFailed(new JudgementFailedEventArgs(this.InfoJudge.FailedInfo));
        }

        /// <summary>
        /// Rises Failed event.
        /// </summary>
        /// <param name="anEventArgs">arguments of event</param>
        protected void OnFailed(JudgementFailedEventArgs anEventArgs)
        {
            // The key "Failed" must match the one used in add and remove. EventHandlerList matches
            // keys by reference, and identical string literals share one interned instance.
            EventHandler<JudgementFailedEventArgs> eventHandler = this.EventHandlers["Failed"] as EventHandler<JudgementFailedEventArgs>;
            if (eventHandler != null)
            {
                eventHandler(this, anEventArgs);
            }
        }

        /// <summary>
        /// Is event that is occurred when the assertion is failed.
        /// </summary>
        public event EventHandler<JudgementFailedEventArgs> Failed
        {
            // Synchronized locks on this instance while handlers are added or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.EventHandlers.AddHandler("Failed", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.EventHandlers.RemoveHandler("Failed", value); }
        }



        #endregion



        private readonly EnvironmentInfoJudge _environmentInfoJudge;
    }
}
