/*
 * Base for every constraint: it holds the judge of one target, runs each check through it and, on
 * a false answer, raises Failed with the judge's failure info. Failed is kept in a lazily made
 * EventHandlerList under the key "Failed". Type, HashCodes and Strings, like the part properties
 * of derived classes, wrap a sub-judge in a new child constraint and chain the child's Failed back
 * into this one's OnFailed. One subscription on the root, as ConstraintProvider makes, then
 * catches failures from any depth of chaining.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
    /// <summary>
    /// Base of the constraints. Each check asks the judge and raises Failed only when the judge
    /// answers false; the judge's own failure events are not taken as failures, because IsNull
    /// reports one for every non-null target.
    /// </summary>
    public class ObjectConstraint : IObjectConstraint
    {
        /// <summary>
        /// Derived classes pass their judge here and keep a typed copy of the same object; OnFailed
        /// reads the failure info from this field.
        /// </summary>
        private ObjectJudge _objectJudge;
        /// <summary>
        /// Null until the first subscription or raise; EventHandlers creates it on demand.
        /// </summary>
        private EventHandlerList _eventHandlers;

        public ObjectConstraint(object aTargetObject, string aTargetName)
            : this(new ObjectJudge(aTargetObject, aTargetName))
        {
        }

        internal ObjectConstraint(ObjectJudge aJudge)
        {
            _objectJudge = aJudge;
        }

        #region " Propaties "

        public ITypeConstraint Type
        {
            get
            {
                var constraint = new TypeConstraint(ObjectJudge.Type);
                BindFailedEvent(constraint);
                return constraint;
            }
        }

        public INumberConstraint HashCodes
        {
            get
            {
                var constraint = new NumberConstraint(ObjectJudge.HashCode);
                BindFailedEvent(constraint);
                return constraint;
            }
        }

        public IStringConstraint Strings
        {
            get
            {
                var constraint = new StringConstraint(ObjectJudge.Strings);
                BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Settable, so a constraint can be retargeted (see NumberConstraint.ChangeTarget).
        /// </summary>
        protected ObjectJudge ObjectJudge
        {
            get { return _objectJudge; }
            set { _objectJudge = value; }
        }

        protected EventHandlerList EventHandlers
        {
            get
            {
                // Created on first use, so a constraint that is never subscribed to and never
                // fails allocates no list.
                if (_eventHandlers == null)
                {
                    _eventHandlers = new EventHandlerList();
                }

                return _eventHandlers;
            }
        }

        #endregion

        #region " Method "

        public virtual void Is(object anExpectedObject)
        {
            if (!ObjectJudge.Is(anExpectedObject)) OnFailed();
        }

        public virtual void IsNot(object aProhibitedObject)
        {
            if (!ObjectJudge.IsNot(aProhibitedObject)) OnFailed();
        }

        public virtual void IsNull()
        {
            if (!ObjectJudge.IsNull) OnFailed();
        }

        public virtual void IsNotNull()
        {
            if (!ObjectJudge.IsNotNull) OnFailed();
        }

        public virtual void IsCreated()
        {
            if (!ObjectJudge.IsCreated) OnFailed();
        }

        public virtual void InstanceIsCreated()
        {
            if (!ObjectJudge.InstanceIsCreated) OnFailed();
        }

        public virtual void ReferenceIs(object anExpectedObject)
        {
            if (!ObjectJudge.ReferenceIs(anExpectedObject)) OnFailed();
        }

        public virtual void ReferenceIsNot(object aProhibitedObject)
        {
            if (!ObjectJudge.ReferenceIsNot(aProhibitedObject)) OnFailed();
        }

        #endregion

        #region " Event and Event method"

        /// <summary>
        /// Link "Failed" event of constraint that is the argument.
        /// </summary>
        protected void BindFailedEvent(ObjectConstraint aConstraint)
        {
            // The lambda keeps this constraint reachable as long as the child is. The child's
            // event args pass through unchanged, so the message still comes from the child's
            // judge.
            aConstraint.Failed += (sender, e) => this.OnFailed(e);
        }

        /// <summary>
        /// Rises Failed event with the failure the judge recorded last.
        /// </summary>
        protected void OnFailed()
        {
            // Called right after the judge answered false, so FailedInfo describes that check.
            this.OnFailed(new JudgementFailedEventArgs(this.ObjectJudge.FailedInfo));
        }

        protected void OnFailed(JudgementFailedEventArgs anEventArgs)
        {
            // Looks up by the same "Failed" key the add and remove accessors use. With no
            // subscriber the failure is dropped and nothing is thrown.
            EventHandler<JudgementFailedEventArgs> eventHandler = this.EventHandlers["Failed"] as EventHandler<JudgementFailedEventArgs>;
            if (eventHandler != null)
            {
                eventHandler(this, anEventArgs);
            }
        }

        public event EventHandler<JudgementFailedEventArgs> Failed
        {
            // Synchronized locks this instance while adding or removing, so concurrent
            // subscriptions do not race on creating the handler list.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.EventHandlers.AddHandler("Failed", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.EventHandlers.RemoveHandler("Failed", value); }
        }

        #endregion
    }
}
