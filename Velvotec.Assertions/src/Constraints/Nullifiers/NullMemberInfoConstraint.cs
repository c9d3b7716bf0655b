using System;
using Velvotec.Assertions.Judgements;

namespace  Velvotec.Assertions.Constraints.Nullifiers
{
    /// <summary>
    /// The empty object of IMemberInfoConstraint
    /// </summary>
    public class NullMemberInfoConstraint : IMemberInfoConstraint
    {
        /// <summary>
        /// Gets event handlers of Failed event.
        /// </summary>
        public event EventHandler<JudgementFailedEventArgs> Failed
        {
            // Follows the same null-object rule as the other nullifiers. Handlers are discarded,
            // no assertion ever fails, and the shared Instance carries no state.
            add { }
            remove { }
        }

        /// <summary>
        /// Gets the null constraint instance.
        /// </summary>
        public static readonly IMemberInfoConstraint Instance = new NullMemberInfoConstraint();

        /// <summary>
        /// Gets the null constraint of name of member-info.
        /// </summary>
        public IStringConstraint Name
        {
            // Returns null instances so that checks on Name, Type, HashCodes and Strings are
            // no-ops as well.
            get { return NullStringConstraint.Instance; }
        }

        /// <summary>
        /// Gets the null constraint of Type of member-info.
        /// </summary>
        public ITypeConstraint Type
        {
            get { return NullTypeConstraint.Instance; }
        }




        /// <summary>
        /// Gets the empty hash code constraint.
        /// </summary>
        public INumberConstraint HashCodes
        {
            get { return NullNumberConstraint.Instance; }
        }

        /// <summary>
        /// Gets the empty strings constraint.
        /// </summary>
        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
        }

        /// <summary>
        /// Assertion whether the object is an expected.
        /// </summary>
        /// <param name="anExpectedObject">Expected object</param>
        public void Is(object anExpectedObject)
        {
        }

        /// <summary>
        /// Assertion whether the object is not an expected.
        /// </summary>
        /// <param name="aProhibitedObject">Prohibited object</param>
        public void IsNot(object aProhibitedObject)
        {
        }

        /// <summary>
        /// Assertion whether the object is null pointer.
        /// </summary>
        public void IsNull()
        {
        }

        /// <summary>
        /// Assertion whether the object is not null pointer.
        /// </summary>
        public void IsNotNull()
        {
        }


        /// <summary>
        /// Assertion that the object is created.
        /// </summary>
        public void IsCreated()
        {
        }

        /// <summary>
        /// Assertion that the instance of object is created.
        /// </summary>
        public void InstanceIsCreated()
        {
        }

        /// <summary>
        /// Assertion whether the object is same reference.
        /// </summary>
        /// <param name="anExpectedObject">Expected object</param>
        public void ReferenceIs(object anExpectedObject)
        {
        }

        /// <summary>
        /// Assertion whether the object is different reference.
        /// </summary>
        /// <param name="aProhibitedObject">Prohibited object</param>
        public void ReferenceIsNot(object aProhibitedObject)
        {
        }
    }
}
