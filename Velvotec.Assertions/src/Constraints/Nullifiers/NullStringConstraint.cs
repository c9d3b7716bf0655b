/*
 * Provides a string constraint that accepts everything. The void checks have empty bodies. The
 * transforming properties EmptyLineRemoved, LowerCase, UpperCase and Trimmed, and also Strings,
 * return this same Instance. Characters, Length, ByteLength, Type and HashCodes return the
 * matching shared no-op constraint. A chain such as Trimmed.LowerCase.Length therefore stays
 * inside no-op objects from start to end and never raises Failed.
 */
using System;

namespace Velvotec.Assertions.Constraints.Nullifiers {
  public class NullStringConstraint : IStringConstraint {
    
    #region field, constructor

    /// <summary>
    /// The private constructor below makes this the single instance; the self-returning properties
    /// rely on it, so transformed views cost no new objects.
    /// </summary>
    internal static readonly IStringConstraint Instance =
      new NullStringConstraint();

    private NullStringConstraint(){
    }
    #endregion

    #region member
    #region IStringConstraint members

    /// <summary>
    /// Returns itself rather than a new wrapper, since there is no target string to transform.
    /// </summary>
    public IStringConstraint EmptyLineRemoved {
      get { return Instance; }
    }

    public ICharCollectionConstraint Characters {
      get { return NullCharCollectionConstraint.Instance; }
    }

    public INumberConstraint Length {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint ByteLength {
      get { return NullNumberConstraint.Instance; }
    }

    public IStringConstraint LowerCase {
      get { return Instance; }
    }

    public IStringConstraint UpperCase {
      get { return Instance; }
    }

    public IStringConstraint Trimmed {
      get { return Instance; }
    }

    public void EndsWith(string anExpectedString) {
    }

    public void NotEndsWith(string aProhibitedString) {
    }

    public void Contains(string anExpectedString) {
    }

    public void IsEmpty() {
    }

    public void IsEmptyByTrimmed() {
    }

    public void NotContains(string aProhibitedString) {
    }

    public void IsNotEmpty() {
    }

    public void IsNotEmptyByTrimmed() {
    }

    public void StartsWith(string anExpectedString) {
    }

    public void NotStartsWith(string aProhibitedString) {
    }

    /// <summary>
    /// The pattern is never parsed, so even a malformed wildcard or regular expression passes
    /// without an exception.
    /// </summary>
    public void Matches(string aWildCardPattern) {
    }

    public void MatchesRegularExpression(string aPattern) {
    }

    public void HasCharacter() {
    }

    public void HasCharacterByTrimmed() {
    }

    public void ContainsAsciiCharacterOnly() {
    }

    public void IsMultiLine() {
    }

    public void IsSingleLine() {
    }

    #endregion

    #region IObjectConstraint members

    public ITypeConstraint Type {
      get { return NullTypeConstraint.Instance; }
    }

    public INumberConstraint HashCodes {
      get { return NullNumberConstraint.Instance; }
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

    public IStringConstraint Strings {
      get { return Instance; }
    }
    #endregion
  }
    #endregion
}
