/*
 * Checks a rectangle: containment of points and rectangles, exact value, intersection and
 * emptiness, each in Rectangle and RectangleF forms. Every check calls the RectangleJudge and
 * calls OnFailed when it answers false. The edge, coordinate and size properties wrap the judge's
 * matching part in a new number, point or size constraint bound to this one. Chains such as
 * Location.X therefore report failures through this constraint's Failed.
 */
using System.Drawing;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Rectangle checks; IntersectsWithNot asks the judge's NotIntersectsWith.
  /// </summary>
  public class RectangleConstraint : ObjectConstraint, IRectangleConstraint {
    
    #region field, constructor

    /// <summary>
    /// Shared with the base as its ObjectJudge, so inherited checks and rectangle checks judge one
    /// target.
    /// </summary>
    private readonly RectangleJudge _rectangleJudge;

    public RectangleConstraint(Rectangle aTargetRectangle, string aTargetName):this(new RectangleJudge(aTargetRectangle, aTargetName)){
    }

    /// <summary>
    /// Both public constructors end in the internal one, so the RectangleF form is judged by the
    /// same judge type as the integer one.
    /// </summary>
    public RectangleConstraint(RectangleF aTargetRectangleF, string aTargetName):this(new RectangleJudge(aTargetRectangleF, aTargetName)){
    }

    internal RectangleConstraint(RectangleJudge aJudge)
      : base(aJudge) {
      _rectangleJudge = aJudge;
    }
    #endregion

    #region property

    /// <summary>
    /// Every property read builds a new child and binds it; nothing is cached. The same pattern
    /// repeats for each edge and coordinate below.
    /// </summary>
    public INumberConstraint Bottom {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Bottom);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Height {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Height);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Left {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Left);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    /// <summary>
    /// A point constraint rather than a number one, so Location offers the point checks and its own
    /// X and Y. Those children bind to the point constraint, which in turn forwards to this one.
    /// </summary>
    public IPointConstraint Location {
      get {
        var constraint = new PointConstraint(RectangleJudge.Location);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Right {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Right);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Top {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Top);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Width {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Width);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint X {
      get {
        var constraint = new NumberConstraint(RectangleJudge.X);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Y {
      get {
        var constraint = new NumberConstraint(RectangleJudge.Y);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    /// <summary>
    /// A size constraint bound like the others, so its failures reach this rectangle's Failed.
    /// </summary>
    public ISizeConstraint Size {
      get {
        var constraint = new SizeConstraint(RectangleJudge.Size);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    protected RectangleJudge RectangleJudge {
      get { return _rectangleJudge; }
    }
    #endregion

    #region method

    /// <summary>
    /// NotContains below is a separate judge call, not the negation of this method, so its failure
    /// info comes from the judge's own NotContains check.
    /// </summary>
    public virtual void Contains(Point aPoint) {
      if(!RectangleJudge.Contains(aPoint)){ OnFailed(); }
    }

    public virtual void Contains(PointF aPointF) {
      if(!RectangleJudge.Contains(aPointF)){ OnFailed(); }
    }

    public virtual void Contains(Rectangle aRectangle) {
      if(!RectangleJudge.Contains(aRectangle)){ OnFailed(); }
    }

    public virtual void Contains(RectangleF aRectangleF) {
      if(!RectangleJudge.Contains(aRectangleF)){ OnFailed(); }
    }

    public virtual void NotContains(Point aPoint) {
      if(!RectangleJudge.NotContains(aPoint)){ OnFailed(); }
    }

    public virtual void NotContains(PointF aPointF) {
      if(!RectangleJudge.NotContains(aPointF)){ OnFailed(); }
    }

    public virtual void NotContains(Rectangle aRectangle) {
      if(!RectangleJudge.NotContains(aRectangle)){ OnFailed(); }
    }

    public virtual void NotContains(RectangleF aRectangleF) {
      if(!RectangleJudge.NotContains(aRectangleF)){ OnFailed(); }
    }

    /// <summary>
    /// Parameters come in the order x, y, width, height. With four ints the integer judge overload
    /// is used, and a single float argument, as in Is(0, 0, 10, 5.5f), switches to the float one.
    /// </summary>
    public virtual void Is(int aX, int aY, int aWidth, int aHeight) {
      if(!RectangleJudge.Is(aX, aY, aWidth, aHeight)){ OnFailed(); }
    }

    public virtual void Is(float aX, float aY, float aWidth, float aHeight) {
      if(!RectangleJudge.Is(aX, aY, aWidth, aHeight)){ OnFailed(); }
    }

    public virtual void Is(Rectangle aRectangle) {
      if(!RectangleJudge.Is(aRectangle)){ OnFailed(); }
    }

    public virtual void Is(RectangleF aRectangleF) {
      if(!RectangleJudge.Is(aRectangleF)){ OnFailed(); }
    }

    public virtual void IsNot(int aX, int aY, int aWidth, int aHeight) {
      if(!RectangleJudge.IsNot(aX, aY, aWidth, aHeight)){ OnFailed(); }
    }

    public virtual void IsNot(float aX, float aY, float aWidth, float aHeight) {
      if(!RectangleJudge.IsNot(aX, aY, aWidth, aHeight)){ OnFailed(); }
    }

    public virtual void IsNot(Rectangle aRectangle) {
      if(!RectangleJudge.IsNot(aRectangle)){ OnFailed(); }
    }

    public virtual void IsNot(RectangleF aRectangleF) {
      if(!RectangleJudge.IsNot(aRectangleF)){ OnFailed(); }
    }

    public virtual void IntersectsWith(Rectangle aRectangle) {
      if(!RectangleJudge.IntersectsWith(aRectangle)){ OnFailed(); }
    }

    public virtual void IntersectsWith(RectangleF aRectangleF) {
      if(!RectangleJudge.IntersectsWith(aRectangleF)){ OnFailed(); }
    }

    public virtual void IntersectsWithNot(Rectangle aRectangle) {
      if(!RectangleJudge.NotIntersectsWith(aRectangle)){ OnFailed(); }
    }

    public virtual void IntersectsWithNot(RectangleF aRectangleF) {
      if(!RectangleJudge.NotIntersectsWith(aRectangleF)){ OnFailed(); }
    }

    /// <summary>
    /// Emptiness is whatever the judge decides; IsNotEmpty is its own judge query rather than a
    /// negation computed here.
    /// </summary>
    public virtual void IsEmpty() {
      if(!RectangleJudge.IsEmpty){ OnFailed(); }
    }

    public virtual void IsNotEmpty() {
      if(!RectangleJudge.IsNotEmpty){ OnFailed(); }
    }
    #endregion
  }
}
