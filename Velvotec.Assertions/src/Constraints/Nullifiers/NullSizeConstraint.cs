/*
 * Stands in for a size constraint where no check should run. Every check method has an empty body,
 * the sub-constraint properties return the shared no-op instances of the matching kinds, and
 * Failed ignores subscribers. Code that chains through Width, Area or Bounds therefore stays on
 * no-op objects and can never raise a failure.
 */
using System.Drawing;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints.Nullifiers
{
    /// <summary>
    /// No-op size constraint: every check returns without judging and raises no failure; the
    /// chained constraints are the no-op ones too.
    /// </summary>
    public class NullSizeConstraint : ISizeConstraint, IObjectConstraint
    {
        /// <summary>
        /// Private, so Instance is the only object; the class keeps no state, so one shared object
        /// serves every caller.
        /// </summary>
        private NullSizeConstraint()
        {
        }

        /// <summary>
        /// Handed out where a size check must be skipped; internal, so only this assembly returns
        /// it.
        /// </summary>
        internal static readonly ISizeConstraint Instance = new NullSizeConstraint();

        public INumberCollectionConstraint WidthAndHeight { get { return NullNumberCollectionConstraint.Instance; } }
        public IRectangleConstraint Bounds { get { return NullRectangleConstraint.Instance; } }
        public INumberConstraint Area { get { return NullNumberConstraint.Instance; } }
        public INumberConstraint Height { get { return NullNumberConstraint.Instance; } }
        public INumberConstraint Width { get { return NullNumberConstraint.Instance; } }

        public void Is(int anExpectedWidth, int anExpectedHeight) { }
        public void Is(float anExpectedWidth, float anExpectedHeight) { }
        public void Is(Size anExpectedSize) { }
        public void Is(SizeF anExpectedSizeF) { }
        public void IsNot(int aWidth, int aHeight) { }
        public void IsNot(float aWidth, float aHeight) { }
        public void IsNot(Size aProhibitedSize) { }
        public void IsNot(SizeF aProhibitedSize) { }
        public void WidthAndHeightIsGreaterThanZero() { }
        public void WidthAndHeightIsGreaterThanMinus() { }

        /// <summary>
        /// The object-level members return no-op constraints or do nothing too, so no path out of
        /// this class judges the target.
        /// </summary>
        public ITypeConstraint Type { get { return NullTypeConstraint.Instance; } }
        public INumberConstraint HashCodes { get { return NullNumberConstraint.Instance; } }
        public IStringConstraint Strings { get { return NullStringConstraint.Instance; } }

        public void Is(object anExpectedObject) { }
        public void IsNot(object aProhibitedObject) { }
        public void IsNull() { }
        public void IsNotNull() { }
        public void IsCreated() { }
        public void InstanceIsCreated() { }
        public void ReferenceIs(object anExpectedObject) { }
        public void ReferenceIsNot(object aProhibitedObject) { }

        /// <summary>
        /// Handlers are dropped on add, so subscribers are never called.
        /// </summary>
        public event System.EventHandler<JudgementFailedEventArgs> Failed
        {
            add { }
            remove { }
        }
    }
}
