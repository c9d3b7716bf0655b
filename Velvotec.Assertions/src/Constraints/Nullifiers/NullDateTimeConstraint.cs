/*
 * Serves as a date-time constraint that never fails. Each date part, from Year to Millisecond, and
 * the Type, HashCodes and Strings properties return the matching shared no-op constraint. Every
 * comparison, such as IsDuring or IsFront, returns at once. The class holds no state, so Instance
 * can be shared freely, and callers that reach a part through it get further no-op objects, never
 * a failure.
 */
using System;

namespace Velvotec.Assertions.Constraints.Nullifiers {
  public class NullDateTimeConstraint : IDateTimeConstraint {
    
    #region field, constructor

    /// <summary>
    /// Public, so code outside this assembly can reference it; no constructor is declared, so the
    /// default public one also exists, and any extra instance behaves the same.
    /// </summary>
    public static readonly IDateTimeConstraint Instance =
      new NullDateTimeConstraint();
    #endregion

    #region member
    #region IDateTimeConstraint members

    public INumberConstraint Year {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Month {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Day {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Hour {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Minute {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Second {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Millisecond {
      get { return NullNumberConstraint.Instance; }
    }

    public void Is(DateTime anExpectedDateTime) {
    }

    public void IsNot(DateTime aProhibitedDateTime) {
    }

    public void IsFront(DateTime aDateTime) {
    }

    public void IsBack(DateTime aDateTime) {
    }

    /// <summary>
    /// Both range checks ignore their start and end values, so even a reversed range is accepted
    /// without complaint.
    /// </summary>
    public void IsDuring(DateTime aStartDateTime, DateTime anEndDateTime) {
    }

    public void IsInThe(DateTime aStartDateTime, DateTime anEndDateTime) {
    }
    #endregion

    #region IObjectConstraint members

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

    public event EventHandler<Judgements.JudgementFailedEventArgs> Failed {
      add { }
      remove { }
    }
    #endregion
  }
    #endregion
}
