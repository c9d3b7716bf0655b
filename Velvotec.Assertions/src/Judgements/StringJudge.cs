/*
 * Judges a string target. Boolean properties and methods test length, emptiness, line breaks,
 * ASCII content, substrings, and wildcard or regular-expression patterns; on failure each reports
 * a short English description through OnFailedInfoChanged and returns false. Transforming
 * properties such as Trimmed, LowerCase, Length and Characters build a new judge over the derived
 * value with the same TargetName. They register that judge with BindFailedInfoChangedEvent under
 * the property's name and return it, so checks can be chained. A null target carries through every
 * transformation as a null-target judge, and every check, positive or negative, fails when IsNull
 * holds.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;

using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements {
  /// <summary>
  /// 文字列の精査を担当するクラスです。
  /// </summary>
  public class StringJudge : ObjectJudge {
    private readonly string _targetString;
    /// <summary>
    /// StringJudge クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aTargetString">判定対象の文字列。</param>
    public StringJudge ( string aTargetString ) : this( aTargetString , string.Empty ) {}
    /// <summary>
    /// StringJudge クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aTargetString">判定対象の文字列。</param>
    /// <param name="aTargetName">判定対象の名前。</param>
    public StringJudge ( string aTargetString ,string aTargetName ) : base( aTargetString , aTargetName ) {
      _targetString = aTargetString;
    }
    
    /// <summary>
    /// 空行を削除した文字列で判定を続けます。
    /// </summary>
    public StringJudge EmptyLineRemoved {
      get {
        // Every derived judge is built the same way: a null target yields a null-target judge
        // instead of calling a member on null. The binding call runs before the judge is returned,
        // so it is in place before any check on it runs.
        var result = null as StringJudge;
        
        if ( IsNull ) {
          result = new StringJudge( null ,TargetName );
        } else {
          result = new StringJudge( StringUtility.RemoveEmptyLine( TargetString ) ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"EmptyLineRemoved" );
        return result;
      }
    }
    /// <summary>
    /// 文字で構成される配列の判定を続けます。
    /// </summary>
    public CharCollectionJudge Characters {
      get {
        var result = null as CharCollectionJudge;
        
        if ( IsNull ) {
          result = new CharCollectionJudge( TargetName );
        } else {
          result = new CharCollectionJudge( TargetString.ToCharArray() ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"Characters" );
        return result;
      }
    }
    /// <summary>
    /// 文字列の長さの判定を続けます。
    /// </summary>
    public NumberJudge Length {
      get {
        var result = null as NumberJudge;
        
        if ( IsNull ) {
          result = new NumberJudge( TargetName );
        } else {
          result = new NumberJudge( TargetString.Length ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"Length" );
        return result;
      }
    }
    /// <summary>
    /// バイト数の判定を続けます。
    /// </summary>
    public NumberJudge ByteLength {
      get {
        var result = null as NumberJudge;
        
        if ( IsNull ) {
          result = new NumberJudge( TargetName );
        } else {
          // Counts bytes in the Shift_JIS encoding, not UTF-16 units. ASCII letters take one byte
          // and kana or kanji take two, so "aあ" has Length 2 but ByteLength 3.
          result = new NumberJudge( Encoding.GetEncoding( "shift_jis" ).GetByteCount( TargetString ) ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"ByteLength" );
        return result;
      }
    }
    /// <summary>
    /// 小文字に変換した文字列の判定を続けます。
    /// </summary>
    public StringJudge LowerCase {
      get {
        var result = null as StringJudge;
        
        if ( IsNull ) {
          result = new StringJudge( null ,TargetName );
        } else {
          // ToLower and ToUpper here use the current culture, so results for letters such as "I"
          // can differ between cultures.
          result = new StringJudge( TargetString.ToLower() ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"LowerCase" );
        return result;
      }
    }
    /// <summary>
    /// 大文字に変換した文字列で判定を続けます。
    /// </summary>
    public StringJudge UpperCase {
      get {
        var result = null as StringJudge;
        
        if ( IsNull ) {
          result = new StringJudge( null ,TargetName );
        } else {
          result = new StringJudge( TargetString.ToUpper() ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"UpperCase" );
        return result;
      }
    }
    /// <summary>
    /// 前後行の空白を削除した文字列で判定を続けます。
    /// </summary>
    public StringJudge Trimmed {
      get {
        var result = null as StringJudge;
        
        if ( IsNull ) {
          result = new StringJudge( null ,TargetName );
        } else {
          result = new StringJudge( TargetString.Trim() ,TargetName );
        }
        
        BindFailedInfoChangedEvent( result ,"Trimmed" );
        return result;
      }
    }
    /// <summary>
    /// 文字を持つならば真を返します。
    /// </summary>
    public bool HasCharacter {
      get {
        // HasCharacter and IsNotEmpty fail on exactly the same inputs; only the reported message
        // differs.
        if ( IsNull || TargetString.Length == 0 ) {
          OnFailedInfoChanged( "has character" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 文字を持つならば真を返します。空白だけの場合も偽を返します。
    /// </summary>
    public bool HasCharacterByTrimmed {
      get {
        // Whitespace-only text such as " \t" fails here but passes HasCharacter.
        if ( IsNull || TargetString.Trim().Length == 0 ) {
          OnFailedInfoChanged( "has character by trimmed" );
          return false;
        } else {
          return true;
        }
      }
    }
    /// <summary>
    /// 一行か 改行コードを含まないならば真を返します。
    /// </summary>
    public bool IsSingleLine {
      get {
        if ( IsNull ) {
          OnFailedInfoChanged( "single line" );
          return false;
        }
        
        // When no line break is found, IsMultiLine reports its own "has new line" failure before
        // returning false, so a passing IsSingleLine still raises that report. A multi-line string
        // makes this property report "single line".
        if ( IsMultiLine ) {
          OnFailedInfoChanged( "single line" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 複数行か改行コードを含むならば真を返します。
    /// </summary>
    public bool IsMultiLine {
      get {
        if ( IsNull ) {
          OnFailedInfoChanged( "has new line" );
          return false;
        }
        
        // 改行コードを含まないならば偽。
        if ( ! ( TargetString.Contains( "\r" ) || TargetString.Contains( "\n" ) || TargetString.Contains( "\r\n" ) ) ) {
          OnFailedInfoChanged( "has new line" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 空ならば真を返します。
    /// </summary>
    public bool IsEmpty {
      get {
        // Null is neither empty nor non-empty: IsEmpty, IsNotEmpty and their ByTrimmed forms all
        // fail on a null target.
        if ( IsNull || TargetString.Length != 0 ) {
          OnFailedInfoChanged( "empty" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 空ならば真を返します。空白だけの場合も真を返します。
    /// </summary>
    public bool IsEmptyByTrimmed {
      get {
        // Trim removes whitespace at both ends, so "  " and "\r\n" pass while " a " fails.
        if ( IsNull || TargetString.Trim().Length != 0 ) {
          OnFailedInfoChanged( "empty by trimmed" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 空でないならば真を返します。
    /// </summary>
    public bool IsNotEmpty {
      get {
        if ( IsNull || TargetString.Length == 0 ) {
          OnFailedInfoChanged( "not empty" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 空でないならば真を返します。空白だけの場合もが偽を返します。
    /// </summary>
    public bool IsNotEmptyByTrimmed {
      get {
        if ( IsNull || TargetString.Trim().Length == 0 ) {
          OnFailedInfoChanged( "not empty by trimmed" );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// ASCII 文字だけならば真を返します。
    /// </summary>
    public bool ContainsAsciiCharacterOnly {
      get {
        if ( IsNull ) {
          OnFailedInfoChanged( "contains ascii character only" );
          return false;
        }
        
        // Each UTF-16 char is checked against 0x00 to 0x7F, and the first char outside that range
        // ends the loop. An empty string passes because the loop never runs.
        foreach ( char i in TargetString ) {
          int x = i;
          
          // ASCII の範囲ならば．
          if ( 0x0000 <= x && x <= 0x007F ) {
            // 何もしない。
          } else {
            OnFailedInfoChanged( "contains ascii character only" );
            return false;
          }
        }
        
        return true;
      }
    }
    
    /// <summary>
    /// 判定対象の文字列。
    /// </summary>
    protected string TargetString {
      get {
        return _targetString;
      }
    }
    /// <summary>
    /// 指定された部分文字列を含んでいるならば真を返します。
    /// </summary>
    /// <param name="anExpectedString">部分文字列。</param>
    /// <returns>部分文字列が含むならば真。</returns>
    public bool Contains ( string anExpectedString ) {
      // The argument is validated before the target is examined, so a null argument goes to
      // Expects even when the target is null.
      Expects.ForArgument.That( anExpectedString ,"anExpectedString" ).IsNotNull();
      // string.Contains is ordinal. An empty expected string is found in every non-null target, so
      // Contains("") passes and NotContains("") fails.
      if ( IsNull || ! TargetString.Contains( anExpectedString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "contains " ,anExpectedString ) );
        return false;
      }
      
      return true;
    }
    /// <summary>
    /// 指定された末尾の部分文字列ならば真を返します。
    /// </summary>
    /// <param name="anExpectedString">末尾の部分文字列。</param>
    /// <returns>指定された末尾の部分文字列ならば真。</returns>
    public bool EndsWith ( string anExpectedString ) {
      Expects.ForArgument.That( anExpectedString ,"anExpectedString" ).IsNotNull();
      // The one-argument string EndsWith and StartsWith compare using the current culture, unlike
      // Contains.
      if ( IsNull || ! TargetString.EndsWith( anExpectedString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "ends with " ,anExpectedString ) );
        return false;
      }
      
      return true;
    }
    /// <summary>
    /// 指定された先頭の部分文字列ならば真を返します。
    /// </summary>
    /// <param name="anExpectedString">先頭の部分文字列。</param>
    /// <returns>指定された先頭の部分文字列ならば真。</returns>
    public bool StartsWith ( string anExpectedString ) {
      Expects.ForArgument.That( anExpectedString ,"anExpectedString" ).IsNotNull();
      if ( IsNull || ! TargetString.StartsWith( anExpectedString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "starts with " ,anExpectedString ) );
        return false;
      }
      
      return true;
    }
    
    /// <summary>
    /// 指定されたワイルドカードのパターンに一致するならば真を返します。
    /// </summary>
    /// <param name="aWildCardPattern">ワイルドカードのパターン。</param>
    public bool Matches ( string aWildCardPattern ) {
      Expects.ForArgument.That( aWildCardPattern ,"aWildCardPattern" ).IsNotNull();
      // WildCardPredicator anchors the pattern at both ends and ignores case, with * for any run
      // and ? for one character. So "*.TXT" matches "a.txt", but "a*" does not match "ba".
      var predicator = new WildCardPredicator( aWildCardPattern );
      if ( IsNull || ! predicator.IsMatch( TargetString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "matches wildcard pattern " ,aWildCardPattern ) );
        return false;
      }
      
      return true;
    }
    /// <summary>
    /// 指定された正規表現のパターンに一致するならば真を返します。
    /// </summary>
    /// <param name="aPattern">正規表現のパターン。</param>
    public bool MatchesRegularExpression ( string aPattern ) {
      Expects.ForArgument.That( aPattern ,"aPattern" ).IsNotNull();
      // Unlike Matches, this pattern is neither anchored nor case-insensitive: "b" matches "abc"
      // but "B" does not. An invalid pattern makes the Regex constructor throw ArgumentException.
      var predicator = new Regex( aPattern );
      if ( IsNull || ! predicator.IsMatch( TargetString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "matches regular expression " ,aPattern ) );
        return false;
      }
      
      return true;
    }
    
    /// <summary>
    /// 指定された禁止部分文字列を含んでいないならば真を返します。
    /// </summary>
    /// <param name="aProhibitedString">禁止部分文字列。</param>
    /// <returns>禁止部分文字列を含んでいないならば真。</returns>
    public bool NotContains ( string aProhibitedString ) {
      Expects.ForArgument.That( aProhibitedString ,"aProhibitedString" ).IsNotNull();
      // Negative checks also fail on a null target, so NotContains is not simply the inverse of
      // Contains.
      if ( IsNull || TargetString.Contains( aProhibitedString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "not contains " ,aProhibitedString ) );
        return false;
      }
      
      return true;
    }
    /// <summary>
    /// 指定された禁止末尾文字列ではないならば真を返します。
    /// </summary>
    /// <param name="aProhibitedString">禁止末尾文字列。</param>
    /// <returns>指定された禁止末尾文字列ではないならば真。</returns>
    public bool NotEndsWith ( string aProhibitedString ) {
      Expects.ForArgument.That( aProhibitedString ,"aProhibitedString" ).IsNotNull();
      if ( IsNull || TargetString.EndsWith( aProhibitedString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "not ends with " ,aProhibitedString ) );
        return false;
      }
      
      return true;
    }
    /// <summary>
    /// 指定された 禁止文字列で始まっていないならば真を返します。
    /// </summary>
    /// <param name="aProhibitedString">始まりを禁止する文字列。</param>
    public bool NotStartsWith ( string aProhibitedString ) {
      Expects.ForArgument.That( aProhibitedString ,"aProhibitedString" ).IsNotNull();
      if ( IsNull || TargetString.StartsWith( aProhibitedString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "not starts with " ,aProhibitedString ) );
        return false;
      }
      
      return true;
    }
    
    /// <summary>
    /// 指定された禁止ワイルドカードのパターンに一致しないならば真を返します。
    /// </summary>
    /// <param name="aProhibitedWildCardPattern">ワイルドカードのパターン。</param>
    public bool NotMatches ( string aProhibitedWildCardPattern ) {
      Expects.ForArgument.That( aProhibitedWildCardPattern ,"aProhibitedWildCardPattern" ).IsNotNull();
      var predicator = new WildCardPredicator( aProhibitedWildCardPattern );
      // The wildcard rules are the same as in Matches; here a match, or a null target, is the
      // failure case.
      if ( IsNull || predicator.IsMatch( TargetString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "not matches wildcard pattern " ,aProhibitedWildCardPattern ) );
        return false;
      }
      
      return true;
    }
    /// <summary>
    /// 指定された正規表現のパターンに一致しないならば真を返します。
    /// </summary>
    /// <param name="aPattern">正規表現のパターン。</param>
    public bool NotMatchesRegularExpression ( string aPattern ) {
      Expects.ForArgument.That( aPattern ,"aPattern" ).IsNotNull();
      var predicator = new Regex( aPattern );
      // The pattern is unanchored, so any occurrence of it anywhere in the target makes this check
      // fail.
      if ( IsNull || predicator.IsMatch( TargetString ) ) {
        OnFailedInfoChanged( CreateExpectedMessage( "not matches regular expression " ,aPattern ) );
        return false;
      }
      
      return true;
    }
  }
}
