/*
 * A point constraint that does nothing. Each point, containment and object check ignores its
 * arguments and returns, so nothing is compared and nothing fails. X, Y and HashCodes all return
 * the shared do-nothing number constraint, and Type and Strings return their own do-nothing
 * counterparts. One instance is shared through the internal Instance field, and Failed keeps no
 * handlers.
 */
using System.Drawing;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints.Nullifiers
{
    public class NullPointConstraint : IPointConstraint, IObjectConstraint
    {
        /// <summary>
        /// Private, so the only object of this type is the one held by Instance.
        /// </summary>
        private NullPointConstraint()
        {
        }

        /// <summary>
        /// Typed as IPointConstraint so it can stand wherever a point constraint is returned.
        /// </summary>
        internal static readonly IPointConstraint Instance = new NullPointConstraint();

        /// <summary>
        /// The equality checks accept ints, floats, Point and PointF and ignore all of them.
        /// </summary>
        public void Is(int anExpectedX, int anExpectedY)
        {
        }

        public void Is(float anExpectedX, float anExpectedY)
        {
        }

        public void Is(Point anExpectedPoint)
        {
        }

        public void Is(PointF anExpectedPointF)
        {
        }

        public void IsNot(int aX, int aY)
        {
        }

        public void IsNot(float aX, float aY)
        {
        }

        public void IsNot(Point aProhibitedPoint)
        {
        }

        public void IsNot(PointF aProhibitedPoint)
        {
        }

        /// <summary>
        /// The containment checks ignore the rectangle, so even an empty rectangle causes no
        /// failure.
        /// </summary>
        public void IsContainedInThe(Rectangle aRectangle)
        {
        }

        public void IsContainedInThe(RectangleF aRectangle)
        {
        }

        public void IsNotContainedInThe(Rectangle aRectangle)
        {
        }

        public void IsNotContainedInThe(RectangleF aRectangle)
        {
        }

        /// <summary>
        /// X and Y return the same do-nothing number object, so a chained call such as
        /// X.IsGreaterThan(0) also does nothing.
        /// </summary>
        public INumberConstraint X
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Y
        {
            get { return NullNumberConstraint.Instance; }
        }

        /// <summary>
        /// The combined X-and-Y checks test nothing and do not touch X or Y.
        /// </summary>
        public void XAndYIsGreaterThanZero()
        {
        }

        public void XAndYIsGreaterThanMinus()
        {
        }

        /// <summary>
        /// The new point and name are discarded; there is no target to replace.
        /// </summary>
        public void ChangeTarget(Point aTargetPoint, string aTargetName)
        {
        }

        public void ChangeTarget(PointF aTargetPointF, string aTargetName)
        {
        }

        public ITypeConstraint Type
        {
            get { return NullTypeConstraint.Instance; }
        }

        public INumberConstraint HashCodes
        {
            get { return NullNumberConstraint.Instance; }
        }

        public void Is(object anExpectedObject)
        {
        }

        public void IsNot(object aProhibitedObject)
        {
        }

        public void IsNull()
        {
        }

        public void IsNotNull()
        {
        }

        public void IsCreated()
        {
        }

        public void InstanceIsCreated()
        {
        }

        public void ReferenceIs(object anExpectedObject)
        {
        }

        public void ReferenceIsNot(object aProhibitedObject)
        {
        }

        /// <summary>
        /// Adding or removing a handler is ignored, so subscribers are never called.
        /// </summary>
        public event System.EventHandler<JudgementFailedEventArgs> Failed
        {
            add { }
            remove { }
        }

        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
        }
    }
}
