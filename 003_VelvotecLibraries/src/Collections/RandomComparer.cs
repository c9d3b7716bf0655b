namespace Velvotec.Libraries.Collections
{
    using System.Collections.Generic;
    using Environments;
    using Mathematics;

    ///<summary>
    /// 乱数比較処理を提供します。
    ///</summary>
    ///<typeparam name="T">要素の型です。</typeparam>
    ///<remarks>
    /// シャッフル静的ユーティリティ(Velvotec.Libraries.Utilityの)などで使用します。
    ///</remarks>
    public class RandomComparer<T> : IComparer<T>
    {
        ///<summary>
        /// 比較結果を取得します。
        ///</summary>
        ///<param name="aXItem">X要素です。</param>
        ///<param name="aYItem">Y要素です。</param>
        ///<returns>比較結果です。</returns>
        public int Compare(T aXItem, T aYItem)
        {
            // 高精度にするため、MersenneTwisterRandomクラスやTime.MillisecondsCountを使用する

            int lRandomValue = new MersenneTwisterRandom((int)Time.MillisecondsCount).Next();

            // Every call seeds a new generator from the clock, so results vary between calls and
            // the comparer is not consistent for a sort.
            if (lRandomValue.IsEven())
                return lRandomValue;
            else
                return lRandomValue * -1;
        }

    }
}
