/*
 * Provides two numeric helpers: one builds a list that holds each integer of a range once, in
 * random order, and the other turns a current count against a target count into a whole-number
 * percentage. The permutation builder draws values with MersenneTwisterRandom.Next(int, int),
 * whose upper bound is inclusive, and it narrows the draw range as the edge values are used up.
 */
namespace Velvotec.Libraries.Mathematics
{
    using Velvotec.Libraries.Collections;
    using System;
    using Velvotec.Libraries.Environments;
    using Velvotec.Libraries.Reflections;

    ///<summary>
    /// 数学に関する静的ユーティリティクラスです。
    ///</summary>
    public static class MathUtility
    {
        ///<summary>
        /// 上限値以下、下限値以上の任意の整数からなるVelvotec.Libraries.Collections.List&lt;int&gt;を生成します。
        ///</summary>
        ///<param name="anUpper">上限です。</param>
        ///<returns>Velvotec.Libraries.Collections.list&lt;int&gt;です。</returns>
        public static List<int> CreateRandomizedPermutationNumbers(int anUpper)
        {
            // The one-argument form fixes the lower bound at 0, so values are drawn from 0 through
            // anUpper, both inclusive.
            return CreateRandomizedPermutationNumbers(0, anUpper);
        }

        ///<summary>
        /// 上限値以下、下限値以上の任意の整数からなるVelvotec.Libraries.Collections.List&lt;int&gt;を生成します。
        ///</summary>
        ///<param name="aLower">下限です。</param>
        ///<param name="anUpper">上限です。</param>
        ///<returns>Velvotec.Libraries.Collections.list&lt;int&gt;です。</returns>
        public static List<int> CreateRandomizedPermutationNumbers(int aLower, int anUpper)
        {
            // Reversed bounds are swapped, so (5, 2) behaves like (2, 5).
            if (anUpper < aLower)
            {
                int swapValue = anUpper;
                anUpper = aLower;
                aLower = swapValue;
            }

            List<int> lRandomizedPermutationNumbers = new List<int>();
            int lNumberRange = aLower.Difference(anUpper);
            // A zero difference returns a list holding only aLower, without drawing any number.
            if (lNumberRange == 0)
            {
                lRandomizedPermutationNumbers.Add(aLower);
                return lRandomizedPermutationNumbers;
            }
            // 疑似乱数に 数値 を渡しているだけであって、関係はない
            int lLowerLimit = aLower;
            int lUpperLimit = anUpper;
            int lNewNumber;

            // Each pass redraws until it gets a value not yet in the list, then appends it, and
            // the loop stops once lNumberRange + 1 values are held. Drawing an edge value shrinks
            // the range by one from that side: for 2..5, drawing 2 moves the lower limit to 3,
            // while drawing 4 leaves the range as it is. Only values already taken are ever
            // dropped, so every missing value stays drawable.
            while (true)
            {
                do
                {
                    lNewNumber = new MersenneTwisterRandom((int)Time.Count).Next(lLowerLimit, lUpperLimit);
                } while (lRandomizedPermutationNumbers.Has(lNewNumber));

                lRandomizedPermutationNumbers.Add(lNewNumber);

                // 取得する乱数の個数分の処理が完了したら終了します。
                if (lRandomizedPermutationNumbers.Count == lNumberRange + 1)
                    break;

                // 新しい乱数の値によって、次回指定する乱数の範囲を設定します。

                if (lNewNumber <= lLowerLimit)
                    // 乱数が下限以下ならば下限値を増やして小さい範囲にします。
                    lLowerLimit++;
                else if (lUpperLimit <= lNewNumber)
                    // 乱数が上限以上ならば上限値を減らして小さい範囲にします。
                    lUpperLimit--;
            }

            return lRandomizedPermutationNumbers;
        }

        ///<summary>
        /// 確定した対象件数に対する現在件数のパーセント値を取得します。
        ///</summary>
        ///<param name="aTargetCount">確定した対象件数です。</param>
        ///<param name="aCurrentCount">現在件数です。</param>
        ///<returns>パーセント値です。</returns>
        public static int GetPercentage(int aTargetCount, int aCurrentCount)
        {
            // Delegates with no cap, so results above 100 are returned as computed.
            return GetPercentage(aTargetCount, aCurrentCount, false);
        }

        ///<summary>
        /// パーセント値を取得します。
        ///</summary>
        ///<param name="aTargetCount">対象件数です。</param>
        ///<param name="aCurrentCount">現在件数です。</param>
        ///<param name="isUpperOneHundred">100 (%) を限度に丸めたい場合は true ,そうでない場合は他を指定します。</param>
        ///<returns>パーセント値です。</returns>
        public static int GetPercentage(int aTargetCount, int aCurrentCount, bool isUpperOneHundred)
        {
            // Equal counts return 100 before any division, and this also covers 0 of 0.
            if (aTargetCount == aCurrentCount)
            {
                return 100;
            }

            double lTargetCount = aTargetCount;
            double lCurrentCount = aCurrentCount;
            // Dividing as doubles keeps the fraction: a target of 8 and a current of 3 give 0.375,
            // and the cast below truncates 37.5 to 37.
            double lPercentage = lCurrentCount / lTargetCount;

            // A ratio below zero, such as 3 of -8 or -5 of 0, returns 0.
            if (lPercentage < 0)
            {
                return 0;
            }

            // A positive count over a zero target yields infinity, which is reported as 0 rather
            // than cast.
            int lPercentageValue = double.IsInfinity(lPercentage) ? 0 : (int)(lPercentage * 100.0d);

            // Values over 100 are capped only when requested: 6 of 4 gives 150 uncapped and 100
            // capped.
            if (isUpperOneHundred && 100 < lPercentageValue)
            {
                return 100;
            }

            return lPercentageValue;
        }
    }

}
