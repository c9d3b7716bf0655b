/*
 * Bitmap checks that build on the object checks. Size, the four corner pixels and any pixel picked
 * by coordinates are each returned as their own constraint. The whole image can be compared with
 * another Bitmap, a Color grid, a grid of color names or a text map, and relative variants take a
 * line or grid of colors. CornerIs takes one Color.
 */
using System.Drawing;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
    public interface IBitmapConstraint : IObjectConstraint
    {
        ISizeConstraint Size { get; }

        IColorConstraint TopLeft { get; }

        IColorConstraint TopRight { get; }

        IColorConstraint BottomLeft { get; }

        IColorConstraint BottomRight { get; }

        IColorConstraint Coordinates(int aX, int aY);

        IColorConstraint Coordinates(Point aTargetLocation);

        void CornerIs(Color anExpectedColor);

        void IsEquivalentTo(string aColorMapText);

        void IsEquivalentTo(string[,] aColorNameMap);

        void IsEquivalentTo(Color[,] aColorMap);

        void IsEquivalentTo(Bitmap anExpectedBitmap);
        
        void IsEquivalentToRelativeLineMap(Color[] aColorLineMap);

        void IsEquivalentToRelativeMap(string aColorMapText);

        void IsEquivalentToRelativeMap(string[,] aColorNameMap);

        void IsEquivalentToRelativeMap(Color[,] aColorMap);
    }
}
