/*
 * Extends the object judgements for a rectangle. Its edges, dimensions and coordinates are exposed
 * as number constraints, and its location and size as point and size constraints, so a check can
 * drill into one part. Judgements cover equality, containment of points and rectangles,
 * intersection and emptiness, each in integer and float forms with a negated counterpart.
 */
using System.Drawing;

namespace Velvotec.Assertions.Constraints {
   public interface IRectangleConstraint : IObjectConstraint {
       INumberConstraint Bottom { get; }
       INumberConstraint Height { get; }
       INumberConstraint Left { get; }
       /// <summary>
       /// Location and Size return point and size constraints, which also derive from
       /// IObjectConstraint, so the same base judgements apply to those parts.
       /// </summary>
       IPointConstraint Location { get; }
       INumberConstraint Right { get; }
       INumberConstraint Top { get; }
       INumberConstraint Width { get; }
       INumberConstraint X { get; }
       INumberConstraint Y { get; }
       ISizeConstraint Size { get; }
       void Contains(Point anExpectedPoint);
       void Contains(PointF anExpectedPointF);
       void Contains(Rectangle aRectangle);
       void Contains(RectangleF aRectangleF);
       void NotContains(Point aPoint);
       void NotContains(PointF aPoint);
       void NotContains(Rectangle aRectangle);
       void NotContains(RectangleF aRectangleF);
       void Is(int aX , int aY , int aWidth , int aHeight);
       void Is(float aX , float aY , float aWidth , float aHeight);
       void Is(Rectangle anExpectedRectangle);
       void Is(RectangleF anExpectedRectangleF);
       void IsNot(int aX , int aY , int aWidth , int aHeight);
       void IsNot(float aX , float aY , float aWidth , float aHeight);
       void IsNot(Rectangle anExpectedRectangle);
       void IsNot(RectangleF anExpectedRectangleF);
       void IntersectsWith(Rectangle aRectangle);
       void IntersectsWith(RectangleF aRectangleF);
       void IntersectsWithNot(Rectangle aRectangle);
       void IntersectsWithNot(RectangleF aRectangleF);
       void IsEmpty();
       void IsNotEmpty();
   }
}
