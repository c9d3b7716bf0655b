/*
 * Implements the number-collection constraint as a do-nothing object. The numeric comparisons, the
 * list checks and the object checks all have empty bodies. Count, Type, HashCodes and Strings
 * return the shared no-op constraint for their kind. With no fields, the one public Instance can
 * be handed to any caller. A chain that starts here, for example Count followed by a number check,
 * never raises Failed, because the event keeps no handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvotec.Assertions.Constraints.Nullifiers {
  public class NullNumberCollectionConstraint : INumberCollectionConstraint {
    
    #region field, constructor

    /// <summary>
    /// Typed as the interface, so callers see only constraint members; no constructor is declared,
    /// so the default public one also exists.
    /// </summary>
    public static readonly INumberCollectionConstraint Instance =
      new NullNumberCollectionConstraint();
    #endregion

    #region member
    #region INumberCollectionConstraint members

    public void IsNegative() {
    }

    public void IsNotNegative() {
    }

    public void IsPositive() {
    }

    public void IsNotPositive() {
    }

    public void IsNotGreaterThanMinus() {
    }

    /// <summary>
    /// The decimal argument is ignored here and in the other bounded comparisons, so any bound,
    /// including zero or a negative value, passes.
    /// </summary>
    public void IsGreaterThan(decimal aNumber) {
    }

    public void IsNotGreaterThan(decimal aNumber) {
    }

    public void IsGreaterThanMinus() {
    }

    public void IsLessThan(decimal aNumber) {
    }

    public void IsNotLessThan(decimal aNumber) {
    }

    public void IsLessThanZero() {
    }

    public void IsGreaterThanOrEqualTo(decimal aNumber) {
    }

    public void IsGreaterThanOrEqualToZero() {
    }

    public INumberConstraint Count {
      get { return NullNumberConstraint.Instance; }
    }
    #endregion

    #region IListConstraint members

    public void Contains(object anExpectedObject) {
    }

    public void ContainsAll(IEnumerable anExpectedObjects) {
    }

    public void HasItem() {
    }

    public void HasNotItem() {
    }

    public void IsNotEmpty() {
    }

    public void IsEmpty() {
    }

    /// <summary>
    /// Neither argument is read here or in the other list checks, so null or empty sources are
    /// accepted without complaint.
    /// </summary>
    public void IsSubsetOf(IEnumerable aSourceList) {
    }

    public void IsSubsetOf(IEnumerable<object> aSourceList) {
    }

    public void IsNotSubsetOf(IEnumerable aSourceList) {
    }

    public void IsNotSubsetOf(IEnumerable<object> aSourceList) {
    }

    public void ItemsUnique() {
    }

    public void IsEquivalentTo(IEnumerable anExpectedList) {
    }

    public void IsEquivalentTo(IEnumerable<object> anExpectedList) {
    }

    public void IsNotEquivalentTo(IEnumerable aProhibitedList) {
    }

    public void IsNotEquivalentTo(IEnumerable<object> aProhibitedList) {
    }

    public void NotContains(object aProhibitedObject) {
    }

    public void NotContainsAll(IEnumerable aProhibitedObjects) {
    }

    public void NotContainsAll(IEnumerable<object> aProhibitedObjects) {
    }

    public void ItemsInstanceCreated() {
    }
    #endregion

    #region IObjectConstraint

    public ITypeConstraint Type {
      get { return NullTypeConstraint.Instance; }
    }

    public INumberConstraint HashCodes {
      get { return NullNumberConstraint.Instance; }
    }

    public IStringConstraint Strings {
      get { return NullStringConstraint.Instance; }
    }

    public void Is(object anExpectedObject) {
    }

    public void IsNot(object aProhibitedObject) {
    }

    public void IsNull() {
    }

    public void IsNotNull() {
    }

    public void IsCreated() {
    }

    public void InstanceIsCreated() {
    }

    public void ReferenceIs(object anExpectedObject) {
    }

    public void ReferenceIsNot(object aProhibitedObject) {
    }

    /// <summary>
    /// Add and remove discard the handler, which is why no check in this class can notify a
    /// subscriber.
    /// </summary>
    public event EventHandler<Judgements.JudgementFailedEventArgs> Failed {
      add { }
      remove { }
    }
    #endregion
  }
    #endregion
}
