using System.Drawing;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Drawing
{
    /// <summary>
    /// フォントに関係したクラスです。
    /// </summary>
    public static class FontUtilily
    {
        /// <summary>
        /// この OS で指定されているフォントを取得します。
        /// 参照呼び出しのたびにインスタンスを作成するのではありません。
        /// </summary>
        public static Font DefaultFont
        {
            get
            {
                if (_defaultFont == null)
                {
                    // The font is cloned so the cached font does not depend on the temporary
                    // Control; it is created once and shared, so callers must not dispose it.
                    _defaultFont = (Font)new Control().Font.Clone();
                }
                return _defaultFont;
            }
        }

        /// <summary>
        /// この OS で指定されているフォントを作成して取得します。
        /// 参照呼び出しのたびにインスタンスを作成します。
        /// </summary>
        /// <returns>この OS で指定されているフォント。</returns>
        public static Font CreateDefaultFont()
        {
            // Each call returns a new clone that the caller owns and should dispose.
            return (Font)new Control().Font.Clone();
        }

        private static Font _defaultFont;
    }
}
