/*
 * Asserts facts about a Size or SizeF by asking a SizeJudge and calling OnFailed from the
 * ObjectConstraint base whenever the judge answers false. Every assertion method follows the same
 * pattern: it returns silently on a true judgement and reports failure otherwise. Properties such
 * as Width, Height, Area and Bounds open a narrower constraint, built from a judgement the
 * SizeJudge exposes, and link it to this one through BindFailedEvent. The judge is handed to the
 * base constructor and also kept as a typed field, so both levels work on the same judge object.
 */
namespace Velvotec.Assertions.Constraints
{
    using System.Drawing;

    using Velvotec.Assertions.Judgements;


    public class SizeConstraint : ObjectConstraint, ISizeConstraint
    {
        /// <summary>
        /// This is the same object passed to base(aJudge). It is kept here with its concrete type
        /// so the size-specific judgements can be reached.
        /// </summary>
        readonly SizeJudge _sizeJudge;

        /// <summary>
        /// Both public constructors wrap the target in a new SizeJudge and go through the internal
        /// constructor, so integer and float sizes share one code path.
        /// </summary>
        public SizeConstraint(Size aTargetSize, string aTargetName) : this(new SizeJudge(aTargetSize, aTargetName)) {}

        public SizeConstraint(SizeF aTargetSizeF, string aTargetName) : this(new SizeJudge(aTargetSizeF, aTargetName)) {}

        internal SizeConstraint(SizeJudge aJudge) : base(aJudge)
        {
            _sizeJudge = aJudge;
        }


        #region ISizeConstraint Members

        public INumberConstraint Width
        {
            get
            {
                // A new NumberConstraint is built on every access, and BindFailedEvent is called
                // on it before it is returned. WidthAndHeight, Bounds, Area and Height use the
                // same pattern.
                var l_constraint = new NumberConstraint(SizeJudge.Width);
                BindFailedEvent(l_constraint);
                return l_constraint;
            }
        }

        public INumberCollectionConstraint WidthAndHeight
        {
            get
            {
                var l_constraint = new NumberCollectionConstraint(SizeJudge.WidthAndHeight);
                BindFailedEvent(l_constraint);
                return l_constraint;
            }
        }

        public IRectangleConstraint Bounds
        {
            get
            {
                var l_constraint = new RectangleConstraint(SizeJudge.Bounds);
                BindFailedEvent(l_constraint);
                return l_constraint;
            }
        }

        public INumberConstraint Area
        {
            get
            {
                var l_constraint = new NumberConstraint(SizeJudge.Area);
                BindFailedEvent(l_constraint);
                return l_constraint;
            }
        }

        public INumberConstraint Height
        {
            get
            {
                var l_constraint = new NumberConstraint(SizeJudge.Height);
                BindFailedEvent(l_constraint);
                return l_constraint;
            }
        }

        protected SizeJudge SizeJudge { get { return _sizeJudge; } }

        /// <summary>
        /// Every Is overload ends in Is(SizeF). Converting int to float is exact only up to
        /// 16777216, so Is(16777217, 1) compares against a width of 16777216.
        /// </summary>
        public virtual void Is(int anExpectedWidth, int anExpectedHeight)
        {
            Is(new SizeF(anExpectedWidth, anExpectedHeight));
        }

        public virtual void Is(float anExpectedWidth, float anExpectedHeight)
        {
            Is(new SizeF(anExpectedWidth, anExpectedHeight));
        }

        public virtual void Is(Size anExpectedSize)
        {
            Is(new SizeF(anExpectedSize.Width, anExpectedSize.Height));
        }

        public virtual void Is(SizeF anExpectedSizeF)
        {
            if (SizeJudge.Is(anExpectedSizeF)) return;
            OnFailed();
        }

        /// <summary>
        /// 指定された値のSizeと等しくないことを表明する。
        /// </summary>
        /// <param name="aWidth">値が存在しない領域の幅</param>
        /// <param name="aHeight">値が存在しない領域の高さ</param>
        public void IsNot(int aWidth, int aHeight)
        {
            // Unlike Is, the IsNot overloads hand their arguments to SizeJudge unchanged, leaving
            // any conversion to the judge.
            if (SizeJudge.IsNot(aWidth, aHeight)) return;
            OnFailed();
        }

        /// <summary>
        /// 指定された値のSizeと等しくないことを表明する。
        /// </summary>
        /// <param name="aWidth">値が存在しない領域の幅</param>
        /// <param name="aHeight">値が存在しない領域の高さ</param>
        public void IsNot(float aWidth, float aHeight)
        {
            if (SizeJudge.IsNot(aWidth, aHeight)) return;
            OnFailed();
        }

        /// <summary>
        /// 指定されたSizeと等しくないことを表明する。
        /// </summary>
        /// <param name="aProhibitedSize">値が存在しないはずのSize</param>
        public void IsNot(Size aProhibitedSize)
        {
            if (SizeJudge.IsNot(aProhibitedSize)) return;
            OnFailed();
        }

        /// <summary>
        /// 指定されたSizeFと等しくないことを表明する。
        /// </summary>
        /// <param name="aProhibitedSize">値が存在しないはずのSize</param>
        public void IsNot(SizeF aProhibitedSize)
        {
            if (SizeJudge.IsNot(aProhibitedSize)) return;
            OnFailed();
        }

        public void WidthAndHeightIsGreaterThanMinus()
        {
            if (SizeJudge.WidthAndHeightIsGreaterThanMinus) return;
            OnFailed();
        }

        public virtual void WidthAndHeightIsGreaterThanZero()
        {
            if (SizeJudge.WidthAndHeightIsGreaterThanZero) return;
            OnFailed();
        }

        #endregion
    }
}
