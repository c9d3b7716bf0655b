/*
 * Turns short text color codes, name grids, whitespace-separated color maps and bitmaps into
 * System.Drawing.Color values and arrays, and turns colors back into short codes or HTML codes.
 * The text paths split their input into tokens and send each token through CreateColor or
 * GetColorFromOmmitedName. Those map "r", "g" and "b" and the blank markers to fixed colors and
 * pass any other token to Color.FromName. Every grid builder indexes its result [row, column],
 * that is [y, x]. The class is static and keeps no state; the remaining helpers compare, invert or
 * gray one Color.
 */
using System;
using System.Drawing;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Core {
  // 色表現については，いろいろあると思う．
  // RGB 各々 0～ 255
  // 一つの色表現に置き換えるためには，それぞれを掛け合わして 24ビットにする．
  // 当然，その認識はマシンで格納できる bit で行われる．
  // マシン格納の bit は　2 の n 乗になることが多い．
  // 24 ビットを一つのまとまりで格納するのは効率が悪く，CPUパフォーマンスは良くない．
  // 上位，中間，下位にそれぞれ８ビット配分した上で，その束が３つあることで格納し
  // マシンワードにもするのが良いため，32 ビット整数で表現する．

  // .NET BCL では，アルファ置き場として，上位 8ビットを当てている．
  /// <summary>
  /// 色情報を扱うクラスです。
  /// </summary>
  public static class NKiwiColorUtility {
    /// <summary>
    /// 色名から色情報を生成します。
    /// </summary>
    /// <param name="aColorName">色名。</param>
    /// <returns>色情報。</returns>
    public static Color CreateColor ( string aColorName ) {
      Expects.ForArgument.That( aColorName ,"aColorName" ).HasCharacterByTrimmed();

      Color result;
      // Shortcut matching ignores case and surrounding spaces, so " R " and "r" both give
      // Color.Red (255, 0, 0). "g" gives Color.Green, which is (0, 128, 0), not full-intensity
      // green.
      if ( aColorName.Trim().ToLower() == "r" ) {
        result = Color.Red;
      } else if ( aColorName.Trim().ToLower() == "b" ) {
        result = Color.Blue;
      } else if ( aColorName.Trim().ToLower() == "g" ) {
        result = Color.Green;
      } else if ( aColorName.Trim().ToLower() == "." || aColorName.Trim().ToLower() == "-" || aColorName.Trim().ToLower() == "0" ) {
        // ".", "-" and "0" all mean no color. Color.Empty is the default Color, so these cells
        // compare equal to array slots that were never set.
        result = Color.Empty;
      } else {
        // Any other token is passed as written, keeping its case and any surrounding spaces.
        result = Color.FromName( aColorName );
      }
      
      return result;
    }
    /// <summary>
    /// 色名配列から色情報配列を生成します。
    /// </summary>
    /// <param name="aColorLineMapText">水平方向に色名を並べた文字列。</param>
    /// <returns>色情報配列。</returns>
    public static Color[] CreateLineColors ( string aColorLineMapText ) {

      // テキスト解析＆トークンの生成
      // 色名からの Color の生成
      
      Expects.ForArgument.That( aColorLineMapText ,"aColorLineMapText" ).IsNotEmptyByTrimmed();
      
      // 色名の一覧を取得する．
      var names = new ListModel<string>( StringUtility.Split( aColorLineMapText ," " ) );
      
      // 空白だけの名前を削除する．
      names.Enumerate(
      ( string anItem ,ref int anIndex ) => {
        // Items judged empty after trimming are removed from the list before the array below is
        // sized from names.Count.
        if ( Judges.That( anItem ).IsEmptyByTrimmed ) {
          names.RemoveAt( anIndex );
        }
      
        return;
      }
      );
      
      // 色名に対応する番地に Color を格納する．
      Color[] colors = new Color[names.Count];
      // This second pass runs after the removal, so each index into colors is the position of the
      // name in the filtered list.
      names.Enumerate(
      ( string anItem ,ref int anIndex ) => {
        colors[anIndex] = CreateColor( anItem );
      
        return;
      }
      );

      return colors;
    }
    /// <summary>
    /// 色名配列から色情報配列を生成します。
    /// </summary>
    /// <param name="aColorNameMap">色名の二次元配列。</param>
    /// <returns>色情報配列。</returns>
    public static Color[,] CreateColorMap ( string[,] aColorNameMap ) {
      Expects.ForArgument.That( aColorNameMap ,"aColorNameMap" ).Rank.Is( 2 );

      // Dimension 0 is the row count and dimension 1 the column count, so a 2×3 name array gives a
      // 2×3 color grid, filled column by column.
      var colorMap = new Color[aColorNameMap.GetLength( 0 ) ,aColorNameMap.GetLength( 1 )];
      for ( int x = 0; x < aColorNameMap.GetLength( 1 ); x ++ ) {
        for ( int y = 0; y < aColorNameMap.GetLength( 0 ); y ++ ) {
          // Each cell goes through GetColorFromOmmitedName, whose argument check requires
          // non-blank text, so every cell must hold a name or a marker.
          colorMap[y ,x] = GetColorFromOmmitedName( aColorNameMap[y ,x] );
        }
      }
      
      return colorMap;
    }
    /// <summary>
    /// イメージから色情報配列を生成します。
    /// </summary>
    /// <param name="aBitmap">イメージ。</param>
    /// <returns>色情報配列。</returns>
    public static Color[,] CreateColorMap ( Bitmap aBitmap ) {
      Expects.ForArgument.That( aBitmap ,"aBitmap" ).IsNotNull();

      var colorMap = new Color[aBitmap.Height ,aBitmap.Width];
      for ( int x = 0; x < aBitmap.Width; x ++ ) {
        for ( int y = 0; y < aBitmap.Height; y ++ ) {
          // GetPixel takes (x, y) while the map is indexed [y, x]. Rows come from Height and
          // columns from Width, so the pixel at x = 3, y = 1 lands in colorMap[1, 3].
          colorMap[y ,x] = aBitmap.GetPixel( x ,y );
        }
      }
      
      return colorMap;
    }
    /// <summary>
    /// 色名配列文字列から色情報一次元配列を生成します。
    /// </summary>
    /// <param name="aColorLineMap">色名の配列文字列。</param>
    /// <returns>色情報一次元配列。</returns>
    public static Color[] CreateColorLineMapFromText ( string aColorLineMap ) {
      Expects.ForArgument.That( aColorLineMap ,"aColorLineMap" ).IsNotEmptyByTrimmed();
      
      // 空白区切りの文字列を作成する。
      var tokenizedLines = StringUtility.Split( aColorLineMap ," " );
      
      // 色名から Color のインスタンスを生成する。
      var colorMap = new Color[tokenizedLines.GetLength( 0 )];
      // Unlike CreateLineColors, blank tokens keep their slot. It stays default(Color), which
      // equals Color.Empty, so output indices match token indices.
      for ( int x = 0; x < tokenizedLines.GetLength( 0 ); x ++ ) {
        
        // 空白ではない文字列ならば。
        if ( Judges.That( tokenizedLines[x] ).IsNotEmptyByTrimmed ) {
          colorMap[x] = CreateColor( tokenizedLines[x] );
        }
      }
      
      return colorMap;
    }
    /// <summary>
    /// 色名配列文字列から色情報二次元配列を生成します。
    /// </summary>
    /// <param name="aColorNameMap">色名の配列文字列。</param>
    /// <returns>色情報二次元配列。</returns>
    public static Color[,] CreateColorMapFromText ( string aColorNameMap ) {
      Expects.ForArgument.That( aColorNameMap ,"aColorNameMap" ).IsNotEmptyByTrimmed();
      
      // 改行、空白区切りの文字列を作成する。
      var linesText = new ListModel<string>( StringUtility.Split( StringUtility.ToEnvironmentNewLine( aColorNameMap ) ,Environment.NewLine ) );
      
      // 行毎に列を分解。
      var tokenedLines = new ListModel<ListModel<string>>();
      foreach ( var lineText in linesText ) {
        var horizontal = new ListModel<string>();
        // Cancels any token whose trimmed length is 0. It is attached before Apply adds the split
        // tokens, so runs of tabs or spaces do not become empty columns.
        horizontal.ItemValidating += new EventHandler<ValidationEventArgs<string>>( ( sender ,e ) => {
          if ( e.InputingItem.Trim().Length == 0 ) {
            e.Cancel = true;
          }
          
          return;
        }
        );
        horizontal.Apply( StringUtility.Split( lineText ,new string[] { "\t" ," " } ) );
        tokenedLines.Add( horizontal );
      }
      
      // 色名から Color のインスタンスを生成する。
      var colorMap = new Color[tokenedLines.Count ,tokenedLines[0].Count];
      {
        // 各行をトークン分解したものたちの列数が同じであることを確認する。
        tokenedLines.Enumerate( ( ListModel<string> anItem ,ref int anIndex ) => {
          // Row 0 has no predecessor. Each later row is compared with the one before it, so by
          // chaining every row must have row 0's column count, which already sized colorMap; "r g"
          // followed by "b" throws ArgumentException.
          if ( anIndex == 0 ) {
            return;
          }
          
          if ( tokenedLines[anIndex - 1].Count != anItem.Count ) {
            throw new ArgumentException( "" );
          }
        }
        );
      }
      {
        // 変換処理
        for ( int y = 0; y < tokenedLines.Count; y ++ ) {
          // The column bound comes from row 0, which is valid because the check above made every
          // row that wide. For "r g" and "b ." the result is [0,0]=Red, [0,1]=Green, [1,0]=Blue,
          // [1,1]=Empty.
          for ( int x = 0; x < tokenedLines[0].Count; x ++ ) {
            colorMap[y ,x] = GetColorFromOmmitedName( tokenedLines[y][x] );
          }
        }
      }
      
      return colorMap;
    }
    
    /// <summary>
    /// 指定した値が同じなら真を返します。
    /// </summary>
    /// <param name="aColor">比較する値。</param>
    /// <param name="anExpectedColor">比較する真の色。</param>
    /// <returns>同じならば真。</returns>
    public static bool IsEqual ( Color aColor ,Color anExpectedColor ) {
      // Alpha is ignored, so a half-transparent red equals Color.Red. Opaque black (0, 0, 0) also
      // equals Color.Empty, whose components are all 0.
      return ( aColor.R == anExpectedColor.R && aColor.G == anExpectedColor.G && aColor.B == anExpectedColor.B );
    }
    /// <summary>
    /// 色情報を混色します。
    /// </summary>
    /// <param name="aColor1">色情報。</param>
    /// <param name="aColor2">色情報。</param>
    /// <returns>色情報。</returns>
    [Obsolete("この メンバは動作が保証されていません。" ,true)]
    public static Color Mix ( Color aColor1 ,Color aColor2 ) {
      // Components are summed as int before clamping, so 200 + 100 gives 300, which
      // cordinateColorByte turns into 255. The Obsolete attribute with error set to true makes any
      // call a compile error.
      int r = aColor1.R + aColor2.R;
      int g = aColor1.G + aColor2.G;
      int b = aColor1.B + aColor2.B;
      return Color.FromArgb( cordinateColorByte( r ) ,cordinateColorByte( g ) ,cordinateColorByte( b ) );
    }
    /// <summary>
    /// 指定した色情報をグレースケールに変換します。
    /// </summary>
    /// <param name="aColor">色情報。</param>
    /// <returns>変換された色情報。</returns>
    public static Color ToGrayScale ( Color aColor ) {
      // This uses the luma weights 0.299, 0.587 and 0.114, which total 1, so the sum never exceeds
      // 255. The cast truncates: pure red gives 76.245, stored as 76. Three-argument FromArgb sets
      // alpha to 255.
      byte gc = (byte)( aColor.R * 0.299 + aColor.G * 0.587 + aColor.B * 0.114 );
      return Color.FromArgb( gc ,gc ,gc );
    }
    /// <summary>
    /// 指定した色情報の反対色を返します。アルファ値は反映されません。
    /// </summary>
    /// <param name="aColor">色情報。</param>
    /// <returns>変換された色情報。</returns>
    public static Color ToReverse ( Color aColor ) {
      // XOR flips only the low 24 RGB bits of the ARGB integer, so opaque red 0xFFFF0000 becomes
      // 0xFF00FFFF, which is cyan.
      int i = aColor.ToArgb();
      i ^= 0xFFFFFF; //アルファ値を反映しないように
      return Color.FromArgb( i );
    }
    
    /// <summary>
    /// 色情報から .NET BCL の省略された色名を生成します。
    /// </summary>
    /// <param name="aColorString">色情報文字列。</param>
    /// <returns>色情報。</returns>
    public static Color GetColorFromOmmitedName ( string aColorString ) {
      Asserts.ForArgument.That( aColorString ,"aColorString" ).HasCharacterByTrimmed();

      // Unlike CreateColor, the text is not trimmed and "-" is not a marker, so " r" and "-" both
      // go to Color.FromName. Only the r/g/b checks ignore case.
      if ( aColorString.ToLower() == "r" ) {
        return Color.Red;
      } else if ( aColorString.ToLower() == "g" ) {
        return Color.Green;
      } else if ( aColorString.ToLower() == "b" ) {
        return Color.Blue;
      } else if ( aColorString == "." || aColorString == "0" ) {
        return Color.Empty;
      } else {
        return Color.FromName( aColorString );
      }
    }
    /// <summary>
    /// 色情報から カラーコードを生成します。
    /// </summary>
    /// <param name="aColor">色情報。</param>
    /// <returns>色情報文字列。</returns>
    public static string GetColorName ( Color aColor ) {
      // ToHtml returns a name for named colors and a "#" hex code otherwise.
      string result = System.Drawing.ColorTranslator.ToHtml( aColor );
      if ( result.Length == 0 ) {
        return string.Empty;
      }
      
      return result;
    }
    /// <summary>
    /// 色情報から .NET BCL の省略された色名を生成します。
    /// </summary>
    /// <param name="aColor">色情報。</param>
    /// <returns>色情報文字列。</returns>
    public static string GetOmmitedColorName ( Color aColor ) {
      
      // The checks run in order through IsEqual, so alpha is ignored. Any color whose R, G and B
      // are all 0, including opaque black, becomes "."; Color.Lime (0, 255, 0) is not Green (0,
      // 128, 0), so it falls through to ToHtml.
      if ( IsEqual( aColor ,Color.Red ) ) {
        return "r";
      } else if ( IsEqual( aColor ,Color.Green ) ) {
        return "g";
      } else if ( IsEqual( aColor ,Color.Blue ) ) {
        return "b";
      } else if ( IsEqual( aColor ,Color.Empty ) ) {
        return ".";
      } else {
        return System.Drawing.ColorTranslator.ToHtml( aColor );
      }
    }
    
    /// <summary>
    /// 色値の値域の制限。
    /// </summary>
    /// <param name="aNumber">色値。</param>
    /// <returns>返却値。</returns>
    private static byte cordinateColorByte ( int aNumber ) {
      // Clamps the value into 0 to 255, so Convert.ToByte only ever sees values that fit in a
      // byte.
      if ( aNumber < 0 ) {
        return 0;
      } else if ( 255 < aNumber ) {
        return 255;
      } else {
        return Convert.ToByte( aNumber );
      }
    }
  }
}
