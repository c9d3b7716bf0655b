/*
 * Object constraint that does nothing: the one shared Instance ignores every check and every
 * Failed subscription, and returns the shared null type, number and string constraints for chained
 * checks, so no call made through it can fail.
 */
namespace Velvotec.Assertions.Constraints.Nullifiers {

    using System;

    using Judgements;

    public class NullObjectConstraint : IObjectConstraint {

        internal static readonly IObjectConstraint Instance = new NullObjectConstraint();

        /// <summary>
        /// Private so callers reuse Instance; the type holds no state, so one object serves every
        /// caller.
        /// </summary>
        private NullObjectConstraint() { }

        public ITypeConstraint   Type   { get { return NullTypeConstraint.Instance; } }
        public INumberConstraint HashCodes { get { return NullNumberConstraint.Instance; } }
        public IStringConstraint Strings { get { return NullStringConstraint.Instance; } }
        
        public void Is(object anExpectedObject) { /* NO OP! */ }
        public void IsNot(object aProhibitedObject) { /* NO OP! */ }
        public void IsNull() { /* NO OP! */ }
        public void IsNotNull() { /* NO OP! */ }
        public void IsCreated() { /* NO OP! */ }
        public void InstanceIsCreated() { /* NO OP! */ }
        public void ReferenceIs(object anExpectedObject) { /* NO OP! */ }
        public void ReferenceIsNot(object aProhibitedObject) { /* NO OP! */ }

        public event EventHandler<JudgementFailedEventArgs> Failed {
            add { /* NO OP! */ }
            remove { /* NO OP! */ }
        }
    }
}
