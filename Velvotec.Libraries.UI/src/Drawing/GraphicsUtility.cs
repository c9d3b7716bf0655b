using System;
using System.Drawing;
using System.Drawing.Text;
using Velvotec.Assertions;
using Windows.APIs.Gdi32;

namespace Velvotec.Libraries.UI.Drawing
{
	public static class GraphicsUtility
	{
		/// <summary>
		/// アンチエイリアスの指定に対応するSmoothingModeを取得します。
		/// </summary>
		/// <param name="isEnabledAntiAlias">アンチエイリアスの指定</param>
		/// <returns>SmoothingMode</returns>
		public static System.Drawing.Drawing2D.SmoothingMode GetSmoothingMode(bool isEnabledAntiAlias)
		{
			// Maps the antialias flag onto the GDI+ smoothing setting.
			if (isEnabledAntiAlias) {
				return System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			}

			return System.Drawing.Drawing2D.SmoothingMode.None;
		}

		public static TextRenderingHint GetTextRenderingHint(bool isEnabledAntiAlias)
		{
			// Without antialiasing, text is drawn with one bit per pixel, so glyph edges have no
			// blending.
			if (isEnabledAntiAlias) {
				return TextRenderingHint.AntiAlias;
			}

			return TextRenderingHint.SingleBitPerPixel;
		}

		/// <summary>
		/// デスクトップを指定サイズ・指定倍対応する形で Graphics オブジェクト情報にリサイズ描画します。
		/// </summary>
		/// <param name="aDestinationGraphics">Graphics オブジェクト情報</param>
		/// <param name="aDestinationSize">Graphics の描画サイズ</param>
		/// <param name="aTargetBound">ターゲットの座標枠サイズ</param>	
		/// <param name="aRatio">比率</param>
		public static void DrawDesktopWindow(Graphics aDestinationGraphics, Size aDestinationSize, Rectangle aTargetBound, float aRatio)
		{
			// A zero window handle makes Graphics.FromHwnd use the desktop, so the source is the
			// screen.
			DrawWindow(aDestinationGraphics, aDestinationSize, IntPtr.Zero, aTargetBound, aRatio);
		}

		/// <summary>
		/// 指定サイズ・指定色で破線状のグリッド線を描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aLineColor">線色</param>
		/// <param name="aLinePitch">線ピッチ</param>
		public static void DrawDottedGrid(Graphics aGraphics, Size aSize, System.Drawing.Color aLineColor, int aLinePitch)
		{
			var pen = new Pen(aLineColor, 1);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			// A dotted 1-pixel pen is built here and passed to the pen overload.
			DrawGrid(aGraphics, aSize, pen, aLinePitch);
		}

		/// <summary>
		/// 指定サイズ・指定色でグリッド線を描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aLineColor">線色</param>
		/// <param name="aLinePitch">線ピッチ</param>
		public static void DrawGrid(Graphics aGraphics, Size aSize, Color aLineColor, int aLinePitch)
		{
			DrawGrid(aGraphics, aSize, new Pen(aLineColor, 1), aLinePitch);
		}

		/// <summary>
		/// 指定サイズ・指定色でグリッド線を描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aLinePen">線のペン情報</param>
		/// <param name="aLinePitch">線ピッチ</param>
		public static void DrawGrid(Graphics aGraphics, Size aSize, Pen aLinePen, int aLinePitch)
		{
			if (aGraphics.IsNull()) {
				throw new ArgumentNullException("aGraphics");
			}
			if (aLinePitch.IsLessThanOrEqualTo(0)) {
				throw new ArgumentOutOfRangeException("aLinePitch", aLinePitch + "は0以下です。");
			}
			// A zero width or height draws nothing. The pitch and null checks still run first.
			if (aSize.Width == 0 || aSize.Height == 0) {
				return;
			}

			// This changes the caller's Graphics smoothing mode and does not restore it.
			aGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
			// Yのライン
			var i = aLinePitch;
			// Lines start at one pitch, not at 0, and stop before the size. The outer edges are
			// left for the frame. Example: pitch 10 and height 25 draw y = 10 and 20.
			for (i = aLinePitch; i < aSize.Height; i += aLinePitch) {
				aGraphics.DrawLine(aLinePen, 0, i, aSize.Width, i);
			}

			// Xのライン
			for (i = aLinePitch; i < aSize.Width; i += aLinePitch) {
				aGraphics.DrawLine(aLinePen, i, 0, i, aSize.Height);
			}
		}

		/// <summary>
		/// 指定サイズ・指定色で枠を描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aColor">色</param>
		public static void DrawFrame(this Graphics aGraphics, Size aSize, System.Drawing.Color aColor)
		{
			if (aGraphics.IsNull()) {
				throw new ArgumentNullException("aGraphics");
			}
			// Returns early only when both width and height are zero or negative.
			if (aSize.Width.IsLessThanOrEqualTo(0) && aSize.Height.IsLessThanOrEqualTo(0)) {
				return;
			}

			DrawFrame(aGraphics, aSize, new System.Drawing.Pen(aColor, 1));
		}

		/// <summary>
		/// 指定サイズ・描画色で枠を描画します。
		/// </summary>
		/// <param name="aTargetGraphics">描画対象の Graphicsオブジェクト情報</param>
		/// <param name="aSize">描画範囲</param>
		/// <param name="aPen">描画色</param>
		public static void DrawFrame(Graphics aTargetGraphics, Size aSize, Pen aPen)
		{
			if (aTargetGraphics.IsNull()) {
				throw new ArgumentNullException("aTargetGraphics");
			}
			if (aPen.IsNull()) {
				throw new ArgumentNullException("aPen");
			}

			// 内側に合わせて描画
			aPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
			var path = GraphicsPathUtility.CreateRectanglePath(aSize);
			aTargetGraphics.DrawPath(aPen, path);
		}

		/// <summary>
		/// 指定サイズ・角を隠す判定オプションを伴って角丸状の枠を描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		///  <param name="aPen">描画色</param>
		/// <param name="aRoundedWidth">角丸</param>
		public static void DrawRoundedFrame(Graphics aGraphics, Size aSize, Pen aPen, int aRoundedWidth)
		{
			DrawRoundedFrame(aGraphics, aSize, aPen, aRoundedWidth, CornerLocationFlags.All);
		}

		/// <summary>
		/// 指定サイズ・角を隠す判定オプションを伴って角丸状の枠を描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aPen">描画色</param>
		/// <param name="aRoundedWidth">角丸</param>
		/// <param name="anCornerLocationFlags">角を隠す</param>
		public static void DrawRoundedFrame(Graphics aGraphics, Size aSize, Pen aPen, int aRoundedWidth, CornerLocationFlags anCornerLocationFlags)
		{
			if (aGraphics.IsNull()) {
				throw new ArgumentNullException("aGraphics");
			}
			if (aPen.IsNull()) {
				throw new ArgumentNullException("aPen");
			}
			if (aRoundedWidth.IsNegative()) {
				throw new ArgumentOutOfRangeException("aRoundedWidth", aRoundedWidth + "はマイナスです。");
			}

			// The rounded path starts at (0, 0), and a zero radius or no corner flags gives a
			// plain rectangle frame.
			var path = GraphicsPathUtility.CreateRoundedRectanglePath(aSize, aRoundedWidth, anCornerLocationFlags);
			aGraphics.DrawPath(aPen, path);
		}

		/// <summary>
		/// ターゲットの座標枠サイズ・描画対象となるウィンドウのハンドル・指定サイズ・指定倍対応するかたちでGraphics オブジェクト情報に描画する。
		/// </summary>
		/// <param name="aDestinationGraphics">描画先の Graphics オブジェクト情報</param>
		/// <param name="aDestinationSize">Graphics の描画サイズ</param>
		/// <param name="aTargetWindowHandle">対象となるウィンドウのハンドル</param>
		/// <param name="aTargetBound">ターゲットの座標枠サイズ</param>	
		/// <param name="aRatio">比率</param>
		public static void DrawWindow(Graphics aDestinationGraphics, Size aDestinationSize, IntPtr aTargetWindowHandle, Rectangle aTargetBound, float aRatio)
		{
			if (aDestinationGraphics.IsNull()) {
				throw new ArgumentNullException("aDestinationGraphics");
			}

			// The source device context comes from aTargetWindowHandle, and the destination comes
			// from the caller's Graphics.
			using (var destinationGraphics = Graphics.FromHwnd(aTargetWindowHandle)) {
				IntPtr targetDc = destinationGraphics.GetHdc();
				IntPtr destinationDc = aDestinationGraphics.GetHdc();

				try {
					// StretchBlt scales the aTargetBound area of the source to fill
					// aDestinationSize, starting at (0, 0) on the destination.
					Gdi32Api.StretchBlt(
						destinationDc, 0, 0, aDestinationSize.Width, aDestinationSize.Height,
						targetDc, aTargetBound.X, aTargetBound.Y, aTargetBound.Width, aTargetBound.Height,
						RasterOperationKind.SourceCopy);
				} finally {
					// Both HDCs are released even if the copy fails. The caller's Graphics cannot
					// be used for drawing while its HDC is held.
					aDestinationGraphics.ReleaseHdc(destinationDc);
					destinationGraphics.ReleaseHdc(targetDc);
				}
			}
		}

		/// <summary>
		/// 指定サイズ・描画色で矩形を塗りつぶす。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aBrush">ブラシ</param>
		public static void Fill(this Graphics aGraphics, Size aSize, Brush aBrush)
		{
			if (aGraphics.IsNull()) {
				throw new ArgumentNullException("aGraphics");
			}
			if (aBrush.IsNull()) {
				throw new ArgumentNullException("aBrush");
			}
			// A zero width or height skips the fill after the null checks.
			if (aSize.Width == 0 || aSize.Height == 0) {
				return;
			}

			aGraphics.FillRectangle(aBrush, 0, 0, aSize.Width, aSize.Height);
		}

		/// <summary>
		/// 指定サイズ・描画色で矩形を塗りつぶす。
		/// </summary>
		/// <param name="aTargetGraphics">描画対象の Graphicsオブジェクト情報</param>
		/// <param name="aSize">描画範囲</param>
		/// <param name="aColor">描画色</param>
		public static void Fill(Graphics aTargetGraphics, Size aSize, Color aColor)
		{
			Fill(aTargetGraphics, aSize, new SolidBrush(aColor));
		}

		/// <summary>
		/// 指定サイズ・指定色で枠を伴って破線状のグリッドを背景塗りつぶしで描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aLineColor">線色</param>
		/// <param name="aFrameColor">枠色</param>
		/// <param name="aBackgroundColor">背景色</param>
		/// <param name="aLinePitch">線ピッチ</param>
		public static void FillDottedGrid(Graphics aGraphics, Size aSize, System.Drawing.Color aLineColor, System.Drawing.Color aFrameColor, System.Drawing.Color aBackgroundColor, int aLinePitch)
		{
			var pen = new Pen(aLineColor, 1);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			FillGrid(aGraphics, aSize, pen, new Pen(aFrameColor, 1), new SolidBrush(aBackgroundColor), aLinePitch);
		}

		/// <summary>
		/// 指定サイズ・指定色で枠を伴って破線状のグリッドを背景塗りつぶしで描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aMainLineColor">主線色</param>
		/// <param name="aSubLineColor">副線色</param>
		/// <param name="aFrameColor">枠色</param>
		/// <param name="aBackgroundColor">背景色</param>
		/// <param name="aMainLinePitch">主線ピッチ</param>
		/// <param name="aSubLinePitch">副線ピッチ</param>
		public static void FillDottedGrid(Graphics aGraphics, Size aSize, System.Drawing.Color aMainLineColor, System.Drawing.Color aSubLineColor, System.Drawing.Color aFrameColor, System.Drawing.Color aBackgroundColor, int aMainLinePitch, int aSubLinePitch)
		{
			// Drawing order sets the layering: background first, sub lines, then main lines over
			// them, then the frame on top.
			Fill(aGraphics, aSize, aBackgroundColor);
			DrawDottedGrid(aGraphics, aSize, aSubLineColor, aSubLinePitch);
			DrawDottedGrid(aGraphics, aSize, aMainLineColor, aMainLinePitch);
			DrawFrame(aGraphics, aSize, aFrameColor);
		}

		/// <summary>
		/// 指定サイズ・指定色で枠を伴ってグリッドを背景塗りつぶしで描画します。
		/// </summary>
		/// <param name="aGraphics">描画対象の Graphics オブジェクト情報</param>
		/// <param name="aSize">サイズ</param>
		/// <param name="aLinePen">グリッド線に関するペン情報</param>
		/// <param name="aFramePen">枠線に関するペン情報</param>
		/// <param name="aBackgroundBrush">背景色</param>
		/// <param name="aLinePitch">線ピッチ</param>
		public static void FillGrid(Graphics aGraphics, Size aSize, Pen aLinePen, Pen aFramePen, Brush aBackgroundBrush, int aLinePitch)
		{
			if (aGraphics.IsNull()) {
				throw new ArgumentNullException("aGraphics");
			}
			if (aLinePen.IsNull()) {
				throw new ArgumentNullException("aLinePen");
			}
			if (aFramePen.IsNull()) {
				throw new ArgumentNullException("aFramePen");
			}
			if (aBackgroundBrush.IsNull()) {
				throw new ArgumentNullException("aBackgroundBrush");
			}
			if (aLinePitch.IsLessThanOrEqualTo(0)) {
				throw new ArgumentOutOfRangeException("aLinePitch", aLinePitch + "は0以下です。");
			}

			// Drawing order sets the layering: background, then grid, then frame last so the edge
			// lines stay visible.
			Fill(aGraphics, aSize, aBackgroundBrush);
			DrawGrid(aGraphics, aSize, aLinePen, aLinePitch);
			DrawFrame(aGraphics, aSize, aFramePen);
		}
	}
}
