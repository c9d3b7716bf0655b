using System;
using System.Drawing;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// Judgment to share test to Rectangle.
    /// </summary>
    public class RectangleJudge: ObjectJudge
    {
        /// <summary>
        /// Initialization of RectangleJudge class
        /// </summary>
        /// <param name="aTargetRectangle">target Rectangle</param>
        public RectangleJudge(System.Drawing.Rectangle aTargetRectangle)
            : this(aTargetRectangle, string.Empty)
        {
        }
    
        /// <summary>
        /// Initialization of RectangleJudge class
        /// </summary>
        /// <param name="aTargetRectangle">target Rectangle</param>
        public RectangleJudge(System.Drawing.RectangleF aTargetRectangle)
            : this(aTargetRectangle, string.Empty)
        {
        }
    
        /// <summary>
        /// Initialization of RectangleJudge class
        /// </summary>
        /// <param name="aTargetRectangle">target Rectangle</param>
        /// <param name="aTargetName">target object name</param>
        public RectangleJudge(System.Drawing.Rectangle aTargetRectangle,string aTargetName)
            : base(aTargetRectangle, aTargetName)
        {
            // Integer rectangles are widened to RectangleF, so every comparison below runs in
            // float. Int values up to 2^24 in magnitude convert exactly.
            _targetRectangleF = new RectangleF(aTargetRectangle.X,aTargetRectangle.Y, aTargetRectangle.Width, aTargetRectangle.Height);
        }

        /// <summary>
        /// The field initialiser runs before either base constructor. The name-only constructor
        /// leaves this all-zero rectangle, which is never compared because every check tests IsNull
        /// first.
        /// </summary>
        private readonly RectangleF _targetRectangleF = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);

        /// <summary>
        /// Initialization of RectangleJudge class
        /// </summary>
        /// <param name="aTargetRectangleF">target RectangleF</param>
        /// <param name="aTargetName">target object name</param>
        public RectangleJudge(System.Drawing.RectangleF aTargetRectangleF,string aTargetName)
            : base(aTargetRectangleF, aTargetName)
        {
            _targetRectangleF = aTargetRectangleF;
        }


        /// <summary>
        /// Initialization of RectangleJudge class
        /// </summary>
        /// <param name="aTargetName">target object name</param>
        internal RectangleJudge(string aTargetName)
            : base(null, aTargetName)
        {
        }
        #region " Property "

        /// <summary>
        /// Gets the bottom edge of the rectangle from the Y axis coordinate.
        /// </summary>
        /// <value>bottom edge of the rectangle</value>
        public NumberJudge Bottom
        {
            get
            {
                // This pattern is shared by every component property. A null target yields a child
                // judge built from the name only, so its checks fail rather than compare against
                // the zero rectangle.
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    // Bottom is Y + Height; for (10, 20, 30, 40) it is 60.
                    judge = new NumberJudge(TargetRectangleF.Bottom, TargetName);
                }

                // Child failures are relayed to this judge under the member name, so the message
                // identifies which component failed.
                this.BindFailedInfoChangedEvent(judge,"Bottom");
                return judge;
            }
        }

        /// <summary>
        /// Gets the vertical height of the rectangle.
        /// </summary>
        /// <value>height of the rectangle.</value>
        public NumberJudge Height
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    judge = new NumberJudge(TargetRectangleF.Height, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Height");
                return judge;
            }
        }

        /// <summary>
        /// Gets the left edge of the rectangle from the X axis coordinate.
        /// </summary>
        /// <value>left edge of the rectangle</value>
        public NumberJudge Left
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    judge = new NumberJudge(TargetRectangleF.Left, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Left");
                return judge;
            }
        }

        /// <summary>
        /// Gets the constraint of point component of rectangle.
        /// </summary>
        public PointJudge Location
        {
            get
            {
                PointJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new PointJudge(TargetName);
                }
                else
                {
                    // Location is the upper-left corner, (X, Y).
                    judge = new PointJudge(TargetRectangleF.Location, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Location");
                return judge;
            }
        }

        /// <summary>
        /// Gets the right edge of the rectangle from the X axis coordinate.
        /// </summary>
        /// <value>right edge of the rectangle</value>
        public NumberJudge Right
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    // Right is X + Width; for (10, 20, 30, 40) it is 40.
                    judge = new NumberJudge(TargetRectangleF.Right, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Right");
                return judge;
            }
        }

        /// <summary>
        /// Gets the top edge of the rectangle from the Y axis coordinate.
        /// </summary>
        /// <value>top edge of the rectangle</value>
        public NumberJudge Top
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    judge = new NumberJudge(TargetRectangleF.Top, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Top");
                return judge;
            }
        }

        /// <summary>
        /// Gets the horizontal width of the rectangle.
        /// </summary>
        /// <value>width of the rectangle</value>
        public NumberJudge Width
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    judge = new NumberJudge(TargetRectangleF.Width, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Width");
                return judge;
            }
        }

        /// <summary>
        /// Gets X coordinate of rectangle.
        /// </summary>
        /// <value>X coordinate</value>
        public NumberJudge X
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    judge = new NumberJudge(TargetRectangleF.X, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge, "X");
                return judge;
            }
        }

        /// <summary>
        /// Gets Y coordinate of rectangle.
        /// </summary>
        /// <value>Y coordinate</value>
        public NumberJudge Y
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    judge = new NumberJudge(TargetRectangleF.Y, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge, "Y");
                return judge;
            }
        }

        /// <summary>
        /// Gets the constraint of size component of rectangle.
        /// </summary>
        public SizeJudge Size
        {
            get
            {
                SizeJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new SizeJudge(TargetName);
                }
                else
                {
                    judge = new SizeJudge(TargetRectangleF.Size, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Size");
                return judge;
            }
        }
        



        /// <summary>
        /// Assertion of whether the rectange is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // RectangleF.IsEmpty is true when Width or Height is zero or negative, so (5, 5,
                // 0, 10) counts as empty. A null target fails both IsEmpty and IsNotEmpty.
                if (this.IsNull == true || TargetRectangleF.IsEmpty == false)
                {
                    base.OnFailedInfoChanged("empty");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Assertion of whether the rectange is not empty.
        /// </summary>
        public bool IsNotEmpty
        {
            get
            {
                // The same null rule applies here: a null target is neither empty nor not empty.
                if (this.IsNull == true || TargetRectangleF.IsEmpty == true)
                {
                    base.OnFailedInfoChanged("not empty");
                    return false;
                }

                return true;
            }
        }
        #endregion


        #region " Property "

        /// <summary>
        /// Gets target RectangleF.
        /// </summary>
        protected RectangleF TargetRectangleF
        {
            get { return _targetRectangleF; }
        }
    
        #endregion

        #region " Method "

        /// <summary>
        /// Assertion of whether the value of the rectangle is.
        /// </summary>
        /// <param name="aX">x coordinate of the rectangule's upper left corner</param>
        /// <param name="aY">y coordinate of the rectangule's upper left corner</param>
        /// <param name="aWidth">width of the rectangule</param>
        /// <param name="aHeight">height of the rectangule</param>
        public bool Is(int aX, int aY, int aWidth, int aHeight)
        {
            // Routes through the RectangleF overload so int, float and Rectangle inputs share one
            // comparison.
            return Is(new RectangleF(aX, aY, aWidth, aHeight));
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is.
        /// </summary>
        /// <param name="aX">x coordinate of the rectangule's upper left corner</param>
        /// <param name="aY">y coordinate of the rectangule's upper left corner</param>
        /// <param name="aWidth">width of the rectangule</param>
        /// <param name="aHeight">height of the rectangule</param>
        public bool Is(float aX, float aY, float aWidth, float aHeight)
        {
            return Is(new RectangleF(aX, aY, aWidth, aHeight));
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is.
        /// </summary>
        /// <param name="anExpectedRectangle">Expected value</param>
        public bool Is(System.Drawing.Rectangle anExpectedRectangle)
        {
            return Is(TypeUtility.ToRectangleF(anExpectedRectangle));
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is.
        /// </summary>
        /// <param name="anExpectedRectangle">Expected value</param>
        public bool Is(System.Drawing.RectangleF anExpectedRectangle)
        {
            // Equality is exact on all four float components and no tolerance is applied, so 10.0f
            // and 10.000001f differ.
            if (this.IsNull == true || this.TargetRectangleF != anExpectedRectangle)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage(anExpectedRectangle));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is not.
        /// </summary>
        /// <param name="aX">x coordinate of the rectangule's upper left corner</param>
        /// <param name="aY">y coordinate of the rectangule's upper left corner</param>
        /// <param name="aWidth">width of the rectangule</param>
        /// <param name="aHeight">height of the rectangule</param>
        public bool IsNot(int aX, int aY, int aWidth, int aHeight)
        {
            return IsNot(new RectangleF(aX, aY, aWidth, aHeight));
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is not.
        /// </summary>
        /// <param name="aX">x coordinate of the rectangule's upper left corner</param>
        /// <param name="aY">y coordinate of the rectangule's upper left corner</param>
        /// <param name="aWidth">width of the rectangule</param>
        /// <param name="aHeight">height of the rectangule</param>
        public bool IsNot(float aX, float aY, float aWidth, float aHeight)
        {
            return IsNot(new RectangleF(aX, aY, aWidth, aHeight));
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is not.
        /// </summary>
        /// <param name="anExpectedRectangle">Expected value</param>
        public bool IsNot(System.Drawing.Rectangle anExpectedRectangle)
        {
            return IsNot(TypeUtility.ToRectangleF(anExpectedRectangle));
        }

        /// <summary>
        /// Assertion of whether the value of the rectangle is not.
        /// </summary>
        /// <param name="anExpectedRectangle">Expected value</param>
        public bool IsNot(System.Drawing.RectangleF anExpectedRectangle)
        {
            // A null target fails here too, so Is and IsNot can both fail for the same judge.
            if (this.IsNull == true || this.TargetRectangleF == anExpectedRectangle)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("not", anExpectedRectangle));
                return false;
            }

            return true;
        }



        /// <summary>
        /// Assertion of whether the rectangle contains specified Point.
        /// </summary>
        /// <param name="anExpectedPoint">Expected value</param>
        public bool Contains(System.Drawing.Point anExpectedPoint)
        {
            return Contains(new PointF(anExpectedPoint.X, anExpectedPoint.Y));
        }

        /// <summary>
        /// Assertion of whether the rectangle contains specified Point.
        /// </summary>
        /// <param name="anExpectedPointF">Expected value</param>
        public bool Contains(System.Drawing.PointF anExpectedPointF)
        {
            // RectangleF.Contains includes the left and top edges but excludes the right and
            // bottom. (0, 0, 10, 10) contains (0, 0) and (9.5, 9.5) but not (10, 10).
            if (this.IsNull == true || this.TargetRectangleF.Contains(anExpectedPointF) == false)
            {
                base.OnFailedInfoChanged(this.CreateExpectedMessage("contains", anExpectedPointF));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assertion of whether the rectangle contains specified Rectangle.
        /// </summary>
        /// <param name="aRectangle">Expected value</param>
        public bool Contains(System.Drawing.Rectangle aRectangle)
        {
            // Widened field by field, the same way as the constructor.
            return Contains(new RectangleF(aRectangle.X,aRectangle.Y, aRectangle.Width,  aRectangle.Height));
            
        }

        /// <summary>
        /// Assertion of whether the rectangle contains specified RectangleF.
        /// </summary>
        /// <param name="aRectangleF">Expected value</param>
        public bool Contains(System.Drawing.RectangleF aRectangleF)
        {
            // Rectangle containment allows shared edges. (0, 0, 10, 10) contains itself, but not
            // (5, 5, 10, 10).
            if (this.IsNull == true || this.TargetRectangleF.Contains(aRectangleF) == false)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("contains ", aRectangleF));
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Assertion of whether the rectangle intersects with specified Rectangle.
        /// </summary>
        /// <param name="aRectangle">Expected value</param>
        public bool IntersectsWith(System.Drawing.Rectangle aRectangle)
        {
            return IntersectsWith(new RectangleF(aRectangle.X,aRectangle.Y, aRectangle.Width,  aRectangle.Height));
        }

        /// <summary>
        /// Assertion of whether the rectangle intersects with specified RectangleF.
        /// </summary>
        /// <param name="aRectangleF">Expected value</param>
        public bool IntersectsWith(System.Drawing.RectangleF aRectangleF)
        {
            // IntersectsWith uses strict comparisons, so rectangles that only touch along an edge
            // do not intersect. (0, 0, 10, 10) and (10, 0, 5, 5) fail here.
            if (this.IsNull == true || this.TargetRectangleF.IntersectsWith(aRectangleF) == false)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("intersects with ", aRectangleF));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assertion of whether the rectangle does not contain specified Point.
        /// </summary>
        /// <param name="aPoint">Expected value</param>
        public bool NotContains(System.Drawing.Point aPoint)
        {
            return NotContains(TypeUtility.ToPointF(aPoint));
        }

        /// <summary>
        /// Assertion of whether the rectangle does not contain specified Point.
        /// </summary>
        /// <param name="aPoint">Expected value</param>
        public bool NotContains(System.Drawing.PointF aPoint)
        {
            // Negated forms also fail on a null target, so a missing rectangle never passes a
            // 'not' check.
            if (this.IsNull == true || this.TargetRectangleF.Contains(aPoint) == true)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("not contains", aPoint));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assertion of whether the rectangle does not contain specified Rectangle.
        /// </summary>
        /// <param name="aRectangle">Expected value</param>
        public bool NotContains(System.Drawing.Rectangle aRectangle)
        {
            return NotContains(new RectangleF(aRectangle.X,aRectangle.Y, aRectangle.Width,  aRectangle.Height));
            
        }

        /// <summary>
        /// Assertion of whether the rectangle does not contain specified RectangleF.
        /// </summary>
        /// <param name="aRectangleF">Expected value</param>
        public bool NotContains(System.Drawing.RectangleF aRectangleF)
        {
            // Passes when the given rectangle is only partly inside, e.g. (5, 5, 10, 10) against
            // (0, 0, 10, 10).
            if (this.IsNull == true || this.TargetRectangleF.Contains(aRectangleF) == true)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("not contains ", aRectangleF));
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Assertion of whether the rectangle does not intersect with specified Rectangle.
        /// </summary>
        /// <param name="aRectangle">Expected value</param>
        public bool NotIntersectsWith(System.Drawing.Rectangle aRectangle)
        {
            return NotIntersectsWith(new RectangleF(aRectangle.X,aRectangle.Y, aRectangle.Width,  aRectangle.Height));
        }

        /// <summary>
        /// Assertion of whether the rectangle does not intersect with specified RectangleF.
        /// </summary>
        /// <param name="aRectangleF">Expected value</param>
        public bool NotIntersectsWith(System.Drawing.RectangleF aRectangleF)
        {
            // Edge-touching rectangles pass here, because the intersection test is strict.
            if (this.IsNull == true || this.TargetRectangleF.IntersectsWith(aRectangleF) == true)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("not intersects with ", aRectangleF));
                return false;
            }

            return true;
        }
        #endregion


    }
}
