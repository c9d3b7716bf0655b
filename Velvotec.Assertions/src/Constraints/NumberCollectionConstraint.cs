/*
 * Checks a collection of numbers against sign and bound conditions and reports a miss through the
 * base class's OnFailed. The float, double and decimal constructors each wrap their sequence and
 * name in a NumberCollectionJudge and pass it to the shared constructor. That constructor gives
 * the judge to ListConstraint for the list checks and keeps it for the numeric ones. Each check
 * reads one property or method of that judge and calls OnFailed only when the answer is false.
 */
using System.Collections.Generic;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  public class NumberCollectionConstraint : ListConstraint, INumberCollectionConstraint {
    
    #region field, constructor

    private readonly NumberCollectionJudge _numbersJudge;

    public NumberCollectionConstraint(IEnumerable<float> someNumbers, string aName):this(new NumberCollectionJudge(someNumbers, aName)){
    }

    public NumberCollectionConstraint(IEnumerable<double> someNumbers, string aName):this(new NumberCollectionJudge(someNumbers, aName)){
    }

    public NumberCollectionConstraint(IEnumerable<decimal> someNumbers, string aName):this(new NumberCollectionJudge(someNumbers, aName)){
    }

    /// <summary>
    /// Public, so a caller can supply a judge it has already built; the base constructor receives
    /// it first, so the list checks and the numeric checks share one judge.
    /// </summary>
    public NumberCollectionConstraint(NumberCollectionJudge aJudge)
      : base(aJudge) {
      _numbersJudge = aJudge;
    }
    #endregion

    #region property

    protected NumberCollectionJudge NumbersJudge {
      get { return _numbersJudge; }
    }
    #endregion

    #region method

    public void IsNegative() {
      if(!NumbersJudge.IsNegative){ OnFailed(); }
    }

    public void IsNotNegative() {
      if(!NumbersJudge.IsNotNegative){ OnFailed(); }
    }

    public void IsPositive() {
      if(!NumbersJudge.IsPositive){ OnFailed(); }
    }

    public void IsNotPositive() {
      if(!NumbersJudge.IsNotPositive){ OnFailed(); }
    }

    public void IsNotGreaterThanMinus() {
      if(!NumbersJudge.IsNotGreaterThanMinus){ OnFailed(); }
    }

    /// <summary>
    /// The bound is passed through unchanged; the judge decides how the elements compare with it.
    /// </summary>
    public void IsGreaterThan(decimal aNumber) {
      if(!NumbersJudge.IsGreaterThan(aNumber)){ OnFailed(); }
    }

    public void IsNotGreaterThan(decimal aNumber) {
      if(!NumbersJudge.IsNotGreaterThan(aNumber)){ OnFailed(); }
    }

    public void IsGreaterThanMinus() {
      if(!NumbersJudge.IsGreaterThanMinus){ OnFailed(); }
    }

    public void IsLessThan(decimal aNumber) {
      if(!NumbersJudge.IsLessThan(aNumber)){ OnFailed(); }
    }

    public void IsNotLessThan(decimal aNumber) {
      if(!NumbersJudge.IsNotLessThan(aNumber)){ OnFailed(); }
    }

    public void IsLessThanZero() {
      if(!NumbersJudge.IsLessThanZero){ OnFailed(); }
    }

    public void IsGreaterThanOrEqualToZero() {
      if(!NumbersJudge.IsGreaterThanOrEqualToZero){ OnFailed(); }
    }
    #endregion
  }
}
