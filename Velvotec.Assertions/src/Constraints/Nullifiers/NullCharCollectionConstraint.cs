using System;
using Velvotec.Assertions.Judgements;

namespace  Velvotec.Assertions.Constraints.Nullifiers
{
    /// <summary>
    /// The empty object of ICharCollectionConstraint
    /// </summary>
    [Editing]
    public class NullCharCollectionConstraint : ICharCollectionConstraint
    {
        /// <summary>
        /// Gets event handlers of Failed event.
        /// </summary>
        public event EventHandler<JudgementFailedEventArgs> Failed
        {
            // Null object for ICharCollectionConstraint. Every assertion has an empty body, so any
            // check passes and nothing is ever reported. Handlers given to Failed are dropped
            // rather than stored, so subscribers are never called and no reference to them is
            // kept. Having no state, one shared Instance serves all callers.
            add { }
            // Removal is a no-op for the same reason; removing a handler that was never kept
            // changes nothing.
            remove { }
        }

        /// <summary>
        /// Gets the null constraint instance.
        /// </summary>
        public static readonly ICharCollectionConstraint Instance = new NullCharCollectionConstraint();

        /// <summary>
        /// Gets the empty count constraint.
        /// </summary>
        public INumberConstraint Count
        {
            // Child properties return the matching null instances, so chained checks through
            // Count, HashCodes or Strings stay no-ops at every level.
            get { return NullNumberConstraint.Instance; }
        }

        /// <summary>
        /// Gets the empty hashcodes of chars in this collection constraint
        /// </summary>
        public INumberConstraint HashCodes
        {
            get { return NullNumberConstraint.Instance; }
        }

        /// <summary>
        /// Gets the empty constraint of strings converted from char in this collection
        /// </summary>
        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
        }

        /// <summary>
        /// Gets the null constraint of Type.
        /// </summary>
        public ITypeConstraint Type { get { return NullTypeConstraint.Instance; } }

        /// <summary>
        /// Assertion that the collection contains the object.
        /// </summary>
        /// <param name="anExpectedObject">Expected object</param>
        public void Contains(object anExpectedObject)
        {
        }

        /// <summary>
        /// Assertion that the collection contains all objects in the collection.
        /// Note:This is special interface to expect 
        /// because it's specification has been changed.
        /// It is possible to confirm the 'false' for 'TargetCollection ==true'
        /// and it is possible to confirm the 'true' for 'ExpectCollection == false'
        /// </summary>
        /// <param name="anExpectedObjects">Expected collection</param>
        public void ContainsAll(System.Collections.IEnumerable anExpectedObjects)
        {
        }

        /// <summary>
        /// Assertion that the collection has some item
        /// </summary>
        public void HasItem()
        {
        }


        /// <summary>
        /// Assertion that the collection has not item
        /// </summary>
        public void HasNotItem()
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
        /// Assertion whether the object is an expected.
        /// </summary>
        /// <param name="anExpectedObject">Expected object</param>
        public void Is(object anExpectedObject)
        {
        }

        /// <summary>
        /// Assertion that the collection contains only ascii chars.
        /// </summary>
        public void IsAscii()
        {
        }

        /// <summary>
        /// Assertion whether the collection has some item
        /// </summary>
        public void IsEmpty()
        {
        }

        /// <summary>
        /// Assertion that two collection are equivalent.
        /// </summary>
        /// <param name="anExpectedList">Expected collection</param>
        public void IsEquivalentTo(System.Collections.IEnumerable anExpectedList)
        {
        }

        /// <summary>
        /// Assertion that two collection are equivalent.
        /// </summary>
        /// <param name="anExpectedList">Expected collection</param>
        public void IsEquivalentTo(System.Collections.Generic.IEnumerable<object> anExpectedList)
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
        /// Assertion whether the collection has not some item
        /// </summary>
        public void IsNotEmpty()
        {
        }

        /// <summary>
        /// Assertion that two collection are not equivalent.
        /// </summary>
        /// <param name="aProhibitedList">Expected collection</param>
        public void IsNotEquivalentTo(System.Collections.IEnumerable aProhibitedList)
        {
        }

        /// <summary>
        /// Assertion that two collection are not equivalent.
        /// </summary>
        /// <param name="aProhibitedList">Expected collection</param>
        public void IsNotEquivalentTo(System.Collections.Generic.IEnumerable<object> aProhibitedList)
        {
        }


        /// <summary>
        /// Assertion whether the object is not null pointer.
        /// </summary>
        public void IsNotNull()
        {
        }

        /// <summary>
        /// Assertion that this target collection is not subset of the argument collecion.
        /// </summary>
        /// <param name="aSourceList">Source collection</param>
        public void IsNotSubsetOf(System.Collections.IEnumerable aSourceList)
        {
        }

        /// <summary>
        /// Assertion that this target collection is not subset of the argument collecion.
        /// </summary>
        /// <param name="aSourceList">Source collection</param>
        public void IsNotSubsetOf(System.Collections.Generic.IEnumerable<object> aSourceList)
        {
        }


        /// <summary>
        /// Assertion whether the object is null pointer.
        /// </summary>
        public void IsNull()
        {
        }


        /// <summary>
        /// Assertion that the collection contains only number chars
        /// </summary>
        public void IsNumber()
        {
        }

        /// <summary>
        /// Assertion that the collection contains only number chars an period chars
        /// </summary>
        public void IsNumberOrPeriod()
        {
        }

        /// <summary>
        /// Assertion that this target collection is subset of the argument collecion.
        /// </summary>
        /// <param name="aSourceList">Source collection</param>
        public void IsSubsetOf(System.Collections.IEnumerable aSourceList)
        {
        }

        /// <summary>
        /// Assertion that this target collection is subset of the argument collecion.
        /// </summary>
        /// <param name="aSourceList">Source collection</param>
        public void IsSubsetOf(System.Collections.Generic.IEnumerable<object> aSourceList)
        {
        }

        /// <summary>
        /// Assertion that items of the collection are instance created.
        /// </summary>
        public void ItemsInstanceCreated()
        {
        }

        /// <summary>
        /// Assertion that items of the collection are not duplication
        /// </summary>
        public void ItemsUnique()
        {
        }

        /// <summary>
        /// Assertion that the collection does not contain the object.
        /// </summary>
        /// <param name="aProhibitedObject">Expected object</param>
        public void NotContains(object aProhibitedObject)
        {
        }

        /// <summary>
        /// Assertion that the collection contains all objects in the collection.
        /// Note:This is special interface to expect 
        /// because it's specification has been changed.
        /// It is possible to confirm the 'false' for 'TargetCollection ==true'
        /// and it is possible to confirm the 'true' for 'ExpectCollection == false'
        /// </summary>
        /// <param name="aProhibitedObjects">Expected collection</param>
        public void NotContainsAll(System.Collections.IEnumerable aProhibitedObjects)
        {
        }

        /// <summary>
        /// Assertion that the collection contains all objects in the collection.
        /// Note:This is special interface to expect 
        /// because it's specification has been changed.
        /// It is possible to confirm the 'false' for 'TargetCollection ==true'
        /// and it is possible to confirm the 'true' for 'ExpectCollection == false'
        /// </summary>
        /// <param name="aProhibitedObjects">Expected collection</param>
        public void NotContainsAll(System.Collections.Generic.IEnumerable<object> aProhibitedObjects)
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
