using System.Drawing;
using Velvotec.Assertions.Core;

namespace Velvotec.Libraries
{
    /// <summary>
    /// Colour maps from text and the short colour names ("r", "g", "b", "." for empty):
    /// Velvotec.Assertions' NKiwiColorUtility under the library's name, with the Color methods as
    /// extension methods.
    /// </summary>
    public static class ColorUtility
    {
        public static Color[] CreateColorLineMapFromText(string aColorLineMap)
        {
            return NKiwiColorUtility.CreateColorLineMapFromText(aColorLineMap);
        }

        public static Color[,] CreateColorMapFromText(string aColorNameMap)
        {
            return NKiwiColorUtility.CreateColorMapFromText(aColorNameMap);
        }

        public static Color GetColorFromOmmitedName(string aColorString)
        {
            return NKiwiColorUtility.GetColorFromOmmitedName(aColorString);
        }

        public static string GetOmmitedColorName(this Color aColor)
        {
            return NKiwiColorUtility.GetOmmitedColorName(aColor);
        }

        /// <summary>
        /// Compares R, G and B only.
        /// </summary>
        public static bool IsEqual(this Color aColor, Color anExpectedColor)
        {
            return NKiwiColorUtility.IsEqual(aColor, anExpectedColor);
        }
    }
}
