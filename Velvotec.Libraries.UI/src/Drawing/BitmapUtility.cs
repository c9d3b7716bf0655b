/*
 * Builds System.Drawing bitmaps from color-map text, color-name grids, color grids, dot masks,
 * solid colors and screen regions, and also turns a bitmap back into color-name text, draws onto
 * existing images, resizes and saves to a temporary file. The text and name-grid overloads of
 * CreateBitmap convert their input through ColorUtility into a Color[,] and pass it to the
 * Color[,] overload. Single-line text goes to CreateLineBitmap instead. Two-dimensional arrays are
 * indexed [row, column], while SetPixel and GetPixel take (x, y), so each pixel access passes
 * column first. Create methods return new bitmaps that the caller owns, while DrawDots, DrawFrame
 * and Fill change the image passed in; the class keeps no state between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics.Contracts;

namespace Velvotec.Libraries.UI.Drawing
{
    /// <summary>
    /// ビットマップに関するメソッドを備えたクラスです。
    /// </summary>
    public static class BitmapUtility
    {
        /// <summary>
        /// 画像フォーマットのテキストから、ビットマップを作成します。
        /// </summary>
        /// <param name="aColorMapText">画像フォーマットのテキスト。</param>
        /// <returns>作成されたビットマップ。</returns>
        /// <exception cref="ArgumentException">aColorMapTextが前提条件を満たしていません。</exception>
        public static Bitmap CreateBitmap(String aColorMapText)
        {
            #region 前提条件
            // The IsNullOrEmpty extension rejects the text with an ArgumentException, before any
            // parsing happens.
            if (aColorMapText.IsNullOrEmpty())
            {
                throw new ArgumentException(aColorMapText.String() + "です。", "aColorMapText");
            }
            #endregion
            // Text that is a single line produces a bitmap one pixel high; text with several lines
            // is parsed into a two-dimensional map whose first dimension is rows.
            if (aColorMapText.IsSingleLine())
            {
                return CreateLineBitmap(ColorUtility.CreateColorLineMapFromText(aColorMapText));
            }
            else
            {
                return CreateBitmap(ColorUtility.CreateColorMapFromText(aColorMapText));
            }
        }

        /// <summary>
        /// 色名のマップから、ビットマップを作成します。
        /// </summary>
        /// <param name="aColorNameMap">色名のマップ。</param>
        /// <returns>作成されたビットマップ。</returns>
        public static Bitmap CreateBitmap(String[,] aColorNameMap)
        {
            #region 前提条件
            if (aColorNameMap.Rank.IsNot(2))
            {
                throw new ArgumentOutOfRangeException("aColorNameMap", aColorNameMap.Rank + "は2ではありません。");
            }
            #endregion
            // Dimension 0 is the row count (height) and dimension 1 is the column count (width),
            // so a [3, 5] name grid becomes a color grid for a 5 by 3 bitmap.
            var colorMap = new Color[aColorNameMap.GetLength(0), aColorNameMap.GetLength(1)];
            var width = colorMap.GetLength(1);
            var height = colorMap.GetLength(0);
            for(Int32 row = 0; row < height; row++)
            {
                for(Int32 column = 0; column < width; column++)
                {
                    // Each cell is converted independently from its shortened color-name form, so
                    // the result has exactly the shape of the input grid.
                    colorMap[row, column] = ColorUtility.GetColorFromOmmitedName(aColorNameMap[row, column]);
                }
            }
            return CreateBitmap(colorMap);
        }

        /// <summary>
        /// 色のマップから、ビットマップを作成します。
        /// </summary>
        /// <param name="aColorMap">色のマップ。</param>
        /// <returns>作成されたビットマップ。</returns>
        public static Bitmap CreateBitmap(Color[,] aColorMap)
        {
            #region 前提条件
            if (aColorMap.Rank.IsNot(2))
            {
                throw new ArgumentOutOfRangeException("aColorMap", aColorMap.Rank + "は2ではありません。");
            }
            #endregion
            var width = aColorMap.GetLength(1);
            var height = aColorMap.GetLength(0);
            // A grid with zero rows or zero columns gives a zero dimension here, and the Bitmap
            // constructor throws for that; the new bitmap uses the default 32bpp ARGB format.
            var bitmap = new Bitmap(width, height);
            for (Int32 row = 0; row < height; row++)
            {
                for (Int32 column = 0; column < width; column++)
                {
                    // SetPixel takes x before y, which is why the column index comes first
                    // although the array is indexed by row first.
                    bitmap.SetPixel(column, row, aColorMap[row, column]);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// 指定された色から、１ｘlength(ピクセル)のビットマップを作成します。
        /// </summary>
        /// <param name="aLineColors">ビットマップを作成する色の並び。</param>
        /// <returns>作成されたビットマップ。</returns>
        public static Bitmap CreateLineBitmap(Color[] aLineColors)
        {
            #region 前提条件
            if(aLineColors.Rank.IsNot(1))
            {
                throw new ArgumentOutOfRangeException("aLineColors", aLineColors.Rank + "は1ではありません。");
            }
            #endregion
            // The bitmap is as wide as the array and one pixel high, so four colors give a 4 by 1
            // bitmap with color i at x = i.
            var bitmap = new Bitmap(aLineColors.GetLength(0), 1);
            for (Int32 index = 0; index < aLineColors.GetLength(0); index++)
            {
                bitmap.SetPixel(index, 0, aLineColors[index]);
            }
            return bitmap;
        }

        /// <summary>
        /// ビットマップから、色名のテキストを作成します。
        /// </summary>
        /// <param name="aBitmap">色名のテキストを作成するビットマップです。</param>
        /// <returns>作成された色名のテキスト。</returns>
        /// <exception cref="ArgumentNullException">aBitmapがnullです。</exception>
        public static String CreateColorNameMapText(Bitmap aBitmap)
        {
            #region 前提条件
            if(aBitmap.IsNull())
            {
                throw new ArgumentNullException("aBitmap");
            }
            #endregion
            // A bitmap without pixels gives an empty string instead of running the row loop.
            if(aBitmap.Width <= 0 || aBitmap.Height <= 0)
            {
                return String.Empty;
            }
            var builder = new System.Text.StringBuilder();
            for (Int32 row = 0; row < aBitmap.Height; row++)
            {
                for(Int32 column = 0; column < aBitmap.Width; column++)
                {
                    var pixel = aBitmap.GetPixel(column, row);
                    // Every name is followed by a space, including the last one in the row; the
                    // next step removes that trailing space.
                    builder.Append(pixel.GetOmmitedColorName() + " ");
                }
                // The builder is rebuilt from all of its current text minus the final character,
                // which drops the trailing space of the row just finished; this is valid because
                // the width check guarantees each row added at least one name. The rebuild copies
                // all earlier rows too, so the cost grows with the number of rows.
                builder = new System.Text.StringBuilder(builder.ToString(0, builder.Length - 1));
                builder.AppendLine();
            }
            if(builder.Length == 0)
            {
                return builder.ToString();
            }
            // Only the last line ending is cut off, so a 2 by 2 bitmap yields two lines of two
            // space-separated names with no newline after the second line.
            return builder.ToString(0, builder.Length - Environment.NewLine.Length);
        }

        /// <summary>
        /// デスクトップのビットマップを作成します。
        /// </summary>
        /// <param name="aRectangle">作成するデスクトップのビットマップの領域。</param>
        /// <returns>作成されたデスクトップのビットマップ。</returns>
        public static Bitmap CreatePrimaryScreenBitmap(Rectangle aRectangle)
        {
            var image = new Bitmap(aRectangle.Width, aRectangle.Height);
            // The Graphics is disposed before the bitmap is returned, so the caller receives only
            // the bitmap holding the drawn desktop region, sized to the requested rectangle.
            using (var graphics = Graphics.FromImage(image))
            {
                GraphicsUtility.DrawDesktopWindow(graphics, image.Size, aRectangle, 1f);
            }
            return image;
        }

        /// <summary>
        /// 白黒ビットマップを作成します。
        /// </summary>
        /// <param name="aSize">作成する白黒ビットマップのサイズ。</param>
        /// <param name="aColor">作成する白黒ビットマップの四角の色。</param>
        /// <returns>作成された白黒ビットマップ。</returns>
        public static Bitmap CreateMonochromeBitmap(Size aSize, Color aColor)
        {
            var image = new Bitmap(aSize.Width, aSize.Height);
            using (var graphics = Graphics.FromImage(image))
            {
                // The rectangle covers the whole image, so every pixel ends up in aColor, with
                // that color's alpha applied over the new transparent bitmap.
                graphics.FillRectangle(new SolidBrush(aColor), 0, 0, image.Width, image.Height);
            }
            return image;
        }

        /// <summary>
        /// ドットのビットマップを描画します。
        /// </summary>
        /// <param name="aDotMap">描画するドットのマップ。</param>
        /// <param name="aDotColor">描画するドットの色。</param>
        /// <returns>作成されたドットのビットマップ。</returns>
        /// <exception cref="ArgumentOutOfRangeException">aDotMapが前提条件を満たしていません。</exception>
        public static Bitmap CreateDotBitmap(Int32[,] aDotMap, Color aDotColor)
        {
            #region 前提条件
            if(aDotMap.Rank.IsNot(2))
            {
                throw new ArgumentOutOfRangeException("aDotMap", "Rankは" + aDotMap.Rank + "で2ではありません。");
            }
            if(aDotColor.IsNull())
            {
                throw new ArgumentNullException("aDotColor");
            }
            #endregion

            var width = aDotMap.GetLength(1);
            var height = aDotMap.GetLength(0);
            var image = new Bitmap(width, height);
            // Color.Empty is compared with ==, which also compares the named state, so a color
            // built as Color.FromArgb(0, 0, 0, 0) still goes through the loop; with Color.Empty
            // the new bitmap comes back with no pixels set.
            if(aDotColor == Color.Empty)
            {
                return image;
            }
            for (Int32 row = 0; row < height; row++)
            {
                for (Int32 column = 0; column < width; column++)
                {
                    // Only cells that equal exactly 1 are painted; 0, 2, -1 and every other value
                    // leave the pixel as it was in the new bitmap.
                    if (aDotMap[row, column] == 1)
                    {
                        image.SetPixel(column, row, aDotColor);
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// ビットマップに、ドットの色マップを描画します。
        /// 空の色も書かれます。
        /// </summary>
        /// <param name="aBitmap">ドットの色マップを描画するビットマップ。</param>
        /// <param name="aColorMap">描画するドットの色マップ。</param>
        /// <exception cref="ArgumentNullException">aBitmapがnullです。</exception>
        public static void DrawDots(Bitmap aBitmap, Color[,] aColorMap)
        {
            // This overload passes true, so Color.Empty cells overwrite the target pixel as well.
            BitmapUtility.DrawDots(aBitmap, aColorMap, true);
        }

        /// <summary>
        /// ビットマップに、ドットの色マップを描画します。
        /// </summary>
        /// <param name="aBitmap">ドットの色マップを描画するビットマップ。</param>
        /// <param name="aColorMap">描画するドットの色マップ。</param>
        /// <param name="isDrawEmptyColor">空の色を書くか。</param>
        /// <exception cref="ArgumentNullException">aBitmapがnullです。</exception>
        public static void DrawDots(Bitmap aBitmap, Color[,] aColorMap, Boolean isDrawEmptyColor)
        {
            #region 前提条件
            if(aBitmap.IsNull())
            {
                throw new ArgumentNullException("aBitmap");
            }
            if(aColorMap.Rank.IsNot(2))
            {
                throw new ArgumentOutOfRangeException("aColorMap", "Rankは" + aColorMap.Rank + "で2ではありません。");
            }
            #endregion

            var width = aColorMap.GetLength(1);
            var height = aColorMap.GetLength(0);
            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    var pixel = aColorMap[row, column];
                    // When the flag is true every cell is written, and a Color.Empty cell becomes
                    // ARGB 0, a fully transparent pixel; when it is false, Empty cells keep the
                    // pixel already in the bitmap. The bitmap must be at least as large as the
                    // map, because SetPixel throws ArgumentOutOfRangeException outside the image.
                    if(isDrawEmptyColor)
                    {
                        aBitmap.SetPixel(column, row, aColorMap[row, column]); 
                    }
                    else if(!pixel.IsEqual(Color.Empty))
                    {
                        aBitmap.SetPixel(column, row, aColorMap[row, column]);
                    }
                }
            }
        }

        /// <summary>
        /// 画像の枠を描画します。
        /// </summary>
        /// <param name="aTargetImage">対象の画像。</param>
        /// <param name="aColor">画像の枠の色。</param>
        /// <exception cref="ArgumentNullException">aTargetImageがnullです。</exception>
        public static void DrawFrame(Image aTargetImage, Color aColor)
        {
            #region 前提条件
            if(aTargetImage.IsNull())
            {
                throw new ArgumentNullException("aTargetImage");
            }
            #endregion

            //ダブルバッファリング描画のためのオブジェクトを取得する
            var bufferedGraphicsContext = BufferedGraphicsManager.Current;
            //VRAM用のオブジェクトを生成する
            using (var bufferedGraphics =
                bufferedGraphicsContext.Allocate(Graphics.FromImage(aTargetImage),
                    new Rectangle(0, 0, aTargetImage.Width, aTargetImage.Height)))
            {
                //VRAMに描画する（表示はしない）
                bufferedGraphics.Graphics.DrawFrame(aTargetImage.Size, aColor);
                //VRAM上のデータを画面描画する
                bufferedGraphics.Render();
            }
        }

        /// <summary>
        /// 指定した対象の画像を、指定した色で塗りつぶします。
        /// </summary>
        /// <param name="aTargetImage">対象の画像。</param>
        /// <param name="aColor">塗りつぶす色。</param>
        /// <exception cref="ArgumentNullException">aTargetImageがnullです。</exception>
        public static void Fill(Image aTargetImage, Color aColor)
        {
            #region 前提条件
            if(aTargetImage.IsNull())
            {
                throw new ArgumentNullException("aTargetImage");
            }
            #endregion

            //ダブルバッファリング描画のためのオブジェクトを取得する
            var bufferedGraphicsContext = BufferedGraphicsManager.Current;
            //VRAM用のオブジェクトを生成する
            using (var bufferedGraphics =
                bufferedGraphicsContext.Allocate(Graphics.FromImage(aTargetImage),
                    new Rectangle(0, 0, aTargetImage.Width, aTargetImage.Height)))
            {
                // The fill goes to the buffer first; Render then copies the buffer to the Graphics
                // made from the image, and it has to run before the using block disposes the
                // buffer, or the image is left unchanged.
                bufferedGraphics.Graphics.Fill(aTargetImage.Size, new SolidBrush(aColor));
                bufferedGraphics.Render();
            }
        }

        /// <summary>
        /// aSourceBitmapをaRatio倍にして返します。
        /// </summary>
        /// <param name="aSourceBitmap">転送先のビットマップファイル.</param>
        /// <param name="aRatio">拡大率.</param>
        /// <param name="anInterpolationMode">補間アルゴリズム.</param>
        /// <returns>リサイズしたビットマップファイル.</returns>
        public static Bitmap Resize(Bitmap aSourceBitmap, Int32 aRatio, InterpolationMode anInterpolationMode)
        {
            // The integer ratio is widened to Single and handed to the other overload, so both
            // overloads follow the same sizing rules.
            return BitmapUtility.Resize(aSourceBitmap, (Single)aRatio, anInterpolationMode);
        }

        /// <summary>
        /// aSourceBitmapをaRatio倍にして返します。
        /// </summary>
        /// <param name="aSourceBitmap">転送先のビットマップファイル.</param>
        /// <param name="aRatio">拡大率.</param>
        /// <param name="anInterpolationMode">補間アルゴリズム.</param>
        /// <returns>リサイズしたビットマップファイル.</returns>
        public static Bitmap Resize(Bitmap aSourceBitmap, Single aRatio, InterpolationMode anInterpolationMode)
        {
            if (aSourceBitmap == null)
            {
                throw new ArgumentNullException("aSourceBitmap");
            }

            // Width and height are scaled as floats; for example a 10 by 7 source at 1.5 gives 15
            // by 10.5, and the cast on the next line truncates the height to 10.
            var resizedImageWidth = aSourceBitmap.Width * aRatio;
            var resizedImageHeight = aSourceBitmap.Height * aRatio;
            // The source pixel format is kept, so an indexed source format makes
            // Graphics.FromImage throw, and a ratio small enough to truncate a side to 0 makes
            // this constructor throw.
            var resizedBitmap = new Bitmap((Int32)resizedImageWidth, (Int32)resizedImageHeight, aSourceBitmap.PixelFormat);

            using (var graphics = Graphics.FromImage(resizedBitmap))
            {
                // SmoothingMode only affects antialiasing of lines and shapes; how pixels are
                // sampled while scaling depends on the given InterpolationMode, for example
                // NearestNeighbor keeps hard pixel edges.
                graphics.SmoothingMode = SmoothingMode.None;
                graphics.InterpolationMode = anInterpolationMode;
                // The destination rectangle uses the unrounded float size, so any fractional part
                // left over from the truncation falls outside the bitmap and is clipped.
                graphics.DrawImage(aSourceBitmap, new RectangleF(0, 0, resizedImageWidth, resizedImageHeight));
            }
            return resizedBitmap;
        }

        /// <summary>
        /// ビットマップをテンポラリファイルに保存します。
        /// </summary>
        /// <param name="aBitmap">ファイルに保存するビットマップ。</param>
        /// <returns>ビットマップを書き出したファイル。</returns>
        /// <exception cref="ArgumentNullException">aBitmapがnullです。</exception>
        public static Velvotec.Libraries.IO.File SaveBitmapToTemporaryFile(Bitmap aBitmap)
        {
            #region 事前条件
            if(aBitmap.IsNull())
            {
                throw new ArgumentNullException("aBitmap");
            }
            #endregion
            var result = Libraries.IO.File.CreateTemporaryFile();
            // The extension is changed before the file object is converted to a path string, so
            // Save writes to the path ending in bmp.
            result.Extension = "bmp";
            aBitmap.Save((String)result);
            return result;
        }
    }
}
