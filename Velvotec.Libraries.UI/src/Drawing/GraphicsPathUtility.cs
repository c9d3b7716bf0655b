/*
 * Builds GDI+ GraphicsPath, Matrix and Region objects from rectangles, bitmaps and existing paths,
 * for use as drawing outlines and hit areas. Size overloads anchor the shape at (0,0) and forward
 * to the Rectangle overloads. Outline paths end one pixel before Right and Bottom, and the
 * Rectangle overload of CreateRegion grows one pixel past them, so both agree on which pixels a
 * 1-pixel outline covers. Transform and Translate change the caller's path in place with a matrix
 * from CreateMatrix.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Velvotec.Assertions;

namespace Velvotec.Libraries.UI.Drawing
{
	/// <summary>
	/// GraphicsPathを処理するユーティリティクラスです。
	/// </summary>
	public static class GraphicsPathUtility
	{
		/// <summary>
		/// 指定したバウンドサイズとバウンドオブジェクトロケーションに対応する矩形のパス情報を生成します。
		/// </summary>
		/// <param name="aSize">バウンドサイズ</param>
		/// <returns>パス情報</returns>
		public static GraphicsPath CreateRectanglePath(Size aSize)
		{
			return CreateRectanglePath(new Rectangle(new Point(0, 0), aSize));
		}

		/// <summary>
		/// 矩形のパス情報を生成します。
		/// </summary>
		/// <param name="aRectangle">矩形に関する情報を取得または設定します。</param>
		/// <returns>パス情報</returns>
		public static GraphicsPath CreateRectanglePath(Rectangle aRectangle)
		{
			var result = new GraphicsPath();
			// A zero or negative width or height yields an empty path instead of an inverted
			// rectangle.
			if (aRectangle.Width <= 0 || aRectangle.Height <= 0) {
				return result;
			}

			// Width and height are reduced by one so a 1-pixel pen lands on the last pixel column
			// and row: Size(10,5) gives a rectangle from (0,0) to (9,4).
			result.AddRectangle(new Rectangle(aRectangle.Location, new Size(aRectangle.Width - 1, aRectangle.Height - 1)));
			result.CloseFigure();

			return result;
		}

		/// <summary>
		/// 指定サイズの矩形のパス情報を生成します。角の丸み制御が可能です。
		/// </summary>
		/// <param name="aSize">サイズ</param>
		/// <param name="aRoundRadius">角丸の半径</param>
		/// <param name="aCornerLocationFlags">丸める角</param>
		/// <returns>パス情報</returns>
		public static GraphicsPath CreateRoundedRectanglePath(Size aSize, int aRoundRadius, CornerLocationFlags aCornerLocationFlags)
		{
			return CreateRoundedRectanglePath(new Rectangle(new Point(0, 0), aSize), aRoundRadius, aCornerLocationFlags);
		}

		/// <summary>
		/// 矩形のパス情報を生成します。角の丸み制御が可能です。
		/// なお、各角の座標については、完全な矩形になるように制御しています。
		/// </summary>
		/// <param name="aRectangle">矩形</param>
		/// <param name="aRoundRadius">角丸の半径</param>
		/// <param name="aCornerLocationFlags">丸める角</param>
		/// <returns>パス情報</returns>
		public static GraphicsPath CreateRoundedRectanglePath(Rectangle aRectangle, int aRoundRadius, CornerLocationFlags aCornerLocationFlags)
		{
			if (aRoundRadius.IsNegative()) {
				throw new ArgumentOutOfRangeException("aRoundRadius", aRoundRadius + "はマイナスです。");
			}

			var result = new GraphicsPath();
			if (aRectangle.Width == 0 || aRectangle.Height == 0) {
				return result;
			}
			if (aRoundRadius == 0 || aCornerLocationFlags == CornerLocationFlags.None) {
				return CreateRectanglePath(aRectangle);
			}

			int top = aRectangle.Y;
			int left = aRectangle.X;
			// right and bottom are the last pixel coordinates, matching CreateRectanglePath;
			// arcRadius is the side of each arc's bounding square, that is, the diameter.
			int right = aRectangle.Right - 1;
			int bottom = aRectangle.Bottom - 1;
			int arcRadius = aRoundRadius * 2;

			// Corners are built clockwise from top-left, and the flags are tested bitwise so any
			// combination can be rounded. With (0,0,100,50) and radius 5: right 99, bottom 49,
			// top-left arc box (0,0,10,10), line to (94,0), top-right arc box (89,0,10,10).
			if ((aCornerLocationFlags & CornerLocationFlags.TopLeft) != 0) {
				result.AddArc(left, top, arcRadius, arcRadius, 180, 90);
			} else {
				// A zero-length line at the square corner gives the following GetLastPoint calls a
				// point to start from.
				result.AddLine(left, top, left, top);
			}

			if ((aCornerLocationFlags & CornerLocationFlags.TopRight) != 0) {
				result.AddLine(result.GetLastPoint(), new PointF(right - aRoundRadius, top));
				result.AddArc(result.GetLastPoint().X - aRoundRadius, top, arcRadius, arcRadius, 270, 90);
			} else {
				result.AddLine(result.GetLastPoint(), new PointF(right, top));
			}

			if ((aCornerLocationFlags & CornerLocationFlags.BottomRight) != 0) {
				result.AddLine(result.GetLastPoint(), new PointF(right, bottom - aRoundRadius));
				result.AddArc(right - arcRadius, bottom - arcRadius, arcRadius, arcRadius, 0, 90);
			} else {
				result.AddLine(result.GetLastPoint(), new PointF(right, bottom));
			}

			if ((aCornerLocationFlags & CornerLocationFlags.BottomLeft) != 0) {
				result.AddLine(result.GetLastPoint(), new PointF(left + arcRadius, bottom));
				result.AddArc(left, bottom - arcRadius, arcRadius, arcRadius, 90, 90);
			} else {
				result.AddLine(result.GetLastPoint(), new PointF(left, bottom));
			}

			result.CloseFigure();

			return result;
		}

		/// <summary>
		/// グラデーションパターンに関するパス情報を生成します。
		/// </summary>
		/// <param name="aBounds">矩形に関する情報を取得または設定します。</param>
		/// <returns>パス情報</returns>
		public static GraphicsPath CreateGradientPatternPath(Rectangle aBounds)
		{
			var result = new GraphicsPath();
			if (aBounds.Width == 0 || aBounds.Height == 0) {
				return result;
			}

			int left = aBounds.X;
			int top = aBounds.Y;
			int right = aBounds.Right;
			int bottom = aBounds.Bottom;
			// Midpoints use integer division: bounds (0,0,10,7) give centerX 5 and centerY 3.
			int centerX = aBounds.X + aBounds.Width / 2;
			int centerY = aBounds.Y + aBounds.Height / 2;

			// パスを生成する
			result.AddLines(new Point[] {
				new Point(left, top),
				new Point(centerX, top),
				new Point(right, top),
				new Point(right, centerY),
				new Point(right, bottom),
				new Point(centerX, bottom),
				new Point(left, bottom),
				new Point(left, centerY)
			});

			return result;
		}

		/// <summary>
		/// Bitmapオブジェクトの指定色で参照されるグラフィック形状のパスを生成します。
		/// </summary>
		/// <param name="aBitmap">参照するBitmapオブジェクトを取得または設定します。</param>
		/// <param name="aPathColor">参照するパス色を取得または設定します。</param>
		/// <returns>パス情報</returns>
		public static GraphicsPath CreatePathByColor(Bitmap aBitmap, Color aPathColor)
		{
			if (aBitmap == null) {
				throw new ArgumentNullException("aBitmap");
			}

			// Each row is scanned left to right, and every run of adjacent pixels whose color
			// differs from aPathColor becomes a rectangle one pixel high, so pixels equal to
			// aPathColor are left out of the path.
			var result = new GraphicsPath();

			var tempX = 0;

			for (int y = 0; y < aBitmap.Height; y++) {
				tempX = 0;
				for (int x = 0; x < aBitmap.Width; x++) {
					if (aBitmap.GetPixel(x, y) == aPathColor) {
						continue;
					}

					tempX = x;
					int i = x;
					// The inner loop stops at the first aPathColor pixel or at Width: a row of
					// width 8 with aPathColor only at x=3 gives runs (0,y,3,1) and (4,y,4,1).
					for (i = tempX; i < aBitmap.Width; i++) {
						if (aBitmap.GetPixel(i, y) == aPathColor) {
							break;
						}
					}

					result.AddRectangle(new Rectangle(tempX, y, i - tempX, 1));
					// The outer loop's increment then skips the pixel that ended the run.
					x = i;
				}
			}

			return result;
		}

		/// <summary>
		/// 行列演算を行い、グラフィック形状のパスを変形します。
		/// </summary>
		/// <param name="aPath">変形の対象</param>
		/// <param name="aTranslateOffset">移動距離</param>
		/// <param name="aRotateAngle">回転角</param>
		/// <param name="aScalX">X方向の拡大縮小を表現します。</param>
		/// <param name="aScalY">Y方向の拡大縮小を表現します。</param>
		public static void Transform(GraphicsPath aPath, Point aTranslateOffset, float aRotateAngle, float aScalX, float aScalY)
		{
			if (aPath == null) {
				throw new ArgumentNullException("aPath");
			}
			// The matrix is applied in place, so the caller's path is modified.
			aPath.Transform(CreateMatrix(aTranslateOffset, aRotateAngle, aScalX, aScalY));
		}

		/// <summary>
		/// パスに相対位置移動の変形を行います。
		/// </summary>
		/// <param name="aPath">GraphicsPathオブジェクトを取得または設定します。</param>
		/// <param name="aX">x 座標を取得または設定します。</param>
		/// <param name="aY">y 座標を取得または設定します。</param>
		public static void Translate(GraphicsPath aPath, int aX, int aY)
		{
			Translate(aPath, new Point(aX, aY));
		}

		/// <summary>
		/// パスに相対位置移動の変形を行います。
		/// </summary>
		/// <param name="aPath">GraphicsPathオブジェクトを取得または設定します。</param>
		/// <param name="aTranslateOffset">Point構造体を取得または設定します。</param>
		public static void Translate(GraphicsPath aPath, Point aTranslateOffset)
		{
			if (aPath.IsNull()) {
				throw new ArgumentNullException("aPath");
			}

			aPath.Transform(CreateMatrix(aTranslateOffset, 0, 1, 1));
		}

		/// <summary>
		/// 指定した移動距離、回転角、および拡大縮小の倍率を表す行列演算用 Matrix オブジェクト情報を生成します。
		/// </summary>
		/// <param name="aTranslateOffset">移動距離</param>
		/// <param name="aRotateAngle">回転角</param>
		/// <param name="aScalX">X方向の拡大縮小を表現します。</param>
		/// <param name="aScalY">Y方向の拡大縮小を表現します。</param>
		/// <returns>行列演算用 Matrix オブジェクト情報</returns>
		public static Matrix CreateMatrix(Point aTranslateOffset, float aRotateAngle, float aScalX, float aScalY)
		{
			var result = new Matrix();

			// Matrix methods prepend by default, so points are scaled first, then rotated by
			// aRotateAngle degrees about the origin, then translated; with angle 0, scale 2 and
			// offset (10,0), (1,0) becomes (12,0).
			result.Translate(aTranslateOffset.X, aTranslateOffset.Y);
			result.Rotate(aRotateAngle);
			result.Scale(aScalX, aScalY);

			return result;
		}

		/// <summary>
		/// 矩形範囲の画像に対する Region オブジェクト情報を生成します。
		/// </summary>
		/// <param name="aRectangle">矩形に関する情報を取得または設定します。</param>
		/// <returns>矩形範囲の画像に対する Region オブジェクト情報</returns>
		public static Region CreateRegion(Rectangle aRectangle)
		{
			// Growing by one matches the pixels a 1-pixel outline covers: Rectangle(0,0,9,4) gives
			// a 10×5 region, the same area as CreateRectanglePath(new Size(10,5)).
			return new Region(new Rectangle(aRectangle.Location, new Size(aRectangle.Width + 1, aRectangle.Height + 1)));
		}

		/// <summary>
		/// パス情報の画像に対する Region オブジェクト情報を生成します。
		/// </summary>
		/// <param name="aPath">GraphicsPathオブジェクトを取得または設定します。</param>
		/// <returns>パス情報の画像に対する Region オブジェクト情報</returns>
		public static Region CreateRegion(GraphicsPath aPath)
		{
			if (aPath == null) {
				throw new ArgumentNullException("aPath");
			}

			// A parameterless Region is infinite in GDI+, not empty.
			if (aPath.PathData.Points.GetLength(0) == 0) {
				return new Region();
			}

			// 内側
			var graphicsPath1 = (GraphicsPath)aPath.Clone();
			// Working on clones leaves the caller's path unchanged; Flatten turns curves into line
			// segments before the region and Widen steps.
			graphicsPath1.Flatten();

			var result = new Region(graphicsPath1);

			// 枠
			var graphicsPath2 = (GraphicsPath)aPath.Clone();
			graphicsPath2.Flatten();

			using (var pen = new Pen(Color.Black, 1)) {
				pen.Alignment = PenAlignment.Center;
				graphicsPath2.Widen(pen);
			}

			// The union adds the part of a centered 1-pixel stroke that lies outside the figure,
			// so the region covers its boundary pixels as well as the interior.
			result.Union(graphicsPath2);

			return result;
		}

		/// <summary>
		/// パスを幅 2 のペンで拡幅し、最初のサブパスを取り出したパス情報を生成します。
		/// </summary>
		/// <param name="aPath">GraphicsPathオブジェクトを取得または設定します。</param>
		/// <returns>拡幅したパス情報</returns>
		public static GraphicsPath CreateWrapPath(GraphicsPath aPath)
		{
			if (aPath.IsNull()) {
				throw new ArgumentNullException("aPath");
			}

			if (aPath.PathData.Points.GetLength(0) == 0) {
				// An empty path comes back as the same instance, not a copy.
				return aPath;
			}

			var result = (GraphicsPath)aPath.Clone();
			result.Flatten();

			using (var pen = new Pen(Color.Black, 2)) {
				pen.Alignment = PenAlignment.Center;
				// Widen replaces the path with the outline of a 2-pixel stroke centered on the
				// original edges.
				result.Widen(pen);
			}

			var iter = new GraphicsPathIterator(result);
			{
				bool isClosed;
				// NextSubpath copies the iterator's first subpath into result, so only that figure
				// of the widened outline is returned.
				iter.NextSubpath(result, out isClosed);
				return result;
			}
		}

		/// <summary>
		/// 曲線用のインラインパスを生成します。
		/// </summary>
		/// <param name="aPath">GraphicsPathオブジェクトを取得または設定します。</param>
		/// <returns>インラインのパス情報</returns>
		public static GraphicsPath CreateInlinePathForCurved(GraphicsPath aPath)
		{
			if (aPath.IsNull()) {
				throw new ArgumentNullException("aPath");
			}

			if (aPath.PathData.Points.GetLength(0) == 0) {
				return aPath;
			}

			var result = (GraphicsPath)aPath.Clone();
			result.Flatten();

			using (var pen = new Pen(Color.Black, 2)) {
				pen.Alignment = PenAlignment.Center;
				result.Widen(pen);
			}

			var iter = new GraphicsPathIterator(result);
			{
				bool isClosed;
				iter.NextSubpath(result, out isClosed);
				// The second call replaces result with the next subpath, so this returns the
				// second figure of the widened outline where CreateWrapPath returns the first.
				iter.NextSubpath(result, out isClosed);
				return result;
			}
		}

		/// <summary>
		/// 矩形用のインラインパスを生成します。
		/// </summary>
		/// <param name="aPath">GraphicsPathオブジェクトを取得または設定します。</param>
		/// <returns>インラインのパス情報</returns>
		public static GraphicsPath CreateInlinePathForRectangle(GraphicsPath aPath)
		{
			if (aPath.IsNull()) {
				throw new ArgumentNullException("aPath");
			}
			if (aPath.PathPoints.GetLength(0) == 0) {
				return aPath;
			}

			var result = new GraphicsPath();
			var bounds = aPath.GetBounds();
			// Inflate(-1,-1) moves each side inward by one, so bounds (0,0,9,4) become (1,1,7,2);
			// only the bounding box of aPath is used, not its shape.
			bounds.Inflate(-1, -1);
			result.AddRectangle(bounds);
			result.CloseFigure();

			return result;
		}
	}
}
