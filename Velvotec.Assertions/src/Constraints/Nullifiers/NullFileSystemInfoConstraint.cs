/*
 * Stands in for a file-system-info constraint whose checks are all switched off. One shared
 * instance accepts every call and does nothing. Each member that yields a sub-constraint returns
 * the matching shared null constraint, so checks chained from it stay silent too.
 */
namespace Velvotec.Assertions.Constraints.Nullifiers {

    using System;
    using System.IO;
    using Judgements;

    public class NullFileSystemInfoConstraint : IFileSystemInfoConstraint {

        internal static readonly IFileSystemInfoConstraint Instance = new NullFileSystemInfoConstraint();

        /// <summary>
        /// The private constructor keeps Instance the only object of this type, and the type holds
        /// no state.
        /// </summary>
        private NullFileSystemInfoConstraint() { }

        public void Exists   () { /* NO OP! */ }
        public void NotExists() { /* NO OP! */ }

        public IStringConstraint Extension { get { return NullStringConstraint.Instance; } }
        public IStringConstraint Name      { get { return NullStringConstraint.Instance; } }
        public IStringConstraint FullName  { get { return NullStringConstraint.Instance; } }

        /// <summary>
        /// Ignores the new target, since there is no state here to point at it.
        /// </summary>
        public void ChangeTarget(FileSystemInfo aTargetInfo, string aTargetName) { /* NO OP! */ }

        public ITypeConstraint Type { get { return NullTypeConstraint.Instance; } }
        public INumberConstraint HashCodes { get { return NullNumberConstraint.Instance; } }

        public void Is(object anExpectedObject) { /* NO OP! */ }
        public void IsNot(object aProhibitedObject) { /* NO OP! */ }
        public void IsNull() { /* NO OP! */ }
        public void IsNotNull() { /* NO OP! */ }
        public void IsCreated() { /* NO OP! */ }
        public void InstanceIsCreated() { /* NO OP! */ }
        public void ReferenceIs(object anExpectedObject) { /* NO OP! */ }
        public void ReferenceIsNot(object aProhibitedObject) { /* NO OP! */ }

        /// <summary>
        /// Handlers passed to add are dropped, so no subscriber is ever called and remove has
        /// nothing to undo.
        /// </summary>
        public event EventHandler<JudgementFailedEventArgs> Failed {
            add { /* NO OP! */ }
            remove { /* NO OP! */ }
        }

        public IStringConstraint Strings { get { return NullStringConstraint.Instance; } }
    }
}
