using System.Drawing;
using Velvotec.Assertions.Judgements;

namespace  Velvotec.Assertions.Constraints
{
    /// <summary>
    /// Constraint for assertion of a Bitmap object.
    /// </summary>
    public class BitmapConstraint : ObjectConstraint, IBitmapConstraint
    {
        /// <summary>
        /// Initialization of BitmapConstraint class
        /// </summary>
        /// <param name="aTargetBitmap">Target Bitmap</param>
        /// <param name="aTargetName">Display name of target Bitmap</param>
        public BitmapConstraint(System.Drawing.Bitmap aTargetBitmap,string aTargetName)
            : this(new BitmapJudge(aTargetBitmap,aTargetName))
        {
        }

        internal BitmapConstraint(BitmapJudge aJudge)
            : base(aJudge)
        {
            // Keeps a typed reference to the same judge handed to the base, so the failure info
            // the base reports is the one this judge fills in.
            _bitmapJudge = aJudge;
        }

        private readonly BitmapJudge _bitmapJudge;

        #region " Propaties "

        /// <summary>
        /// Gets the constraint of size.
        /// </summary>
        public ISizeConstraint Size
        {
            get
            {
                // Each access builds a fresh child constraint over a new child judge. Nothing is
                // cached, so repeated reads of Size are independent.
                var constraint = new SizeConstraint(BitmapJudge.Size);
                // Forwards the child's Failed event to this constraint, so a failing size check
                // reaches the bitmap's own Failed subscribers.
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of color of left-top Pixel.
        /// </summary>
        public IColorConstraint TopLeft
        {
            get
            {
                // The four corner properties follow the same pattern: a new colour constraint per
                // access, wired to this constraint's Failed event.
                var constraint = new ColorConstraint(BitmapJudge.TopLeft);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of color of right-top Pixel.
        /// </summary>
        public IColorConstraint TopRight
        {
            get
            {
                var constraint = new ColorConstraint(BitmapJudge.TopRight);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of color of left-bottom Pixel.
        /// </summary>
        public IColorConstraint BottomLeft
        {
            get
            {
                var constraint = new ColorConstraint(BitmapJudge.BottomLeft);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of color of right-bottom Pixel.
        /// </summary>
        public IColorConstraint BottomRight
        {
            get
            {
                var constraint = new ColorConstraint(BitmapJudge.BottomRight);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the Bitmap Judge.
        /// </summary>
        protected BitmapJudge BitmapJudge
        {
            get { return _bitmapJudge; }
        }

        #endregion


        #region " Method "

        /// <summary>
        /// Gets the constraint of color at 'aX' and 'aY' (relative Point).
        /// </summary>
        /// <param name="aX">X coordinate</param>
        /// <param name="aY">Y coordinate</param>
        /// <returns>constraint of color at 'aX' and 'aY' </returns>
        public IColorConstraint Coordinates(int aX,int aY)
        {
            // Wraps the pair into a Point so both overloads share one path.
            return Coordinates(new Point(aX,aY));
        }

        /// <summary>
        /// Gets the constraint of color at 'aTargetLocation' (relative Point).
        /// </summary>
        /// <param name="aTargetLocation">Target point</param>
        /// <returns>constraint of color at 'aTargetLocation' </returns>
        public IColorConstraint Coordinates(Point aTargetLocation)
        {
            // Coordinates are relative to the bitmap. The judge resolves the pixel, and the
            // returned constraint reports failures through this one.
            var constraint = new ColorConstraint(BitmapJudge.Coordinates(aTargetLocation));
            this.BindFailedEvent(constraint);
            return constraint;
        }


        /// <summary>
        /// Assertion that is of the Bitmap feature.
        /// </summary>
        /// <param name="anExpectedColor">Expected value</param>
        public void CornerIs(System.Drawing.Color anExpectedColor)
        {
            // Every assertion below follows the same rule. The judge does the comparison and
            // records the failure text, and OnFailed is raised only when the judge returns false.
            // A passing check raises nothing.
            if (!this.BitmapJudge.CornerIs(anExpectedColor))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a color name map.
        /// </summary>
        /// <param name="aColorMapText">Expected value</param>
        public void IsEquivalentTo(string aColorMapText)
        {
            // The text, string-array, colour-array and bitmap overloads differ only in how the
            // expected map is given. The comparison itself lives in the judge.
            if (!this.BitmapJudge.IsEquivalentTo(aColorMapText))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a color name map.
        /// </summary>
        /// <param name="aColorNameMap">Expected value</param>
        public void IsEquivalentTo(string[,] aColorNameMap)
        {
            if (!this.BitmapJudge.IsEquivalentTo(aColorNameMap))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a color name map.
        /// </summary>
        /// <param name="aColorMap">Expected value</param>
        public void IsEquivalentTo(System.Drawing.Color[,] aColorMap)
        {
            if (!this.BitmapJudge.IsEquivalentTo(aColorMap))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a color name map.
        /// </summary>
        /// <param name="anExpectedBitmap">Expected value</param>
        public void IsEquivalentTo(System.Drawing.Bitmap anExpectedBitmap)
        {
            if (!this.BitmapJudge.IsEquivalentTo(anExpectedBitmap))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a color map
        /// The color of a target bitmap is assigned to a relative location on specified one line, and color is compared according to the location.
        /// </summary>
        /// <param name="aColorLineMap">Expected value</param>
        public void IsEquivalentToRelativeLineMap(System.Drawing.Color[] aColorLineMap)
        {
            // Compares against a single line of colours spread over the bitmap by relative
            // location, rather than one colour per pixel.
            if (!this.BitmapJudge.IsEquivalentToRelativeLineMap(aColorLineMap))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a relative color name map.
        /// The color of a target bitmap is assigned to a relative location on specified color map area, and color is compared according to the location.
        /// </summary>
        /// <param name="aColorMapText">Expected value</param>
        public void IsEquivalentToRelativeMap(string aColorMapText)
        {
            if (!this.BitmapJudge.IsEquivalentToRelativeMap(aColorMapText))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a relative color name map.
        /// The color of a target bitmap is assigned to a relative location on specified color map area, and color is compared according to the location.
        /// </summary>
        /// <param name="aColorNameMap">Expected value</param>
        public void IsEquivalentToRelativeMap(string[,] aColorNameMap)
        {
            if (!this.BitmapJudge.IsEquivalentToRelativeMap(aColorNameMap))
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion of the bitmap by a color map.
        /// The color of a target bitmap is assigned to a relative location on specified color map area, and color is compared according to the location.
        /// </summary>
        /// <param name="aColorMap">Expected value</param>
        public void IsEquivalentToRelativeMap(System.Drawing.Color[,] aColorMap)
        {
            if (!this.BitmapJudge.IsEquivalentToRelativeMap(aColorMap))
            {
                this.OnFailed();
            }
        }
        #endregion

    }
}
