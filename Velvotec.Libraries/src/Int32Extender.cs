using System;
using System.Windows.Forms;

namespace Velvotec.Libraries {
  /// <summary>
  /// Integer helpers for range tests, comparisons, digit counts and zero padding.
  /// </summary>
  public static class Int32Extender {

    /// <summary>
    /// このインスタンスが start, Las で指定された 2 つの値で作られている特定の値の範囲内にないかどうか(true = 範囲外, false = 範囲内)を示す値を返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <param name="aStartNumber"></param>
    /// <param name="aLastNumber"></param>
    /// <returns></returns>
    public static bool IsNotInThe(this Int32 aNumber, Int32 aStartNumber, Int32 aLastNumber) {
      // Both bounds are inclusive, so a value equal to either bound counts as inside. A start
      // above the last makes every value outside.
      return aNumber < aStartNumber || aLastNumber < aNumber;
    }

    /// <summary>
    /// このインスタンスが start, Las で指定された 2 つの値で作られている特定の値の範囲内にあるかどうか(true = 範囲内, false = 範囲外)を示す値を返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <param name="aStartNumber"></param>
    /// <param name="aLastNumber"></param>
    /// <returns></returns>
    public static bool IsInThe(this Int32 aNumber, Int32 aStartNumber, Int32 aLastNumber) {
      return aStartNumber <= aNumber && aNumber <= aLastNumber;
    }



    /// <summary>
    /// 2つの数値の差を返します。
    /// </summary>
    /// <param name="aSourceNumber">比較されるIntegerインスタンス。</param>
    /// <param name="aNumber">比較する数値。</param>
    /// <returns></returns>
    public static int Difference(this int aSourceNumber, int aNumber) {
      // The result is the absolute distance, found by counting one step per integer; the time
      // grows with the gap, for example 3 and 8 take five steps and give 5.
      if (aSourceNumber == aNumber) {
        return 0;
      }

      Int32 差分結果 = 0;
      if (aSourceNumber < aNumber) {
        // The counter is an int, so a gap wider than int.MaxValue (for example int.MinValue
        // against int.MaxValue) overflows.
        for (int i = aSourceNumber; i < aNumber; i++) {
          ++差分結果;
        }
      }
      else {
        for (int i = aNumber; i < aSourceNumber; i++) {
          ++差分結果;
        }
      }
      return 差分結果;
    }

    /// <summary>
    /// この数値が0より大きいか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsPositive(this int aNumber) {
      return 0 < aNumber;
    }

    /// <summary>
    /// この数値が0未満であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsNegative(this int aNumber) {
      return aNumber < 0;
    }

    /// <summary>
    /// This number is determined whether it is to assess whether the 0 or not.
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns>True in case of 0, otherwise returns false.</returns>
    public static bool IsZero(this int aNumber) {
      return aNumber == 0;
    }

    /// <summary>
    /// この数値が1であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsOne(this int aNumber) {
      return aNumber == 1;
    }

    /// <summary>
    /// この数値が2であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsTwo(this int aNumber) {
      return aNumber == 2;
    }

    /// <summary>
    /// この数値が3であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsThree(this int aNumber) {
      return aNumber == 3;
    }

    /// <summary>
    /// この数値が指定された対象の数値より大きいか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <param name="aTargetNumber"></param>
    /// <returns></returns>
    public static bool IsGreaterThan(this int aNumber , int aTargetNumber) {
      return aTargetNumber < aNumber;
    }

    /// <summary>
    /// この数値が指定された対象の数値以上であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <param name="aTargetNumber"></param>
    /// <returns></returns>
    public static bool IsGreaterThanOrEqualTo(this int aNumber, int aTargetNumber) {
      return aTargetNumber <= aNumber;
    }

    /// <summary>
    /// この数値が指定された対象の数値より小さいか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <param name="aTargetNumber"></param>
    /// <returns></returns>
    public static bool IsLessThan(this int aNumber, int aTargetNumber) {
      return aNumber < aTargetNumber;
    }

    /// <summary>
    /// この数値が指定された対象の数値以下であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <param name="aTargetNumber"></param>
    /// <returns></returns>
    public static bool IsLessThanOrEqualTo(this int aNumber, int aTargetNumber) {
      return aNumber <= aTargetNumber;
    }

    /// <summary>
    /// このInteger値が0以下であるかを判定します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsLessThanOrEqualToZero(this int aNumber) {
      return aNumber.IsLessThanOrEqualTo(0);
    }

    /// <summary>
    /// この数値の桁数を返します。
    /// </summary>
    /// <remarks>
    /// マイナス数値の場合は、マイナス記号を桁に含めないように調整しています。
    /// </remarks>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static int Digit(this int aNumber) {
      // The string uses the current culture, so the minus sign is assumed to be one character.
      var 文字 = aNumber.ToString();
      if (aNumber < 0) {//マイナス記号は桁に含めない
        return 文字.Length - 1;
      }
      return 文字.Length;
    }

    /// <summary>
    /// この数値をゼロ埋めする文字列を作成します。
    /// </summary>
    /// <remarks>
    /// 対象の文字列が足りない分はゼロ 0 を詰めることで、指定した桁数を保持します。
    /// 対象の文字列の方が長い場合は文字列長はそのままに更新されます。
    /// </remarks>
    /// <param name="aNumber"></param>
    /// <param name="aZeroDigit"></param>
    /// <returns></returns>
    public static string DigitString(this int aNumber, int aZeroDigit) {
      int 現在桁 = aNumber.Digit();
      // A negative count yields fewer zeros or none, according to StringExtender.Repeat; for 42
      // with 5 digits this gives "000" and the result "00042".
      String 桁ゼロ補完連続値 = StringExtender.Repeat("0", aZeroDigit - 現在桁);

      if(aNumber.IsNegative()) {//この数値がマイナスの場合に、マイナス記号を文字列の先頭記号に挿入します。
        // Drops the sign, pads the magnitude, then puts the sign back in front; for -42 with 5
        // digits this gives "-00042".
        return "-" + 桁ゼロ補完連続値 + aNumber.ToString().Substring(1, aNumber.Digit());
      }
      else {
        return 桁ゼロ補完連続値 + aNumber;
      }
    }

    /// <summary>
    /// この数値が偶数であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsEven(this int aNumber) {
      bool 偶数論理値;

      // In C# the remainder takes the sign of the dividend, so -3 % 2 is -1; this is not 0, and
      // negative numbers are classified correctly.
      偶数論理値 = ((aNumber % 2) == 0);

      return 偶数論理値;
    }

    /// <summary>
    /// この数値が奇数であるか否かを返します。
    /// </summary>
    /// <param name="aNumber"></param>
    /// <returns></returns>
    public static bool IsOdd(this int aNumber) {
      //0は除外する
      if (aNumber == 0) {
        return false;
      }

      //奇数判定を行う。
      if (aNumber.IsEven()) {
        return false;
      }

      // Reached only when the number is not even, and then the number minus one is always even.
      // The exception is int.MinValue, which is even and returns earlier.
      return (aNumber - 1).IsEven();
    }
  }

}
