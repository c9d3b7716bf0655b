using System;
using System.Text.RegularExpressions;

namespace Velvotec.Assertions.Core {
  /// <summary>
  /// ワイルドカード機能を有効にした文字列比較クラスです。
  /// </summary>
  internal class WildCardPredicator {
    private readonly string _patternText;
    
    /// <summary>
    /// WildCardPredicator クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aPatternText">ワイルドカードを含んだ文字列。</param>
    public WildCardPredicator ( string aPatternText ) {
      if ( aPatternText == null ) {
        throw new ArgumentNullException( "aPatternText" );
      }
      
      // An empty pattern is treated as "*", so it matches every string.
      if ( aPatternText.Length == 0 ) {
        aPatternText = "*";
      }
      _patternText = aPatternText;
      
      // メタキャラクタの処理
      // 文法的に正しくないワイルドカードの文字列は，
      // エスケープの機能を通常の文字列として機能する．

      // バックスラッシュ
      _patternText = _patternText.Replace( @"\" ,@"\\" );
      
      // 任意の１文字
      _patternText = _patternText.Replace( @"." ,@"\." );

      // 任意の０文字以上
      _patternText = _patternText.Replace( @"*" ,@".*" );

      // 行頭
      _patternText = _patternText.Replace( @"^" ,@"\^" );
      
      // 行末
      _patternText = _patternText.Replace( @"$" ,@"\$" );
      
      // 1回以上の繰り返し
      _patternText = _patternText.Replace( @"+" ,@"\+" );

      // {n,m}
      // n 回以上，m 回以下の繰り返し
      _patternText = _patternText.Replace( @"{" ,@"\{" );
      _patternText = _patternText.Replace( @"}" ,@"\}" );

      // (パターン)
      // パターンによるグループ化と値の格納
      _patternText = _patternText.Replace( @"(" ,@"\(" );
      _patternText = _patternText.Replace( @")" ,@"\)" );

      // p|q
      // パターン p またはパターン q が現れる
      _patternText = _patternText.Replace( @"|" ,@"\|" );
      
      // [文字]
      // 指定した文字以外
      _patternText = _patternText.Replace( @"[" ,@"\[" );
      _patternText = _patternText.Replace( @"]" ,@"\]" );
      // The hyphen is also escaped; outside a character class this still matches a plain "-".
      _patternText = _patternText.Replace( @"-" ,@"\-" );

      // 任意の１文字
      _patternText = _patternText.Replace( @"?" ,"." );

      // 次の位置への記録
      _patternText = _patternText.Replace( @":" ,@"\:" );

      // 否定先読み
      _patternText = _patternText.Replace( @"=" ,@"\=" );

      // 行頭の位置指定
      _patternText = @"^" + _patternText;
      
      // 行末の位置指定: the whole string must match, so "ab?" matches "abc" but not "abcd",
      // and "*.txt" does not match "a.txt.bak".
      _patternText += "$";
    }
    
    /// <summary>
    /// 指定された文字列がワイルドカードのパターンに一致するならば真を返します。
    /// </summary>
    /// <param name="aTargetObject">指定された文字列。</param>
    /// <returns>指定された文字列がワイルドカードのパターンに一致するならば真。</returns>
    public bool IsMatch ( string aTargetObject ) {
      if ( aTargetObject == null ) {
        throw new ArgumentNullException( "aTargetObject" );
      }
      
      // The regex is built on every call and ignores case.
      var validator = new Regex( _patternText ,RegexOptions.IgnoreCase );
      return validator.IsMatch( aTargetObject.ToString() );
    }
  }
}
