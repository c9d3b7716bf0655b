/*
 * Judges a single 2-D point. Every constructor ends in one of two that pass the original value to
 * the object judge and keep a PointF copy, so Point targets are compared as floats. Each check
 * returns false and reports an expected-value message when the target is null or the condition
 * fails. X and Y wrap one coordinate in a new NumberJudge whose failures are forwarded under an
 * "X" or "Y" label, and the combined X-and-Y checks are built from those two properties.
 */
using System.Drawing;

namespace Velvotec.Assertions.Judgements
{
    public class PointJudge : ObjectJudge
    {
        /// <summary>
        /// Stays at (0, 0) for the name-only constructor. The checks test IsNull before reading it.
        /// </summary>
        private readonly PointF _targetPointF = new PointF(0, 0);

        /// <summary>
        /// These constructors without a name pass string.Empty as the target name.
        /// </summary>
        public PointJudge(float aX, float aY)
            : this(aX, aY, string.Empty)
        {
        }

        public PointJudge(int aX, int aY)
            : this(aX, aY, string.Empty)
        {
        }

        public PointJudge(Point aTargetPoint)
            : this(aTargetPoint, string.Empty)
        {
        }

        public PointJudge(PointF aTargetPoint)
            : this(aTargetPoint, string.Empty)
        {
        }

        public PointJudge(float aX, float aY, string aTargetName)
            : this(new PointF(aX, aY), aTargetName)
        {
        }

        public PointJudge(int aX, int aY, string aTargetName)
            : this(new Point(aX, aY), aTargetName)
        {
        }

        public PointJudge(Point aTargetPoint, string aTargetName)
            : base(aTargetPoint, aTargetName)
        {
            // An int above 2^24 can lose precision as a float. For example, 16777217 becomes
            // 16777216f, so Is(16777216, 0) passes for a Point at (16777217, 0).
            _targetPointF = new PointF(aTargetPoint.X, aTargetPoint.Y);
        }

        public PointJudge(PointF aTargetPointF, string aTargetName)
            : base(aTargetPointF, aTargetName)
        {
            _targetPointF = aTargetPointF;
        }

        /// <summary>
        /// Passes null as the target to the object judge, so the point checks fail through their
        /// IsNull test.
        /// </summary>
        internal PointJudge(string aTargetName)
            : base(null, aTargetName)
        {
        }


        public NumberJudge X
        {
            get
            {
                // A new judge is built on every access. With a null target it receives only the
                // name, not a coordinate value.
                NumberJudge constraint = null;
                
                if (IsNull)
                {
                    constraint = new NumberJudge(TargetName);
                }
                else
                {
                    constraint = new NumberJudge(TargetPointF.X, TargetName);
                }

                // Forwards this coordinate judge's failure info to this point judge, labelled "X".
                BindFailedInfoChangedEvent(constraint, "X");
                return constraint;
            }
        }

        public NumberJudge Y
        {
            get
            {
                NumberJudge constraint = null;
                
                if (IsNull)
                {
                    constraint = new NumberJudge(TargetName);
                }
                else
                {
                    constraint = new NumberJudge(TargetPointF.Y, TargetName);
                }

                // Same forwarding as X, labelled "Y".
                BindFailedInfoChangedEvent(constraint, "Y");
                return constraint;
            }
        }

        public bool XAndYIsGreaterThanZero
        {
            get
            {
                // X is judged first, and Y only when X passes, so for (0, 5) only X is judged and
                // the check returns false.
                if(!X.IsGreaterThan(0))
                    return false;

                return Y.IsGreaterThan(0);
            }
        }

        public bool XAndYIsGreaterThanMinus
        {
            get
            {
                // Uses IsGreaterThanOrEqualTo(0) where XAndYIsGreaterThanZero uses
                // IsGreaterThan(0), so the two checks differ only for a coordinate of exactly 0.
                if (!X.IsGreaterThanOrEqualTo(0))
                    return false;

                return Y.IsGreaterThanOrEqualTo(0);
            }
        }

        protected PointF TargetPointF
        {
            get
            {

                return _targetPointF; 
            }
        }
        
        /// <summary>
        /// The int, float and Point overloads all convert their input to PointF and delegate to the
        /// PointF version, so every comparison is done in float.
        /// </summary>
        public bool Is(int anExpectedX, int anExpectedY)
        {
            return Is(new PointF(anExpectedX, anExpectedY));
        }

        public bool Is(float anExpectedX, float anExpectedY)
        {
            return Is(new PointF(anExpectedX, anExpectedY));
        }

        public bool Is(Point anExpectedPoint)
        {
            return Is(new PointF(anExpectedPoint.X, anExpectedPoint.Y));
        }

        public bool Is(PointF anExpectedPoint)
        {
            // PointF inequality compares X and Y exactly. A NaN coordinate is never equal to
            // anything, so Is always fails for it, and float rounding differences also fail.
            if (IsNull || TargetPointF != anExpectedPoint)
            {
                OnFailedInfoChanged(CreateExpectedMessage(anExpectedPoint));
                return false;
            }
            return true;
        }

        public bool IsNot(int aX, int aY)
        {
            return IsNot(new PointF(aX, aY));
        }

        public bool IsNot(float aX, float aY)
        {
            return IsNot(new PointF(aX, aY));
        }

        public bool IsNot(Point aProhibitedPoint)
        {
            return IsNot(new PointF(aProhibitedPoint.X, aProhibitedPoint.Y));
        }

        public bool IsNot(PointF aProhibitedPoint)
        {
            // A null target fails here as well as in Is, so for a null target both checks return
            // false.
            if (IsNull || TargetPointF == aProhibitedPoint)
            {
                OnFailedInfoChanged(CreateExpectedMessage("not", aProhibitedPoint));
                return false;
            }
            return true;
        }

        public bool IsContainedInThe(Rectangle aRectangle)
        {
            // Converted to RectangleF, so integer rectangles follow the same edge rule as the
            // float version.
            return IsContainedInThe(new RectangleF(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height));
        }

        public bool IsContainedInThe(RectangleF aRectangleF)
        {
            // RectangleF.Contains includes the left and top edges but not the right and bottom
            // ones. For (0, 0, 10, 10), the point (0, 0) passes and (10, 5) fails, and a rectangle
            // with zero width or height contains no point.
            if (IsNull || !aRectangleF.Contains(TargetPointF))
            {
                OnFailedInfoChanged(CreateExpectedMessage("contained in the", aRectangleF));
                return false;
            }
            return true;
        }

        public bool IsNotContainedInThe(Rectangle aRectangle)
        {
            // Converts the Rectangle to RectangleF and delegates, so integer and float rectangles
            // share the edge rule.
            return
                IsNotContainedInThe(new RectangleF(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height));
        }

        public bool IsNotContainedInThe(RectangleF aRectangle)
        {
            // Checks the rectangle directly, so only the "not contained in the" failure info is
            // raised; a null target fails as in the other checks.
            if (IsNull || aRectangle.Contains(TargetPointF))
            {
                OnFailedInfoChanged(CreateExpectedMessage("not contained in the", aRectangle));
                return false;
            }
            return true;
        }
    }
}
