/*
 * Stands in for a bitmap constraint when no real check should run. Every property hands back the
 * shared no-op constraint for its kind, and every void check returns at once without judging
 * anything. The class keeps no state and its constructor is private, so Instance is the only
 * object of it and can be passed out wherever an IBitmapConstraint is expected. Chained calls such
 * as Size or TopLeft therefore keep working but never report a failure.
 */
using System;
using System.Drawing;

namespace Velvotec.Assertions.Constraints.Nullifiers {
  public class NullBitmapConstraint : IBitmapConstraint {
    
    #region field, constructor

    /// <summary>
    /// Shared singleton; handing it out repeatedly is harmless because nothing in the class changes
    /// after construction.
    /// </summary>
    internal static readonly IBitmapConstraint Instance =
      new NullBitmapConstraint();

    private NullBitmapConstraint(){
    }
    #endregion

    #region member
    #region IPictureConstraint members

    public ISizeConstraint Size {
      get { return NullSizeConstraint.Instance; }
    }

    public IColorConstraint TopLeft {
      get { return NullColorConstraint.Instance; }
    }

    public IColorConstraint TopRight {
      get { return NullColorConstraint.Instance; }
    }

    public IColorConstraint BottomLeft {
      get { return NullColorConstraint.Instance; }
    }

    public IColorConstraint BottomRight {
      get { return NullColorConstraint.Instance; }
    }

    /// <summary>
    /// Both Coordinates overloads ignore the position, so even a point outside any image yields the
    /// no-op color constraint rather than an error.
    /// </summary>
    public IColorConstraint Coordinates(int aX, int aY) {
      return NullColorConstraint.Instance;
    }

    public IColorConstraint Coordinates(Point aTargetLocation) {
      return NullColorConstraint.Instance;
    }

    public void CornerIs(Color anExpectedColor) {
    }

    public void IsEquivalentTo(string aColorMapText) {
    }

    public void IsEquivalentTo(string[,] aColorNameMap) {
    }

    public void IsEquivalentTo(Color[,] aColorMap) {
    }

    public void IsEquivalentTo(Bitmap anExpectedBitmap) {
    }

    public void IsEquivalentToRelativeLineMap(Color[] aColorLineMap) {
    }

    public void IsEquivalentToRelativeMap(string aColorMapText) {
    }

    public void IsEquivalentToRelativeMap(string[,] aColorNameMap) {
    }

    public void IsEquivalentToRelativeMap(Color[,] aColorMap) {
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

    /// <summary>
    /// Handlers passed to add are dropped, so subscribers to Failed are never called by this
    /// object, and remove has nothing to undo.
    /// </summary>
    public event EventHandler<Judgements.JudgementFailedEventArgs> Failed {
      add { }
      remove { }
    }
    #endregion
  }
    #endregion
}
