/*
 * Converts between bitmaps and color maps written as text, names or Color arrays, and draws, fills
 * and scales bitmaps. Text goes through NKiwiColorUtility into a Color array, and the array
 * builders write one pixel per entry with SetPixel; CreateColorNameMapText goes the other way,
 * reading pixels back into named text. Two-dimensional maps are indexed [row, column], so
 * dimension 0 is the bitmap height and dimension 1 its width. Argument checks through
 * Expects.ForArgument come before any bitmap is built.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Velvotec.Assertions.Core {
	internal static class TalvoTecBitmapUtility {

    #region method

    public static Bitmap CreateBitmap(string aColorMapText){
      Expects.ForArgument.That(aColorMapText, "aColorMapText")
        .HasCharacterByTrimmed();
      // Single-line text becomes a line bitmap one pixel high, and text with several lines becomes
      // a full two-dimensional map.
      if(Judges.That(aColorMapText).IsSingleLine){
        return CreateLineBitmap(NKiwiColorUtility.CreateColorLineMapFromText(aColorMapText));
      }else{
        return CreateBitmap(NKiwiColorUtility.CreateColorMapFromText(aColorMapText));
      }
    }

    public static Bitmap CreateBitmap(string[,] aColorNameMap){
      Expects.ForArgument.That(aColorNameMap, "aColorNameMap")
        .Rank.Is(2);
      // Example: a name map with 2 rows and 3 columns gives aY 2 and aX 3, so the resulting bitmap
      // is 3 pixels wide and 2 high.
      var aColorMap = new Color[aColorNameMap.GetLength(0), aColorNameMap.GetLength(1)];
      var aX = aColorMap.GetLength(1);
      var aY = aColorMap.GetLength(0);
      for(int colorYIndex = 0; colorYIndex < aY; colorYIndex++){
        for(int colorXIndex = 0; colorXIndex < aX; colorXIndex++){
          aColorMap[colorYIndex, colorXIndex] = NKiwiColorUtility.GetColorFromOmmitedName(aColorNameMap[colorYIndex,colorXIndex]);
        }
      }
      return CreateBitmap(aColorMap);
    }

    public static Bitmap CreateBitmap(Color[,] aColorMap){
      Expects.ForArgument.That(aColorMap, "aColorMap")
        .Rank.IsTwo();

      var aX = aColorMap.GetLength(1);
      var aY = aColorMap.GetLength(0);
      var aBitmap = new Bitmap(aX, aY);
      for(int bitmapYIndex = 0; bitmapYIndex < aY; bitmapYIndex++){
        for(int bitmapXIndex = 0; bitmapXIndex < aX; bitmapXIndex++){
          // SetPixel takes x first while the map is indexed row first, so the indices are swapped
          // here.
          aBitmap.SetPixel(bitmapXIndex, bitmapYIndex, aColorMap[bitmapYIndex, bitmapXIndex]);
        }
      }
      return aBitmap;
    }

    public static Bitmap CreateLineBitmap(Color[] aLineColors){
      Expects.ForArgument.That(aLineColors, "aLineColors")
        .Rank.IsOne();

      // Width is the array length and height is 1, so an array of 4 colors gives a 4 by 1 bitmap.
      var aBitmap = new Bitmap(aLineColors.GetLength(0), 1);
      for(int i = 0; i < aLineColors.GetLength(0); i++) {
        aBitmap.SetPixel(i, 0, aLineColors[i]);
      }
      return aBitmap;
    }

    public static string CreateColorNameMapText(Bitmap aBitmap){
      Expects.ForArgument.That(aBitmap, "aBitmap").InstanceIsCreated();
      // When the size check fails, empty text is returned and no pixels are read.
      if(!Judges.That(aBitmap).Size.WidthAndHeightIsGreaterThanMinus){
        return string.Empty;
      }

      var aTextBuilder = new StringBuilder();
      for(int i = 0; i < aBitmap.Height; i++) {
        for(int j = 0; j < aBitmap.Width; j++) {
          var aColor = aBitmap.GetPixel(j, i);
          aTextBuilder.Append(NKiwiColorUtility.GetOmmitedColorName(aColor) + " ");
        }
        // Rebuilds the builder without its last character, which drops the space after the row's
        // final name and keeps all earlier rows.
        aTextBuilder = new StringBuilder(aTextBuilder.ToString(0, aTextBuilder.Length-1));
        aTextBuilder.AppendLine();
      }
      if(aTextBuilder.Length == 0) {
        return aTextBuilder.ToString();
      }
      // Drops the line break after the last row; a 2 by 2 bitmap yields two names, a line break,
      // then two more names, each being the omitted name of one pixel.
      return aTextBuilder.ToString(0, aTextBuilder.Length
        - Environment.NewLine.Length);
    }

    public static Bitmap CreateMonochromeBitmap(Size aSize, Color aColor){
      var aBitmap = new Bitmap(aSize.Width, aSize.Height);
      using(var aGraphic = Graphics.FromImage(aBitmap)){
        aGraphic.FillRectangle(new SolidBrush(aColor), 0, 0, aBitmap.Width, aBitmap.Height);
      }
      return aBitmap;
    }

    /// <summary>
    /// create dot bitmap from int[,].
    /// </summary>
    /// <param name="aDotMap">int[,] bitmap. "1" is drawn with the dot color, other values are left empty. Do not check value type.</param>
    /// <param name="aDotColor">color of dot color</param>
    /// <returns>dot bitmap.</returns>
    public static Bitmap CreateDotBitmap(int[,] aDotMap, Color aDotColor){
      Expects.ForArgument.That(aDotMap, "aDotMap")
        .Rank.IsTwo();
      Expects.ForArgument.That(aDotColor, "aDotColor")
        .IsNotNull();
      var aX = aDotMap.GetLength(1);
      var aY = aDotMap.GetLength(0);
      var aBitmap = new Bitmap(aX, aY);
      // With Color.Empty as the dot color, the blank bitmap is returned at once and no entries are
      // read.
      if(aDotColor == Color.Empty){
        return aBitmap;
      }

      for(int bitmapYIndex = 0; bitmapYIndex < aY; bitmapYIndex++){
        for(int bitmapXIndex = 0; bitmapXIndex < aX; bitmapXIndex++){
          var aValue = aDotMap[bitmapYIndex, bitmapXIndex];
          // Only the exact value 1 is drawn, and 0, 2 or negative values leave the pixel as the
          // new bitmap had it; for example, {{1,0},{0,1}} sets pixels (0,0) and (1,1).
          if(aValue == 1){
            aBitmap.SetPixel(bitmapXIndex, bitmapYIndex, aDotColor);
          }
        }
      }
      return aBitmap;
    }

    public static void DrawDots(Bitmap aBitmap, Color[,] aColorMap){
      DrawDots(aBitmap, aColorMap, true);
    }

    public static void DrawDots(Bitmap aBitmap, Color[,] aColorMap, bool isDrawEmptyColor){
      Expects.ForArgument.That(aBitmap, "aBitmap").IsNotNull();
      Expects.ForArgument.That(aColorMap, "aColorMap").Rank.Is(2);
      var aX = aColorMap.GetLength(1);
      var aY = aColorMap.GetLength(0);
      // aBitmap must be at least as large as the map, because SetPixel throws for coordinates
      // outside the bitmap.
      for(int colorMapYIndex = 0; colorMapYIndex < aY; colorMapYIndex++){
        for(int colorMapXIndex = 0; colorMapXIndex < aX; colorMapXIndex++){
          var aColor = aColorMap[colorMapYIndex, colorMapXIndex];
          if(isDrawEmptyColor){
            aBitmap.SetPixel(colorMapXIndex, colorMapYIndex, aColorMap[colorMapYIndex, colorMapXIndex]);
          }else{
            // With isDrawEmptyColor false, Color.Empty entries are skipped and the pixel already
            // in aBitmap stays; the shorter overload passes true and overwrites them.
            if(!NKiwiColorUtility.IsEqual(aColor, Color.Empty)){
              aBitmap.SetPixel(colorMapXIndex, colorMapYIndex, aColorMap[colorMapYIndex, colorMapXIndex]);
            }
          }
        }
      }
    }

    public static Bitmap Resize(Bitmap aSourceBitmap, int aRatio, InterpolationMode anInterpolationMode){
      return Resize(aSourceBitmap, (float)aRatio,anInterpolationMode);
    }

    public static Bitmap Resize(Bitmap aSourceBitmap, float aRatio, InterpolationMode anInterpolationMode){
      Expects.ForArgument.That(aSourceBitmap, "aSourceBitmap").InstanceIsCreated();
      var aResizedX = aSourceBitmap.Width*aRatio;
      var aResizedY = aSourceBitmap.Height*aRatio;
      // Sizes are multiplied and then truncated, so a 3 by 5 source at ratio 1.5 gives 4.5 by 7.5
      // and a 4 by 7 bitmap in the source's pixel format.
      var aResizedBitmap = new Bitmap((int)aResizedX, (int)aResizedY, aSourceBitmap.PixelFormat);
      using(var aGraphics = Graphics.FromImage(aResizedBitmap)){
        // Smoothing is off and the interpolation comes from the caller, so NearestNeighbor, for
        // example, keeps each source pixel a sharp block.
        aGraphics.SmoothingMode = SmoothingMode.None;
        aGraphics.InterpolationMode = anInterpolationMode;
        aGraphics.DrawImage(aSourceBitmap, new RectangleF(0, 0, aResizedX, aResizedY));
      }
      return aResizedBitmap;
    }
    #endregion
  }
}
