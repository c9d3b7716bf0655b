/*
 * Checks a point by exact value, against a rectangle, or by the sign of its coordinates, and
 * exposes X and Y as number constraints. Integer and floating forms of the target and of each
 * argument are accepted. Both constructors build a PointJudge, and each overload calls the judge
 * overload of the same shape. A false answer calls OnFailed, and the X and Y children forward
 * their failures to this constraint's Failed.
 */
using System.Drawing;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Point checks; each check fails through the inherited failure path when the judge returns false.
  /// </summary>
  public class PointConstraint : ObjectConstraint, IPointConstraint {
    
    #region field, constructor

    /// <summary>
    /// The same judge the base holds, typed so the point checks reach it without a cast.
    /// </summary>
    private readonly PointJudge _pointJudge;

    public PointConstraint(Point aTargetPoint, string aTargetName):this(new PointJudge(aTargetPoint, aTargetName)){
    }

    public PointConstraint(PointF aTargetPointF, string aTargetName):this(new PointJudge(aTargetPointF, aTargetName)){
    }

    internal PointConstraint(PointJudge aJudge)
      : base(aJudge) {
      _pointJudge = aJudge;
    }
    #endregion

    #region property

    public INumberConstraint X {
      get {
        // A fresh constraint on every read; Y works the same way with the judge's Y.
        var constraint = new NumberConstraint(PointJudge.X);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Y {
      get {
        var constraint = new NumberConstraint(PointJudge.Y);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    protected PointJudge PointJudge {
      get { return _pointJudge; }
    }
    #endregion

    #region method

    /// <summary>
    /// The compiler chooses between the int and float overloads from the argument types: passing 1
    /// and 2.5f selects the float form.
    /// </summary>
    public virtual void Is(int anExpectedX, int anExpectedY) {
      if(!PointJudge.Is(anExpectedX, anExpectedY)){ OnFailed(); }
    }

    public virtual void Is(float anExpectedX, float anExpectedY) {
      if(!PointJudge.Is(anExpectedX, anExpectedY)){ OnFailed(); }
    }

    public virtual void Is(Point anExpectedPoint) {
      if(!PointJudge.Is(anExpectedPoint)){ OnFailed(); }
    }

    public virtual void Is(PointF anExpectedPointF) {
      if(!PointJudge.Is(anExpectedPointF)){ OnFailed(); }
    }

    public virtual void IsNot(int aX, int aY) {
      if(!PointJudge.IsNot(aX, aY)){ OnFailed(); }
    }

    public virtual void IsNot(float aX, float aY) {
      if(!PointJudge.IsNot(aX, aY)){ OnFailed(); }
    }

    public virtual void IsNot(Point aProhibitedPoint) {
      if(!PointJudge.IsNot(aProhibitedPoint)){ OnFailed(); }
    }

    public virtual void IsNot(PointF aProhibitedPoint) {
      if(!PointJudge.IsNot(aProhibitedPoint)){ OnFailed(); }
    }

    public virtual void IsContainedInThe(Rectangle aRectangle) {
      if(!PointJudge.IsContainedInThe(aRectangle)){ OnFailed(); }
    }

    public virtual void IsContainedInThe(RectangleF aRectangle) {
      if(!PointJudge.IsContainedInThe(aRectangle)){ OnFailed(); }
    }

    public virtual void IsNotContainedInThe(Rectangle aRectangle) {
      if(!PointJudge.IsNotContainedInThe(aRectangle)){ OnFailed(); }
    }

    public virtual void IsNotContainedInThe(RectangleF aRectangle) {
      if(!PointJudge.IsNotContainedInThe(aRectangle)){ OnFailed(); }
    }

    /// <summary>
    /// What counts as greater than zero or greater than minus is left to the judge; this method
    /// only turns its answer into a failure.
    /// </summary>
    public virtual void XAndYIsGreaterThanZero() {
      if(!PointJudge.XAndYIsGreaterThanZero){ OnFailed(); }
    }

    public virtual void XAndYIsGreaterThanMinus() {
      if(!PointJudge.XAndYIsGreaterThanMinus){ OnFailed(); }
    }
    #endregion
  }
}
