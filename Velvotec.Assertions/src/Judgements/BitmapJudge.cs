using System.Drawing;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// Judges a bitmap: its size, the colors of its corners and pixels, and its colors against a
    /// color map indexed [y, x] (see NKiwiColorUtility). Map colors are compared by RGB only, as
    /// NKiwiColorUtility.IsEqual does, so "." (Color.Empty) stands for black.
    /// </summary>
    public class BitmapJudge : ObjectJudge
    {
        private readonly Bitmap _targetBitmap;

        public BitmapJudge(Bitmap aTargetBitmap, string aTargetName)
            : base(aTargetBitmap, aTargetName)
        {
            _targetBitmap = aTargetBitmap;
        }

        #region " Property "

        public SizeJudge Size
        {
            get
            {
                SizeJudge result = IsNull ? new SizeJudge(TargetName) : new SizeJudge(TargetBitmap.Size, TargetName);
                BindFailedInfoChangedEvent(result, "Size");
                return result;
            }
        }

        public ColorJudge TopLeft
        {
            get { return createColorJudge(0, 0, "TopLeft"); }
        }

        public ColorJudge TopRight
        {
            get { return createColorJudge(IsNull ? 0 : TargetBitmap.Width - 1, 0, "TopRight"); }
        }

        public ColorJudge BottomLeft
        {
            get { return createColorJudge(0, IsNull ? 0 : TargetBitmap.Height - 1, "BottomLeft"); }
        }

        public ColorJudge BottomRight
        {
            get { return createColorJudge(IsNull ? 0 : TargetBitmap.Width - 1, IsNull ? 0 : TargetBitmap.Height - 1, "BottomRight"); }
        }

        protected Bitmap TargetBitmap
        {
            get { return _targetBitmap; }
        }

        #endregion

        #region " Method "

        /// <summary>
        /// The pixel at the location, relative to the top-left corner.
        /// </summary>
        public ColorJudge Coordinates(Point aTargetLocation)
        {
            return createColorJudge(aTargetLocation.X, aTargetLocation.Y, "Coordinates(" + aTargetLocation.X + ", " + aTargetLocation.Y + ")");
        }

        /// <summary>
        /// The corners are checked in turn; the first that differs is reported.
        /// </summary>
        public bool CornerIs(Color anExpectedColor)
        {
            return TopLeft.Is(anExpectedColor) && TopRight.Is(anExpectedColor)
                && BottomLeft.Is(anExpectedColor) && BottomRight.Is(anExpectedColor);
        }

        public bool IsEquivalentTo(string aColorMapText)
        {
            return IsEquivalentTo(NKiwiColorUtility.CreateColorMapFromText(aColorMapText));
        }

        public bool IsEquivalentTo(string[,] aColorNameMap)
        {
            return IsEquivalentTo(NKiwiColorUtility.CreateColorMap(aColorNameMap));
        }

        public bool IsEquivalentTo(Bitmap anExpectedBitmap)
        {
            return IsEquivalentTo(NKiwiColorUtility.CreateColorMap(anExpectedBitmap));
        }

        /// <summary>
        /// The bitmap must have the map's size, and each pixel the color of its cell.
        /// </summary>
        public bool IsEquivalentTo(Color[,] aColorMap)
        {
            Expects.ForArgument.That(aColorMap, "aColorMap").Rank.IsTwo();

            bool isSameSize = !IsNull && TargetBitmap.Width == aColorMap.GetLength(1) && TargetBitmap.Height == aColorMap.GetLength(0);
            return judgeColorMap(isSameSize, aColorMap, "equivalent to");
        }

        /// <summary>
        /// The line map is spread over the width of the bitmap, so each color covers an equal part
        /// of every row.
        /// </summary>
        public bool IsEquivalentToRelativeLineMap(Color[] aColorLineMap)
        {
            Expects.ForArgument.That(aColorLineMap, "aColorLineMap").Rank.IsOne();

            var colorMap = new Color[1, aColorLineMap.Length];
            for (int x = 0; x < aColorLineMap.Length; x++)
            {
                colorMap[0, x] = aColorLineMap[x];
            }
            return IsEquivalentToRelativeMap(colorMap);
        }

        public bool IsEquivalentToRelativeMap(string aColorMapText)
        {
            return IsEquivalentToRelativeMap(NKiwiColorUtility.CreateColorMapFromText(aColorMapText));
        }

        public bool IsEquivalentToRelativeMap(string[,] aColorNameMap)
        {
            return IsEquivalentToRelativeMap(NKiwiColorUtility.CreateColorMap(aColorNameMap));
        }

        /// <summary>
        /// The map is stretched over the bitmap: pixel (x, y) is compared with the cell
        /// [y * rows / height, x * columns / width], so a 2x2 map over a 4x4 bitmap covers it in
        /// four 2x2 blocks.
        /// </summary>
        public bool IsEquivalentToRelativeMap(Color[,] aColorMap)
        {
            Expects.ForArgument.That(aColorMap, "aColorMap").Rank.IsTwo();

            bool hasPixel = !IsNull && 0 < TargetBitmap.Width && 0 < TargetBitmap.Height && 0 < aColorMap.Length;
            return judgeColorMap(hasPixel, aColorMap, "relatively equivalent to");
        }

        #endregion

        private ColorJudge createColorJudge(int aX, int aY, string aMemberName)
        {
            ColorJudge result = IsNull ? new ColorJudge(TargetName) : new ColorJudge(TargetBitmap.GetPixel(aX, aY), TargetName);
            BindFailedInfoChangedEvent(result, aMemberName);
            return result;
        }

        /// <summary>
        /// Compares every pixel with the map cell at its relative place (the same cell when the
        /// sizes match).
        /// </summary>
        private bool judgeColorMap(bool isComparable, Color[,] aColorMap, string aMessagePrefix)
        {
            for (int y = 0; isComparable && y < TargetBitmap.Height; y++)
            {
                for (int x = 0; isComparable && x < TargetBitmap.Width; x++)
                {
                    Color expected = aColorMap[y * aColorMap.GetLength(0) / TargetBitmap.Height, x * aColorMap.GetLength(1) / TargetBitmap.Width];
                    isComparable = NKiwiColorUtility.IsEqual(TargetBitmap.GetPixel(x, y), expected);
                }
            }

            // The expected map is drawn into a bitmap only for the message, so it prints as a map.
            if (!isComparable && AllowFailedInfoChangedEvent)
            {
                OnFailedInfoChanged(CreateExpectedMessage(aMessagePrefix, TalvoTecBitmapUtility.CreateBitmap(aColorMap)));
            }
            return isComparable;
        }
    }
}
