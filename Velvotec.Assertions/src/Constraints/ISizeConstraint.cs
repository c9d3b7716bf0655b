/*
 * Extends the object judgements for a size: width, height and area as number constraints, both
 * dimensions together as a number collection, and Bounds as a rectangle constraint, with equality
 * judged against integer, float, Size or SizeF values.
 */
using System.Drawing;

namespace Velvotec.Assertions.Constraints{
    public interface ISizeConstraint : IObjectConstraint{
        INumberCollectionConstraint WidthAndHeight { get;}
        IRectangleConstraint Bounds { get; }
        INumberConstraint Area { get; }
        INumberConstraint Height { get; }
        INumberConstraint Width { get; }
        void Is(int anExpectedWidth , int anExpectedHeight);
        void Is(float anExpectedWidth , float anExpectedHeight);
        void Is(Size anExpectedSize);
        void Is(SizeF anExpectedSizeF);
        void IsNot(int aWidth , int aHeight);
        void IsNot(float aWidth , float aHeight);
        void IsNot(Size aProhibitedSize);
        void IsNot(SizeF aProhibitedSize);
        void WidthAndHeightIsGreaterThanZero();
        void WidthAndHeightIsGreaterThanMinus();
    }
}
