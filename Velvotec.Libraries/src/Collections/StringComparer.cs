namespace Velvotec.Libraries.Collections
{
    using System.Collections;
    using System.Collections.Generic;

    ///<summary>
    /// 文字列比較処理を提供します。
    ///</summary>
    ///<remarks>
    /// ソートなどにおいて使用します。
    ///</remarks>
    public class StringComparer : IComparer<string>, IComparer
    {
        #region IComparer メンバ

        ///<summary>
        /// 2 つのインスタンスを比較し、一方が他方より小さいか等しいか大きいかを示す値を返します。
        ///</summary>
        ///<param name="x">比較する 1 つ目のオブジェクト</param>
        ///<param name="y">比較する 2 つ目のオブジェクト</param>
        ///<returns>Less than zero : xがyよりも小さい。
        /// Zero : xがyと等しい。
        /// Greater than zero : xがyよりも大きい。</returns>
        public int Compare(object x, object y)
        {
            // Compares by ToString, so a null argument throws; uses the current culture's
            // ordering.
            return string.Compare(x.ToString(), y.ToString());
        }

        #endregion
        #region IComparer<string> メンバ

        ///<summary>
        /// 2 つの文字列を比較し、一方が他方より小さいか等しいか大きいかを示す値を返します。
        ///</summary>
        ///<param name="x">比較する 1 つ目の文字列</param>
        ///<param name="y">比較する 2 つ目の文字列</param>
        ///<returns>Less than zero : xがyよりも小さい。
        /// Zero : xがyと等しい。
        /// Greater than zero : xがyよりも大きい。</returns>
        public int Compare(string x, string y)
        {
            // Culture-sensitive comparison; null sorts before any string.
            return string.Compare(x, y);
        }

        #endregion
    }

}
