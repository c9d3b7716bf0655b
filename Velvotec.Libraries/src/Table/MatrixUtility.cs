/*
 * Copies a rectangular block out of a two-dimensional array into a new array, both indexed as
 * [row, column].
 */
using System.Security.Cryptography;
using System;
using static Velvotec.Assertions.Expects;
using Velvotec.Libraries.Collections;

using Int32 = System.Int32;
using Rectangle = System.Drawing.Rectangle;

namespace Velvotec.Libraries.Table
{
    public static class MatrixUtility<T>
    {
        /// <summary>二次元配列から、指定の矩形範囲を切り出した新しい配列を返します。</summary>
        /// <exception cref="System.ArgumentException">配列から、矩形範囲の取得に失敗した場合。</exception>
        public static T[,] GetMatrixByRectangle(T[,] aSourceMatrix, Rectangle aRectangle)
        {
            if (aSourceMatrix == null) { throw new ArgumentNullException("aSourceMatrix"); }

            // Rows come from Height and columns from Width, so y is the first index.
            T[,] result = new T[aRectangle.Height, aRectangle.Width];
            for (int x = 0; x < aRectangle.Width; x++)
            {
                for (int y = 0; y < aRectangle.Height; y++)
                {
                    // Offsets by the rectangle origin. With X=1, Y=2, Width=2 and Height=1,
                    // result[0,0] is source[2,1] and result[0,1] is source[2,2]. Cells outside the
                    // source throw IndexOutOfRangeException.
                    var cell = aSourceMatrix[y + aRectangle.Y, x + aRectangle.X];

                    result[y, x] = cell;
                }
            }

            return result;
        }
    }
}
