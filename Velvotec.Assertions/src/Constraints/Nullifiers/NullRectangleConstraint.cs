/*
 * Implements IRectangleConstraint so that no rectangle check ever fails: every method body is
 * empty and ignores its arguments, and each property returns the shared no-op constraint for its
 * kind, numbers for edges and dimensions, NullPointConstraint for Location and NullSizeConstraint
 * for Size, so chained checks stay silent. The single instance comes from Instance, the
 * constructor is private, and the Failed event keeps no subscribers.
 */
using System;
using System.Drawing;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Constraints.Nullifiers
{
    public class NullRectangleConstraint : IRectangleConstraint
    {
        /// <summary>
        /// Shared object with no state, so one value can be returned to every caller.
        /// </summary>
        internal static readonly IRectangleConstraint Instance = new NullRectangleConstraint();

        private NullRectangleConstraint()
        {
        }

        /// <summary>
        /// Bottom, Height, Left, Right, Top, Width, X and Y all return the same number constraint,
        /// so a check on one is indistinguishable from a check on another.
        /// </summary>
        public INumberConstraint Bottom
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Height
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Left
        {
            get { return NullNumberConstraint.Instance; }
        }

        /// <summary>
        /// Location chains into the shared point constraint rather than a number one, keeping the
        /// result type the interface asks for.
        /// </summary>
        public IPointConstraint Location
        {
            get { return NullPointConstraint.Instance; }
        }

        public INumberConstraint Right
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Top
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Width
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint X
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Y
        {
            get { return NullNumberConstraint.Instance; }
        }

        public ISizeConstraint Size
        {
            get { return NullSizeConstraint.Instance; }
        }

        #region -=-=-=-=-=- Contains -=-=-=-=-=-

        /// <summary>
        /// All eight Contains and NotContains overloads pass for any point or rectangle, integer or
        /// float, including Rectangle.Empty.
        /// </summary>
        public void Contains(Point anExpectedPoint)
        {
        }

        public void Contains(PointF anExpectedPointF)
        {
        }

        public void Contains(Rectangle aRectangle)
        {
        }

        public void Contains(RectangleF aRectangleF)
        {
        }

        public void NotContains(Point aPoint)
        {
        }

        public void NotContains(PointF aPoint)
        {
        }

        public void NotContains(Rectangle aRectangle)
        {
        }

        public void NotContains(RectangleF aRectangleF)
        {
        }

        #endregion

        #region -=-=-=-=-=- Location，Size妥当性确認 -=-=-=-=-=-

        /// <summary>
        /// Is and IsNot, in their int, float and struct forms, all accept any values; contradictory
        /// calls on the same target both pass.
        /// </summary>
        public void Is(int aX, int aY, int aWidth, int aHeight)
        {
        }

        public void Is(float aX, float aY, float aWidth, float aHeight)
        {
        }

        public void Is(Rectangle anExpectedRectangle)
        {
        }

        public void Is(RectangleF anExpectedRectangleF)
        {
        }

        public void IsNot(int aX, int aY, int aWidth, int aHeight)
        {
        }

        public void IsNot(float aX, float aY, float aWidth, float aHeight)
        {
        }

        public void IsNot(Rectangle anExpectedRectangle)
        {
        }

        public void IsNot(RectangleF anExpectedRectangleF)
        {
        }

        #endregion

        #region -=-=-=-=-=- 共通部分 -=-=-=-=-=-

        /// <summary>
        /// IntersectsWith and IntersectsWithNot likewise both pass for the same argument.
        /// </summary>
        public void IntersectsWith(Rectangle aRectangle)
        {
        }

        public void IntersectsWith(RectangleF aRectangleF)
        {
        }

        public void IntersectsWithNot(Rectangle aRectangle)
        {
        }

        public void IntersectsWithNot(RectangleF aRectangleF)
        {
        }

        /// <summary>
        /// IsEmpty and IsNotEmpty both return without effect.
        /// </summary>
        public void IsEmpty()
        {
        }

        public void IsNotEmpty()
        {
        }

        /// <summary>
        /// Both ChangeTarget overloads drop the new rectangle and name, so the object never starts
        /// checking.
        /// </summary>
        public void ChangeTarget(Rectangle aTargetRectangle, string aTargetName)
        {
        }

        public void ChangeTarget(RectangleF aTargetRectangleF, string aTargetName)
        {
        }

        #endregion

        #region -=-=-=-=-=- ObjectConstraint �豸 -=-=-=-=-=-

        public ITypeConstraint Type
        {
            get { return NullTypeConstraint.Instance; }
        }

        public INumberConstraint HashCodes
        {
            get { return NullNumberConstraint.Instance; }
        }

        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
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
        /// Handlers attached to Failed are discarded and never raised.
        /// </summary>
        public event EventHandler<Judgements.JudgementFailedEventArgs> Failed
        {
            add { }
            remove { }
        }

        #endregion
    }
}
