/*
 * Inverts each RGB channel by XOR with 255, so (10, 200, 255) becomes (245, 55, 0); alpha is not
 * passed, so the result is always opaque.
 */
using System.Drawing;

namespace Velvotec.Libraries.UI.Drawing
{
    /// <summary>
    /// 色を拡張するクラスです。
    /// </summary>
    public static class ColorExtendar
    {
        /// <summary>
        /// 指定されたカラーから反転したカラーを作成します。
        /// </summary>
        /// <param name="aColor">反転の対象のカラー。</param>
        /// <returns>反転したカラー。</returns>
        public static Color Reverse(this Color aColor)
        {
            return Color.FromArgb(aColor.R ^ 255, aColor.G ^ 255, aColor.B ^ 255);
        }
    }
}
