/*
 * Color checks: alpha, red, green, blue and packed ARGB are exposed as number checks. The color
 * can also be compared with a Color or with a color name, for equality or inequality.
 */
using System.Drawing;

namespace Velvotec.Assertions.Constraints
{
    public interface IColorConstraint : IObjectConstraint
    {
        INumberConstraint A { get; }

        INumberConstraint R { get; }

        INumberConstraint G { get; }

        INumberConstraint B { get; }

        INumberConstraint Argb { get; }

        void IsEmpty();

        void IsTransparent();

        void Is(Color anExpectedColor);

        void Is(string anExpectedColorName);

        void IsNot(Color aProhibitedColor);

        void IsNot(string aProhibitedColorName);
    }
}
