/*
 * Checks a Color as a whole, by value or by name, or through its alpha, red, green and blue parts
 * and its packed ARGB value. Each check asks the ColorJudge and calls OnFailed when it answers
 * false. The part properties build a fresh number constraint over the judge's matching part and
 * bind its Failed to this one. A failed part check therefore reaches whoever subscribed here.
 */
using System.Drawing;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Color checks by ARGB parts or as a whole, by value or by name.
  /// </summary>
  public class ColorConstraint : ObjectConstraint, IColorConstraint {
    
    #region field, constructor

    private readonly ColorJudge _colorJudge;

    public ColorConstraint(Color aTargetColor, string aTargetName):this(new ColorJudge(aTargetColor, aTargetName)){
    }

    internal ColorConstraint(ColorJudge aJudge)
      : base(aJudge) {
      _colorJudge = aJudge;
    }
    #endregion

    #region property

    /// <summary>
    /// Each read builds and binds a new constraint; nothing is cached. R, G, B and Argb follow the
    /// same steps with their own part of the judge.
    /// </summary>
    public INumberConstraint A {
      get {
        var constraint = new NumberConstraint(ColorJudge.A);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint R {
      get {
        var constraint = new NumberConstraint(ColorJudge.R);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint G {
      get {
        var constraint = new NumberConstraint(ColorJudge.G);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint B {
      get {
        var constraint = new NumberConstraint(ColorJudge.B);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    public INumberConstraint Argb {
      get {
        var constraint = new NumberConstraint(ColorJudge.Argb);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    protected ColorJudge ColorJudge {
      get { return _colorJudge; }
    }
    #endregion

    #region method

    /// <summary>
    /// Empty, transparent and the name forms are all decided by the judge; this class adds only the
    /// path from a false answer to Failed.
    /// </summary>
    public virtual void IsEmpty() {
      if(!ColorJudge.IsEmpty){ OnFailed(); }
    }

    public virtual void IsTransparent() {
      if(!ColorJudge.IsTransparent){ OnFailed(); }
    }

    public virtual void Is(Color anExpectedColor) {
      if(!ColorJudge.Is(anExpectedColor)){ OnFailed(); }
    }

    public virtual void Is(string anExpectedColorName) {
      if(!ColorJudge.Is(anExpectedColorName)){ OnFailed(); }
    }

    public virtual void IsNot(Color aProhibitedColor) {
      if(!ColorJudge.IsNot(aProhibitedColor)){ OnFailed(); }
    }

    public virtual void IsNot(string aProhibitedColorName) {
      if(!ColorJudge.IsNot(aProhibitedColorName)){ OnFailed(); }
    }
    #endregion
  }
}
