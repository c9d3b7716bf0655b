/*
 * Acts as a type constraint whose checks never judge anything. Name, FullName and Strings return
 * the shared no-op string constraint, HashCodes returns the no-op number constraint, and Type
 * returns this same Instance. The private constructor leaves Instance as the only object, so type
 * chains of any length end in no-op objects, and the Failed event keeps no handlers.
 */
using System;

namespace Velvotec.Assertions.Constraints.Nullifiers {
  public class NullTypeConstraint : ITypeConstraint {
    
    #region field, constructor

    /// <summary>
    /// The Type property below returns this object, so Type.Type and longer chains stay on the same
    /// instance.
    /// </summary>
    internal static readonly ITypeConstraint Instance =
      new NullTypeConstraint();

    private NullTypeConstraint(){
    }
    #endregion

    #region property

    public IStringConstraint Name {
      get { return NullStringConstraint.Instance; }
    }

    public IStringConstraint FullName {
      get { return NullStringConstraint.Instance; }
    }
    #endregion

    #region method

    public void Is(Type anExpectedType) {
    }

    public void IsEnumerable() {
    }

    /// <summary>
    /// The object argument is never inspected, so a null passes too.
    /// </summary>
    public void IsTypeOf(object anExpectedTypeObject) {
    }

    public void IsNot(Type aProhibitedType) {
    }

    public void IsNotTypeOf(object aProhibitedTypeObject) {
    }

    public void IsInheritedOrEqualToTypeOf(object anExpectedTypeObject) {
    }

    public void IsNotInheritedOrEqualToTypeOf(object aProhibitedTypeObject) {
    }

    public void IsNumberType() {
    }

    public void IsInheritedOrEqualTo(Type anExpectedType) {
    }

    public void IsNotInheritedOrEqualTo(Type aProhibitedType) {
    }

    public void IsEnumType() {
    }

    public void IsNotEnumType() {
    }

    public void IsValueType() {
    }

    public void IsReferenceType() {
    }

    public void IsGenericType() {
    }

    /// <summary>
    /// Both arguments are ignored, so retargeting leaves this object the same no-op.
    /// </summary>
    public void ChangeTarget(Type aTargetType, string aTargetName) {
    }
    #endregion

    #region IObjectConstraint members

    public ITypeConstraint Type {
      get { return Instance; }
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
}
