/*
 * Implements IListConstraint with every member doing nothing: count, emptiness, subset,
 * containment, uniqueness and equivalence checks ignore their arguments and never report a
 * failure, and the Count, Type, HashCodes and Strings getters hand back the shared no-op
 * constraints for numbers, types and strings so chained checks are silent too. One instance is
 * exposed through Instance behind a private constructor, and the Failed event discards
 * subscribers. Because ChangeTarget also ignores its input, no sequence of calls makes this object
 * start checking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velvotec.Assertions.Constraints;
using Velvotec.Assertions.Constraints.Nullifiers;

namespace Velvotec.Assertions.Constraints.Nullifiers
{
    public class NullListConstraint : IListConstraint
    {
        /// <summary>
        /// Single shared object; it keeps no fields, so sharing it across callers has no side
        /// effects.
        /// </summary>
        internal static readonly IListConstraint Instance = new NullListConstraint();

        #region -=-=-=-=-=- 制约 -=-=-=-=-=-

        private NullListConstraint()
        {
        }

        #endregion

        #region -=-=-=-=-=- 数量确认 -=-=-=-=-=-

        /// <summary>
        /// HasItem and HasNotItem both pass, as do IsEmpty and IsNotEmpty below, whatever the list
        /// would contain.
        /// </summary>
        public void HasItem()
        {
        }

        public void HasNotItem()
        {
        }

        #endregion

        #region -=-=-=-=-=- 集合事件事件体验 -=-=-=-=-=-

        public void IsNotEmpty()
        {
        }

        public void IsEmpty()
        {
        }

        #endregion

        #region -=-=-=-=-=- 少なくハサミ-=-=-=-=-=-

        /// <summary>
        /// The IEnumerable and IEnumerable&lt;object&gt; overloads behave identically here; null
        /// sources are accepted without error because nothing is read.
        /// </summary>
        public void IsSubsetOf(IEnumerable aSourceList)
        {
        }

        public void IsSubsetOf(IEnumerable<object> aSourceList)
        {
        }

        public void IsNotSubsetOf(IEnumerable aSourceList)
        {
        }

        public void IsNotSubsetOf(IEnumerable<object> aSourceList)
        {
        }

        #endregion

        #region -=-=-=-=-=- 编辑Count妥当性确認 -=-=-=-=-=-

        /// <summary>
        /// Returns the shared number constraint, so a count check chained from here also does
        /// nothing.
        /// </summary>
        public INumberConstraint Count
        {
            get { return NullNumberConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- Contains -=-=-=-=-=-

        public void Contains(object anExpectedObject)
        {
        }

        public void NotContains(object aProhibitedObject)
        {
        }


        #endregion

        #region -=-=-=-=-=- ContainsAny -=-=-=-=-=-

        /// <summary>
        /// Only the non-generic ContainsAll exists here, while NotContainsAll has both overloads;
        /// none of them enumerate their argument.
        /// </summary>
        public void ContainsAll(IEnumerable anExpectedObjects)
        {
        }

        public void NotContainsAll(IEnumerable aProhibitedObjects)
        {
        }

        public void NotContainsAll(IEnumerable<object> aProhibitedObjects)
        {
        }
        #endregion

        public void ItemsInstanceCreated()
        {
        }

        public void ItemsUnique()
        {
        }

        #region -=-=-=-=-=- 等価性は妥当性于确认 -=-=-=-=-=-

        public void IsEquivalentTo(IEnumerable anExpectedList)
        {
        }

        public void IsEquivalentTo(IEnumerable<object> anExpectedList)
        {
        }

        public void IsNotEquivalentTo(IEnumerable aProhibitedList)
        {
        }

        public void IsNotEquivalentTo(IEnumerable<object> aProhibitedList)
        {
        }

        #endregion

        /// <summary>
        /// The new target and name are dropped; later calls on this object still do nothing.
        /// </summary>
        public void ChangeTarget(IEnumerable aTargetList, string aTargetName)
        {
        }

        #region -=-=-=-=-=- ObjectConstraint set被制约々 -=-=-=-=-=-

        #region -=-=-=-=-=- 编辑Type妥当性确認 -=-=-=-=-=-

        public ITypeConstraint Type
        {
            get { return NullTypeConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- 编辑HashCodes妥当性确認 -=-=-=-=-=-

        public INumberConstraint HashCodes
        {
            get { return NullNumberConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- 编辑StringVerificationCode妥当性确認 -=-=-=-=-=-

        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- Object被Equalsを使用して妥当性確認 -=-=-=-=-=-

        public void Is(object anExpectedObject)
        {
        }

        public void IsNot(object aProhibitedObject)
        {
        }

        #endregion

        #region -=-=-=-=-=- 対象Objectのnull確認 -=-=-=-=-=-

        public void IsNull()
        {
        }

        public void IsNotNull()
        {
        }

        #endregion

        #region -=-=-=-=-=- 对象の関係先 -=-=-=-=-=-

        public void IsCreated()
        {
        }

        public void InstanceIsCreated()
        {
        }

        public void ReferenceIs(object anExpectedObject)
        {
        }

        public void ReferenceIsNot(object aProhibitedObject)
        {
        }

        /// <summary>
        /// Empty accessors: handlers are neither stored nor called.
        /// </summary>
        public event EventHandler<Judgements.JudgementFailedEventArgs> Failed
        {
            add { }
            remove { }
        }

        #endregion

        #endregion
    }
}
