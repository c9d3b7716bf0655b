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
        // 高精度にするため、MersenneTwisterRandomクラスやTime.MillisecondsCountを使用する
        // (the generator is seeded once, so calls within one millisecond still differ)
        private readonly MersenneTwisterRandom _random = new MersenneTwisterRandom((int)Time.MillisecondsCount);

        ///<summary>
        /// 比較結果を取得します。
        ///</summary>
        ///<param name="aXItem">X要素です。</param>
        ///<param name="aYItem">Y要素です。</param>
        ///<returns>比較結果です。</returns>
        public int Compare(T aXItem, T aYItem)
        {
            int lRandomValue = _random.Next();

            if (lRandomValue.IsEven())
                return lRandomValue;
            else
                return lRandomValue * -1;
        }

    }
}
