/*
 * Extends the object judgements for a point: X and Y become number constraints, and equality and
 * rectangle containment can be judged against integer or float coordinates, Point, PointF,
 * Rectangle or RectangleF, each with a negated counterpart.
 */
using System.Drawing;

namespace Velvotec.Assertions.Constraints{
   public interface IPointConstraint : IObjectConstraint{
      INumberConstraint X { get; }
      INumberConstraint Y { get; }
      void Is(int anExpectedX, int anExpectedY);
      void Is(float anExpectedX, float anExpectedY);
      void Is(Point anExpectedPoint);
      void Is(PointF anExpectedPointF);
      void IsNot(int aX, int aY);
      void IsNot(float aX, float aY);
      void IsNot(Point aProhibitedPoint);
      void IsNot(PointF aProhibitedPoint);
      void IsContainedInThe(Rectangle aRectangle);
      void IsContainedInThe(RectangleF aRectangle);
      void IsNotContainedInThe(Rectangle aRectangle);
      void IsNotContainedInThe(RectangleF aRectangle);
      void XAndYIsGreaterThanZero();
      void XAndYIsGreaterThanMinus();
   }
}
