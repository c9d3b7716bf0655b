/*
 * Generates pseudo-random numbers with the Mersenne Twister algorithm. A 624-word state table is
 * filled from the seed and regenerated in one block each time all of its words have been handed
 * out, and each word is tempered by shifts and masks on the way out. GenerateUInt32 is the single
 * source of bits: NextDouble scales it into [0, 1), the int overloads scale that double, NextBytes
 * calls Next(256) once per byte, and the NextUInt32 overloads scale the raw word directly.
 */
namespace Velvotec.Libraries.Mathematics
{
    using System;

    ///<summary>
    /// メルセンヌ・ツイスターアルゴリズムに準拠した疑似乱数を取得する機能を提供します。
    ///</summary>
    public class MersenneTwisterRandom : Random
    {
        #region 定数

        ///<summary>
        /// 下位ビットマスクです。
        ///</summary>
        private const uint LowerMask = 0x7fffffff;

        ///<summary>
        /// 中間位置です。
        ///</summary>
        private const int M = 397;

        ///<summary>
        /// 0x9908b0df です。
        ///</summary>
        private const uint MatrixA = 0x9908b0df;

        ///<summary>
        /// 状態ベクトルの長さです。
        ///</summary>
        private const int N = 624;

        ///<summary>
        /// テンパリング用のビットマスク B です。
        ///</summary>
        private const uint TemperingMaskB = 0x9d2c5680;

        ///<summary>
        /// テンパリング用のビットマスク C です。
        ///</summary>
        private const uint TemperingMaskC = 0xefc60000;

        ///<summary>
        /// 上位ビットマスクです。
        ///31bitビットシフトした値が定数です。
        ///</summary>
        private const uint UpperMask = 0x80000000;

        /// <summary>
        /// 状態ベクトルです。
        /// </summary>
        private readonly uint[] _mt = new uint[N];

        #endregion

        #region 通常変数

        /// <summary>
        /// Index of the next state word to hand out. The constructor leaves it at N, so the first
        /// GenerateUInt32 call regenerates the whole table before reading from it.
        /// </summary>
        private short _mti;

        #endregion

        #region コンストラクタ

        ///<summary>
        /// シード値を指定して初期化します。
        ///</summary>
        ///<param name="aSeedNumber">シード(乱数表)値です。</param>
        public MersenneTwisterRandom(double aSeedNumber)
            : this((uint)aSeedNumber)
        {
        }

        ///<summary>
        /// シード値を指定して初期化します。
        ///</summary>
        ///<param name="aSeedNumber">シード(乱数表)値です。</param>
        public MersenneTwisterRandom(int aSeedNumber)
            : this((uint)aSeedNumber)
        {
        }

        ///<summary>
        /// シード値を指定して初期化します。
        ///</summary>
        ///<param name="aSeedNumber">シード(乱数表)値です。</param>
        public MersenneTwisterRandom(uint aSeedNumber)
        {
            // The seed becomes the first state word; in the default unchecked context, a negative
            // int seed arrives here reinterpreted as a large unsigned value.
            _mt[0] = aSeedNumber & 0xffffffff;
            _mti = 1;
            while (_mti < N)
            {
                // Each remaining word is the previous word times 69069 in uint arithmetic, so the
                // product wraps to 32 bits.
                _mt[_mti] = ((69069 * _mt[_mti - 1]) & 0xffffffff);
                ++_mti;
            }
        }

        #endregion
        #region メソッド

        ///<summary>
        /// 疑似乱数整数を 0 以上、int.MaxValue 未満まで取得します。
        ///</summary>
        ///<returns>疑似乱数整数です。</returns>
        public override int Next()
        {
            // Returns 0 through int.MaxValue - 1, since Next(int) excludes its bound.
            return this.Next(int.MaxValue);
        }

        ///<summary>
        /// 疑似乱数整数を 0 以上、aMaximumNumber で指定した値未満まで取得します。
        ///</summary>
        ///<param name="aMaximumNumber">疑似乱数整数に含めない最大値です。</param>
        ///<returns>疑似乱数整数です。</returns>
        ///<exception cref="System.ArgumentOutOfRangeException">aMaximumNumber がマイナスの場合は発生します。</exception>
        public override int Next(int aMaximumNumber)
        {
            // A negative bound throws, and a bound of zero returns 0 without consuming a state
            // word.
            if (aMaximumNumber.IsNegative())
            {
                throw new ArgumentOutOfRangeException("aMaximumNumber", "マイナスです。");
            }

            if (aMaximumNumber == 0)
            {
                return 0;
            }

            // Scales the [0, 1) double and truncates the result: a NextDouble of 0.75 with a bound
            // of 10 gives 7, so results run from 0 to bound - 1.
            return (int) (this.NextDouble()*aMaximumNumber);
        }

        ///<summary>
        /// 疑似乱数整数を aMinimumNumber 以上、aMaximumNumber で指定した値以下まで取得します。
        ///</summary>
        ///<param name="aMinimumNumber">疑似乱数整数に含める最小値です。</param>
        ///<param name="aMaximumNubmer">疑似乱数整数に含める最大値です。</param>
        ///<returns>疑似乱数整数です。</returns>
        public int Next(int aMinimumNumber, int aMaximumNubmer)
        {
            // Reversed bounds are swapped, and equal bounds return that value without consuming a
            // state word.
            if (aMaximumNubmer < aMinimumNumber)
            {
                int swapValue = aMinimumNumber;
                aMinimumNumber = aMaximumNubmer;
                aMaximumNubmer = swapValue;
            }

            if (aMaximumNubmer == aMinimumNumber)
            {
                return aMinimumNumber;
            }

            // Raising the maximum by one makes it inclusive: for 3 and 7 this calls Next(5) and
            // adds 3, which gives 3 through 7.
            aMaximumNubmer++;
            return this.Next(aMaximumNubmer - aMinimumNumber) + aMinimumNumber;
        }

        ///<summary>
        /// 疑似乱数バイトで要素 aBuffers を 0 以上、256 未満で埋めます。
        ///</summary>
        ///<param name="someBuffers">乱数バイトバッファです。</param>
        public override void NextBytes(byte[] someBuffers)
        {
            if (someBuffers == null)
            {
                throw new ArgumentNullException("someBuffers");
            }

            int buffersLength = someBuffers.Length;
            for (int i = 0; i < buffersLength; i++)
            {
                // Each byte takes its own 32-bit draw, scaled by Next(256) into 0 to 255.
                someBuffers[i] = (byte) this.Next(256);
            }
        }

        ///<summary>
        /// 疑似乱数浮動小数点を 0 以上、1 未満まで取得します。
        ///</summary>
        ///<returns>疑似乱数浮動小数点です。</returns>
        public override double NextDouble()
        {
            // Dividing by 2^32 rather than 2^32 - 1 keeps the result below 1: the largest word,
            // 0xFFFFFFFF, gives about 0.9999999998.
            return GenerateUInt32()/(double) 0x100000000;
        }

        /// <summary>
        /// 疑似乱数整数を 0～uint.MaxValue まで取得します。
        /// </summary>
        /// <returns>疑似乱数整数です。</returns>
        public virtual uint NextUInt32()
        {
            return GenerateUInt32();
        }

        /// <summary>
        /// 疑似乱数整数を 0～aMaximumNumber まで取得します。
        /// </summary>
        /// <param name="aMaximumNumber">疑似乱数整数の最大値です。</param>
        /// <returns>疑似乱数整数です。</returns>
        public virtual uint NextUInt32(uint aMaximumNumber)
        {
            // Divides by the step 0xFFFFFFFF / max, so the result reaches max only when the word
            // is 0xFFFFFFFF; with max 10, a word of 2147483647 gives 4.
            return (uint)(GenerateUInt32() / ((double)0xffffffff / aMaximumNumber));
        }

        /// <summary>
        /// 疑似乱数整数を aMinimumNumber～aMaximumNumber まで取得します。
        /// </summary>
        /// <param name="aMinimumNumber">疑似乱数整数の最小値です。</param>
        /// <param name="aMaximumNumber">疑似乱数整数の最大値です。</param>
        /// <returns>疑似乱数整数です。</returns>
        /// <exception cref="ArgumentOutOfRangeException">aMaximumNumber が aMinimumNumber 以下の場合は発生します。</exception>
        public virtual uint NextUInt32(uint aMinimumNumber, uint aMaximumNumber)
        {
            // Equal or reversed bounds throw here instead of being swapped as in the int overload.
            if (aMaximumNumber <= aMinimumNumber)
            {
                throw new ArgumentOutOfRangeException("aMaximumNumber", "aMinimumNumber 以下です。");
            }

            // Uses the same scaling as the single-bound form over the width max - min and then
            // adds min, so results run from min to max.
            return
                (uint)
                ((GenerateUInt32() / ((double)0xffffffff / (aMaximumNumber - aMinimumNumber))) + aMinimumNumber);
        }

        ///<summary>
        /// 疑似乱数整数を 0以上、uint.MaxValue 以下まで取得します。
        ///</summary>
        ///<returns>疑似乱数整数です。</returns>
        protected uint GenerateUInt32()
        {
            uint y;
            short k;

            // Once every state word has been handed out, all 624 words are regenerated in place
            // before the next one is read.
            if (_mti >= N)
            {
                // Words 0 to 226 mix with the word 397 places ahead, which has not yet been
                // regenerated in this pass.
                for (k = 0; k < N - M; ++k)
                {
                    // y joins the top bit of this word with the low 31 bits of the next one;
                    // Mag01[y & 1] adds MatrixA only when y is odd, without a branch.
                    y = (_mt[k]&UpperMask) | (_mt[k + 1]&LowerMask);
                    _mt[k] = _mt[k + M] ^ (y >> 1) ^ Mag01[y & 0x1];
                }

                // Words 227 to 622 take their partner at k + M - N, which is 227 places back and
                // already regenerated in this pass.
                for (; k < N - 1; ++k)
                {
                    y = (_mt[k]&UpperMask) | (_mt[k + 1]&LowerMask);
                    _mt[k] = _mt[k + (M - N)] ^ (y >> 1) ^ Mag01[y & 0x1];
                }

                // The last word pairs with word 0 and word M - 1 to close the wrap-around.
                y = (_mt[N - 1]&UpperMask) | (_mt[0]&LowerMask);
                _mt[N - 1] = _mt[M - 1] ^ (y >> 1) ^ Mag01[y & 0x1];

                _mti = 0;
            }

            // Reads the current word and advances the index for the next call.
            y = _mt[_mti++];

            // Tempering applies a right shift of 11, a left shift of 7 masked with B, a left shift
            // of 15 masked with C and a right shift of 18, each XORed back into y; the stored
            // state word is left unchanged.
            y ^= TemperingShiftU(y);
            y ^= TemperingShiftS(y) & TemperingMaskB;
            y ^= TemperingShiftT(y) & TemperingMaskC;
            y ^= TemperingShiftL(y);

            return y;
        }

        ///<summary>
        /// ビットシフトの計算を行います。
        ///</summary>
        ///<param name="y">計算対象ビット値です。</param>
        ///<returns>計算後のビット値です。</returns>
        private static uint TemperingShiftL(uint y)
        {
            return y >> 18;
        }

        ///<summary>
        /// ビットシフトの計算を行います。
        ///</summary>
        ///<param name="y">計算対象ビット値です。</param>
        ///<returns>計算後のビット値です。</returns>
        private static uint TemperingShiftS(uint y)
        {
            return y << 7;
        }

        ///<summary>
        /// ビットシフトの計算を行います。
        ///</summary>
        ///<param name="y">計算対象ビット値です。</param>
        ///<returns>計算後のビット値です。</returns>
        private static uint TemperingShiftT(uint y)
        {
            return y << 15;
        }

        ///<summary>
        /// ビットシフトの計算を行います。
        ///</summary>
        ///<param name="y">計算対象ビット値です。</param>
        ///<returns>計算後のビット値です。</returns>
        private static uint TemperingShiftU(uint y)
        {
            return y >> 11;
        }

        #endregion
        #region 静的変数

        ///<summary>
        /// ビット値は規定値で初期化します。
        ///</summary>
        private static readonly uint[] Mag01 = new uint[] {0x0, MatrixA};

        #endregion
    }
}
