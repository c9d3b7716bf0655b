using System.Drawing;
using Velvotec.Assertions;
namespace Velvotec.Libraries.UI.Drawing
{
	/// <summary>
	/// Size型を拡張するクラスです。
	/// </summary>
	public static class SizeExtender
	{
		/// <summary>
		/// 幅または高さが指定値以下であるかどうかを判定します。
		/// </summary>
		/// <param name="aSize">判定する値を取得または設定します。</param>
		/// <param name="aNumber">判定する閾値を取得または設定します。</param>
		/// <returns>幅または高さが指定値以下であるかどうか</returns>
		public static bool WidthOrHeightIsLessThanOrEqualTo(this Size aSize, int aNumber)
		{
            if(aSize.IsNull())
            {
                throw new System.ArgumentNullException("aSize");
            }

			// Returns true when the width, the height or both are at or below aNumber.
			return aSize.Width.IsLessThanOrEqualTo(aNumber) || aSize.Height.IsLessThanOrEqualTo(aNumber);
		}

        /// <summary>
        /// 幅または高さが0以下であるかどうかを判定します。
        /// </summary>
        /// <param name="aSize">判定する値を取得または設定します。</param>
        /// <returns>幅または高さが0以下であるかどうか</returns>
        public static bool WidthOrHeightIsLessThanOrEqualToZero(this Size aSize)
        {
            if(aSize.IsNull())
            {
                throw new System.ArgumentNullException("aSize");
            }

            // Returns true when the width or the height is zero or negative.
            return aSize.WidthOrHeightIsLessThanOrEqualTo(0);
        }

		/// <summary>
		/// 幅または高さがマイナス値であるかどうかを判定します。
		/// </summary>
		/// <param name="aSize">判定する値を取得または設定します。</param>
		/// <returns>幅または高さがマイナス値であるかどうか</returns>
		public static bool WidthOrHeightIsNegative(this Size aSize)
		{
            if(aSize.IsNull())
            {
                throw new System.ArgumentNullException("aSize");
            }

			// Returns true when the width or the height is -1 or less.
			return aSize.WidthOrHeightIsLessThanOrEqualTo(-1);
		}
	}
}
