/*
 * Computes integer positions for placing a size relative to a rectangle, or for picking a point
 * inside a size, following the nine ContentAlignment values. GetAlignedRectangle always positions
 * by alignment and lets the result extend past the base. GetContentLocation ignores alignment on
 * any axis where the content does not fit and pins it to the near or far edge instead.
 * GetCordinatePoint uses Width-1 and Height-1 for far edges so the point stays on the last pixel.
 * Centred offsets use integer division, which truncates toward zero.
 */
using System;
using Velvotec.Assertions;
using System.Drawing;
using System.Windows.Forms;
namespace Velvotec.Libraries.UI.Drawing
{
	/// <summary>
	/// 座標処理に対するユーティリティクラスです。
	/// </summary>
	public static class LocationUtility
	{
		/// <summary>
		/// RectangleオブジェクトからRectangleFオブジェクトに型変換します。
		/// </summary>
		/// <param name="aRectangle">矩形に関する情報を取得または設定します。</param>
		/// <returns>RectangleFオブジェクト</returns>
		public static RectangleF ToRectangleF(Rectangle aRectangle)
		{
			return new RectangleF(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height);
		}

		/// <summary>
		/// 指定座標に配置された指定矩形とアライメント定義から新たな矩形を取得します。
		/// 汎用的に利用できるアライメント制御。
		/// </summary>
		/// <param name="aBaseRectangle">基準となる矩形</param>
		/// <param name="aSize">配置するサイズ</param>
		/// <param name="anAlignment">アライメント</param>
		/// <returns>配置された矩形</returns>
		public static Rectangle GetAlignedRectangle(Rectangle aBaseRectangle, Size aSize, ContentAlignment anAlignment)
		{
			// A negative width or height is refused.
			if (aSize.WidthOrHeightIsNegative()) {
				throw new ArgumentOutOfRangeException("aSize", aSize + "は幅または高さがマイナスです。");
			}

			Point point = Point.Empty;

			switch (anAlignment) {
				case ContentAlignment.TopLeft:
					point = aBaseRectangle.Location;
					break;
				case ContentAlignment.TopCenter:
					// Centre and right offsets are computed from the base rectangle's Width and
					// Height and then added to its X and Y.
					// Example: base width 100 and size 30 give x = X + 35 for centre.
					point = new Point(aBaseRectangle.X + (aBaseRectangle.Width - aSize.Width) / 2, aBaseRectangle.Y);
					break;
				case ContentAlignment.TopRight:
					// Right alignment lines up the far edges: base (10,0,100,20) with width 30
					// gives x = 80. A size larger than the base gives a position before X, and
					// that position is not clamped.
					point = new Point(aBaseRectangle.X + aBaseRectangle.Width - aSize.Width, aBaseRectangle.Y);
					break;
				case ContentAlignment.MiddleLeft:
					point = new Point(aBaseRectangle.X, aBaseRectangle.Y + (aBaseRectangle.Height - aSize.Height) / 2);
					break;
				case ContentAlignment.MiddleCenter:
					// Negative differences truncate toward zero: base height 20 with size height
					// 25 gives Y + (-5)/2 = Y - 2.
					point = new Point(aBaseRectangle.X + (aBaseRectangle.Width - aSize.Width) / 2, aBaseRectangle.Y + (aBaseRectangle.Height - aSize.Height) / 2);
					break;
				case ContentAlignment.MiddleRight:
					point = new Point(aBaseRectangle.X + aBaseRectangle.Width - aSize.Width, aBaseRectangle.Y + (aBaseRectangle.Height - aSize.Height) / 2);
					break;
				case ContentAlignment.BottomLeft:
					point = new Point(aBaseRectangle.Left, aBaseRectangle.Y + aBaseRectangle.Height - aSize.Height);
					break;
				case ContentAlignment.BottomCenter:
					point = new Point(aBaseRectangle.X + (aBaseRectangle.Width - aSize.Width) / 2, aBaseRectangle.Y + aBaseRectangle.Height - aSize.Height);
					break;
				case ContentAlignment.BottomRight:
					point = new Point(aBaseRectangle.X + aBaseRectangle.Width - aSize.Width, aBaseRectangle.Y + aBaseRectangle.Height - aSize.Height);
					break;
				// Any value that is not one of the nine single alignments, such as a combination
				// of flags, throws.
				default:
					throw new InvalidOperationException();
			}

			return new Rectangle(point, aSize);
		}

		/// <summary>
		/// 指定フレームサイズとアライメントタイプの指定に基づくコンテンツの座標を取得します。
		/// </summary>
		/// <param name="aFrameBounds">フレームサイズ</param>
		/// <param name="aContentSize">コンテンツサイズ</param>
		/// <param name="anAlignmentKind">アライメントタイプ</param>
		/// <param name="isAllowOutSideLocation">外にはみ出ることを許可するかどうか</param>
		/// <returns>コンテンツの座標</returns>
		public static Point GetContentLocation(Rectangle aFrameBounds, Size aContentSize, ContentAlignment anAlignmentKind, bool isAllowOutSideLocation)
		{
			// x 軸方向の計算
			var x = 0;
			{
				// When the content is at least as wide as the frame, alignment is ignored: x is 0,
				// or with overflow allowed it is frame minus content, which lines up the right
				// edges. Frame 50 and content 80 give x = -30; equal widths give 0 either way.
				if (aFrameBounds.Width <= aContentSize.Width) {
					// 外にはみ出るかどうか
					if (isAllowOutSideLocation == false) {
						x = 0;
					} else {
						x = aFrameBounds.Width - aContentSize.Width;
					}
				} else {
					var widthDistance = aFrameBounds.Width - aContentSize.Width;
					switch (anAlignmentKind) {
						case ContentAlignment.TopLeft:
						case ContentAlignment.MiddleLeft:
						case ContentAlignment.BottomLeft:
							x = 0;
							break;
						case ContentAlignment.TopCenter:
						case ContentAlignment.MiddleCenter:
						case ContentAlignment.BottomCenter:
							// Centering truncates: a distance of 65 gives 32.
							x = widthDistance / 2;
							break;
						case ContentAlignment.TopRight:
						case ContentAlignment.MiddleRight:
						case ContentAlignment.BottomRight:
							x = widthDistance;
							// An alignment that matches no case leaves x at 0.
							break;
					}
				}
			}

			// y 軸方向の計算
			var y = 0;
			{
				// The vertical axis applies the same rules independently, so content that fits
				// horizontally but not vertically still aligns on x.
				if (aFrameBounds.Height <= aContentSize.Height) {
					// 外にはみ出るかどうか
					if (isAllowOutSideLocation == false) {
						y = 0;
					} else {
						y = aFrameBounds.Height - aContentSize.Height;
					}
				} else {
					var heightDistance = aFrameBounds.Height - aContentSize.Height;
					switch (anAlignmentKind) {
						case ContentAlignment.TopLeft:
						case ContentAlignment.TopCenter:
						case ContentAlignment.TopRight:
							y = 0;
							break;
						case ContentAlignment.MiddleLeft:
						case ContentAlignment.MiddleCenter:
						case ContentAlignment.MiddleRight:
							y = heightDistance / 2;
							break;
						case ContentAlignment.BottomLeft:
						case ContentAlignment.BottomCenter:
						case ContentAlignment.BottomRight:
							y = heightDistance;
							break;
					}
				}
			}

			// x and y are offsets inside the frame; adding the frame's X and Y makes them
			// absolute.
			return new Point(aFrameBounds.X + x, aFrameBounds.Y + y);
		}

		/// <summary>
		/// 移動範囲を取得します。
		/// </summary>
		/// <param name="anOldPoint">移動元座標</param>
		/// <param name="aNewPoint">移動先座標</param>
		/// <returns>移動範囲</returns>	
		public static Size GetMovedRangeSize(Point anOldPoint, Point aNewPoint)
		{
			// Moving from (10,20) to (4,25) gives (-6,5); the result is signed and not clamped.
			var x = aNewPoint.X - anOldPoint.X;
			var y = aNewPoint.Y - anOldPoint.Y;

			return new Size(x, y);
		}

		/// <summary>
		/// サイズとアライメントから座標情報を生成します。
		/// </summary>
		/// <param name="aSize">サイズ</param>
		/// <param name="anAlignment">アライメント</param>
		/// <returns>座標情報</returns>
		public static Point GetCordinatePoint(Size aSize, ContentAlignment anAlignment)
		{
			// TopLeft and any unmatched value keep (0,0).
			int x = 0, y = 0;
			switch (anAlignment) {
				case ContentAlignment.TopCenter:
					x = aSize.Width / 2;
					break;
				case ContentAlignment.TopRight:
					// Size(10,7) with MiddleRight gives (9,3).
					x = aSize.Width - 1;
					break;
				case ContentAlignment.MiddleLeft:
					y = aSize.Height / 2;
					break;
				case ContentAlignment.MiddleCenter:
					x = aSize.Width / 2;
					y = aSize.Height / 2;
					break;
				case ContentAlignment.MiddleRight:
					x = aSize.Width - 1;
					y = aSize.Height / 2;
					break;
				case ContentAlignment.BottomLeft:
					y = aSize.Height - 1;
					break;
				case ContentAlignment.BottomCenter:
					x = aSize.Width / 2;
					y = aSize.Height - 1;
					break;
				case ContentAlignment.BottomRight:
					x = aSize.Width - 1;
					y = aSize.Height - 1;
					break;
			}
			// A zero width gives -1 here and a negative width can give less; clamping keeps both
			// coordinates at 0 or above.
			if (x < 0) {
				x = 0;
			}
			if (y < 0) {
				y = 0;
			}

			return new Point(x, y);
		}

		/// <summary>
		/// スクリーン座標基準のコントロール座標を取得します。
		/// </summary>
		/// <param name="control">スクリーン座標基準とするコントロール情報</param>
		/// <returns>スクリーン座標基準のコントロール座標</returns>
		public static Point GetScreenPoint(Control control)
		{
			return new Point();
		}

		/// <summary>
		/// スクリーン座標基準で座標を指定し、コントロールのロケーションを設定します。
		/// </summary>
		/// <param name="aControl">コントロール座標を設定するコントロール情報</param>
		/// <param name="aPoint">スクリーン座標基準の座標情報</param>
		public static void SetLocationFromScreenPoint(Control aControl, Point aPoint)
		{
		}

		/// <summary>
		/// 対象となる複数のコントロールのスクリーン範囲を取得します。
		/// </summary>
		/// <param name="controls">対象となるコントロール情報の集まり</param>
		/// <returns>スクリーン範囲</returns>
		public static Rectangle GetScreenBounds(Control[] controls)
		{
			return new Rectangle();
		}
	}
}
