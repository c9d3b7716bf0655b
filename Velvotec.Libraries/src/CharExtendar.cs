using System;
using System.Windows.Forms;
using System.Text;

namespace Velvotec.Libraries {
  /// <summary>
  /// Character helpers for half-width (ASCII) and full-width forms; the full-width ranges checked
  /// here are the code points U+FF10 to U+FF5A, and the ideographic space is U+3000.
  /// </summary>
  public static class CharExtendar {

    /// <summary>
    /// This string character is converted to int type and returns.
    /// </summary>
    /// <param name="aCharacter"></param>
    /// <returns></returns>
    public static int Code(this char aCharacter) {
      return aCharacter;
    }

    public static int ByteLength(this char aCharacter) {
      // Counts bytes in Shift_JIS: half-width characters give 1 and full-width ones give 2, which
      // ToInt32 relies on to pick the offset.
      return Text.EncodingProvider.ShiftJis.GetByteCount(aCharacter.ToString());
    }

    /// <summary>
    /// 数字文字を数値に変換します。
    /// </summary>
    /// <param name="aCharacter"></param>
    /// <returns></returns>
    public static int ToInt32(this char aCharacter) {
      if (IsNumber(aCharacter) == false) {
        throw new InvalidOperationException("文字列 " + aCharacter + " は数字に変換できません。");
      }
      // Only reached for the twenty digit characters, so a length of 1 means '0'-'9' and anything
      // else means full-width.
      if (ByteLength(aCharacter) == 1) {
        // Subtracts the code of '0'; for example '7' (55) gives 7.
        return Convert.ToInt32(aCharacter) - 48;
      }
      else {
        // Subtracts the code of full-width zero (U+FF10 = 65296); for example U+FF17 (65303) gives
        // 7.
        return aCharacter - 65296;
      }

    }

    /// <summary>
    /// アルファベット文字であるかを判定します。
    /// </summary>
    /// <param name="aCharacter"></param>
    /// <returns></returns>
    public static bool IsAlphabet(this char aCharacter) {
      int 半角文字コード = aCharacter.Code();

      if (65 <= 半角文字コード && 半角文字コード <= 90) {//半角アルファベット A - Z
        return true;
      }
      else if (97 <= 半角文字コード && 半角文字コード <= 122) {//半角アルファベット a - z
        return true;
      }


      // Full-width letters sit at the half-width code plus 65248; for example 'A' 65 becomes
      // 65313.
      if (65313 <= 半角文字コード && 半角文字コード <= 65338) {//全角アルファベット A - Z
        return true;
      }
      else if (65345 <= 半角文字コード && 半角文字コード <= 65370) {//全角アルファベット a - z
        return true;
      }

      return false;
    }

    /// <summary>
    /// 数値文字であるかを判定します。
    /// </summary>
    /// <param name="aCharacter"></param>
    /// <returns></returns>
    public static bool IsNumber(this char aCharacter) {
      int コード = aCharacter.Code();

      //半角文字数値の場合
      if (48 <= コード && コード <= 57) {
        return true;
      }

      //全角文字数値の場合
      if (65296 <= コード && コード <= 65305) {
        return true;
      }

      return false;
    }

    /// <summary>
    /// 空白文字であるかを判定します。
    /// </summary>
    /// <param name="aCharacter"></param>
    /// <returns></returns>
    public static bool IsSpace(this char aCharacter) {
      int コード = aCharacter.Code();

      //半角スペースだった場合
      if (コード == 32) {

        return true;
      }

      //全角スペースだった場合
      if (コード == 12288) {
        return true;
      }

      return false;
    }

    /// <summary>
    /// このインスタンスが Ascii 文字セット内にあるかどうかを示す値を返します。
    /// </summary>
    /// <returns></returns>
    public static bool IsAsciiCharacter(this char aCharacter) {
      int 文字コード = aCharacter.Code();

      // Char is unsigned, so the lower bound always holds and only the upper bound of 127 decides.
      return (0 <= 文字コード) && (文字コード <= 127);
    }
  }
}
