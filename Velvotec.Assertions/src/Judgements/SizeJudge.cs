/*
 * Judges a Size or SizeF. Both kinds are widened into one SizeF that every check reads, while the
 * base judge holds the boxed original value for the null and equality checks it inherits. Bounds,
 * Area, Width, Height and WidthAndHeight build bound child judges from that SizeF, so their
 * failures report up through this judge with the member name in the path. The two range properties
 * combine the Width and Height children. The Is and IsNot overloads turn int, float and Size
 * arguments into a SizeF and compare there exactly.
 */
using System.Drawing;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// "Sizeの大きさ"を判定する参考クラスを提供。
    /// <para>v1.3.1.0 : 2014/07/23 </para>
    /// </summary>
    /// <history>
    /// [Version]　v1.3.1.0
    /// [Data]　2014/07/23
    /// [Note]　新規。
    /// </history>
    public class SizeJudge : ObjectJudge
    {
        /// <summary>
        /// 判定するSizeを指定して初期化する。
        /// </summary>
        /// <param name="aTargetSize">判定するSizeを指定します。</param>
        public SizeJudge(Size aTargetSize)
            : this(aTargetSize, string.Empty)
        {
        }

        /// <summary>
        /// 判定するSizeFを指定して初期化する。
        /// </summary>
        /// <param name="aTargetSize">判定するSizeFを指定します。</param>
        public SizeJudge(SizeF aTargetSize)
            : this(aTargetSize, string.Empty)
        {
        }
        /// <summary>
        /// Holds the judged size as floats for all checks. It keeps its initial (0, 0) only on the
        /// internal name-only constructor, where the base target is null.
        /// </summary>
        private readonly SizeF _targetSizeF = new SizeF(0f, 0f);

        /// <summary>
        /// 判定するSizeを指定して初期化する。
        /// </summary>
        /// <param name="aTargetSize">判定するSizeを指定します。</param>
        /// <param name="aTargetName">判定する対象Sizeの名前を指定します。</param>
        public SizeJudge(Size aTargetSize, string aTargetName)
            : base(aTargetSize, aTargetName)
        {
            // The integer width and height widen to float, so a Size(3, 4) is judged exactly like
            // a SizeF(3f, 4f), although the base target stays a boxed Size.
            _targetSizeF = new SizeF(aTargetSize.Width, aTargetSize.Height);
        }

        /// <summary>
        /// 判定するSizeFを指定して初期化する。
        /// </summary>
        /// <param name="aTargetSizeF">判定するSizeFを指定します。</param>
        /// <param name="aTargetName">判定する対象SizeFの名前を指定します。</param>
        public SizeJudge(SizeF aTargetSizeF, string aTargetName)
            : base(aTargetSizeF, aTargetName)
        {
            // The base judge receives the boxed SizeF, so the inherited Is(object) compares
            // against SizeF values rather than Size.
            _targetSizeF = aTargetSizeF;
        }

        /// <summary>
        /// 利用禁止。
        /// </summary>
        /// <param name="aTargetName">利用禁止。</param>
        internal SizeJudge(string aTargetName)
            : base(null, aTargetName)
        {
        }

        /// <summary>
        /// RectangleFの範囲を判定する、参考クラスを取得する。
        /// </summary>
        public RectangleJudge Bounds
        {
            get
            {
                RectangleJudge result = null;
                // IsNull is the base judge's reporting check, so on a non-null size this test also
                // raises a "null" failure to any listener before the child is built. A null target
                // exists only through the internal constructor.
                if (this.IsNull)
                {
                    result = new RectangleJudge(this.TargetName);
                }
                else
                {
                    // The bounds are anchored at the origin; for example, a size of 30 x 20 gives
                    // the rectangle (0, 0, 30, 20).
                    result = new RectangleJudge(new RectangleF(0, 0, this.TargetSizeF.Width, this.TargetSizeF.Height), this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "Bounds");

                return result;
            }
        }

        /// <summary>
        /// SizeFの幅と高さの積の面積を判定する、参考クラスを取得する。
        /// </summary>
        public NumberJudge Area
        {
            get
            {
                NumberJudge result = null;
                if (this.IsNull)
                {
                    result = new NumberJudge(this.TargetName);
                }
                else
                {
                    var size = this.TargetSizeF;
                    // The area is width times height in float; for example, 3 x 4 gives 12, and a
                    // negative width gives a negative area.
                    result = new NumberJudge(size.Width * this.TargetSizeF.Height, this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "Area");

                return result;
            }
        }

        /// <summary>
        /// SizeFの幅を判定する、参考クラスを取得する。
        /// </summary>
        public NumberJudge Width
        {
            get
            {
                NumberJudge result = null;
                if (this.IsNull)
                {
                    result = new NumberJudge(this.TargetName);
                }
                else
                {
                    // The child judges the width alone, and its failures are reported with "Width"
                    // added to the path.
                    result = new NumberJudge(this.TargetSizeF.Width, this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "Width");

                return result;
            }
        }

        /// <summary>
        /// SizeFの高さを判定する、参考クラスを取得する。
        /// </summary>
        public NumberJudge Height
        {
            get
            {
                NumberJudge result = null;
                if (this.IsNull)
                {
                    result = new NumberJudge(this.TargetName);
                }
                else
                {
                    result = new NumberJudge(this.TargetSizeF.Height, this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "Height");

                return result;
            }
        }

        /// <summary>
        /// SizeFの幅と高さを判定する、参考クラスを取得する。
        /// </summary>
        public NumberCollectionJudge WidthAndHeight
        {
            get
            {
                NumberCollectionJudge result = null;
                if (this.IsNull)
                {
                    result = new NumberCollectionJudge(this.TargetName);
                }
                else
                {
                    // The collection holds width then height, in that order; for example, SizeF(5,
                    // 7) gives { 5, 7 }.
                    result = new NumberCollectionJudge(new float[] { this.TargetSizeF.Width, this.TargetSizeF.Height }, this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "WidthAndHeight");

                return result;
            }
        }

        /// <summary>
        /// SizeFの幅と高さが、マイナスではないことを判定する、参考クラスを取得する。
        /// </summary>
        public bool WidthAndHeightIsGreaterThanMinus
        {
            get
            {
                // Each read of Width builds a fresh bound child, so a failure here is reported
                // under "Width", and Height is not checked once Width has failed. Zero passes, so
                // (0, 0) returns true.
                if (this.Width.IsGreaterThanOrEqualTo(0m) == false)
                {
                    return false;
                }

                if (this.Height.IsGreaterThanOrEqualTo(0m) == false)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// SizeFの幅と高さが、0より大きいことを判定する、参考クラスを取得する。
        /// </summary>
        public bool WidthAndHeightIsGreaterThanZero
        {
            get
            {
                // The bound is strict. For example, (5, 0) passes the Width test but fails Height,
                // so the result is false and the failure is reported under "Height".
                if (this.Width.IsGreaterThan(0m) == false)
                {
                    return false;
                }

                if (this.Height.IsGreaterThan(0m) == false)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 判定するSizeFを取得します。
        /// </summary>
        protected SizeF TargetSizeF
        {
            get { return _targetSizeF; }
        }

        /// <summary>
        /// 大きさが、期待値と一致するかどうか判定する。
        /// </summary>
        /// <param name="anExpectedWidth">期待する幅を指定します。</param>
        /// <param name="anExpectedHeight">期待する高さを指定します。</param>
        /// <returns>一致するならtrue、そうでなければfalseを返します。</returns>
        public bool Is(int anExpectedWidth, int anExpectedHeight)
        {
            // The int, float and Size overloads all convert to SizeF and defer to Is(SizeF), so
            // every comparison happens in one place.
            return Is(new SizeF(anExpectedWidth, anExpectedHeight));
        }

        /// <summary>
        /// 大きさが、期待値と一致するかどうか判定する。
        /// </summary>
        /// <param name="anExpectedWidth">期待する幅を指定します。</param>
        /// <param name="anExpectedHeight">期待する高さを指定します。</param>
        /// <returns>一致するならtrue、そうでなければfalseを返します。</returns>
        public bool Is(float anExpectedWidth, float anExpectedHeight)
        {
            return Is(new SizeF(anExpectedWidth, anExpectedHeight));
        }

        /// <summary>
        /// 大きさが、期待値と一致するかどうか判定する。
        /// </summary>
        /// <param name="anExpectedSize">大きさを指定します。</param>
        /// <returns>一致するならtrue、そうでなければfalseを返します。</returns>
        public bool Is(Size anExpectedSize)
        {
            return Is(new SizeF(anExpectedSize.Width, anExpectedSize.Height));
        }

        /// <summary>
        /// 大きさが、期待値と一致するかどうか判定する。
        /// </summary>
        /// <param name="anExpectedSizeF">大きさを指定します。</param>
        /// <returns>一致するならtrue、そうでなければfalseを返します。</returns>
        public bool Is(SizeF anExpectedSizeF)
        {
            // The IsNull test runs first and, for a non-null target, raises its own "null" report
            // before the comparison. SizeF equality compares both floats exactly with no
            // tolerance, and a mismatch leaves the expected size as the latest message.
            if (this.IsNull || this.TargetSizeF != anExpectedSizeF)
            {
                this.OnFailedInfoChanged(CreateExpectedMessage(anExpectedSizeF));

                return false;
            }

            return true;
        }

        /// <summary>
        /// 大きさが、期待値と一致しないかどうか判定する。
        /// </summary>
        /// <param name="aWidth">幅を指定します。</param>
        /// <param name="aHeight">高さを指定します。</param>
        /// <returns>一致しなければtrue、そうでなければfalseを返します。</returns>
        public bool IsNot(int aWidth, int aHeight)
        {
            // Like the Is overloads, every IsNot overload converts to SizeF and defers to
            // IsNot(SizeF).
            return IsNot(new SizeF(aWidth, aHeight));
        }

        /// <summary>
        /// 大きさが、期待値と一致しないかどうか判定する。
        /// </summary>
        /// <param name="aWidth">幅を指定します。</param>
        /// <param name="aHeight">高さを指定します。</param>
        /// <returns>一致しなければtrue、そうでなければfalseを返します。</returns>
        public bool IsNot(float aWidth, float aHeight)
        {
            return IsNot(new SizeF(aWidth, aHeight));
        }

        /// <summary>
        /// 大きさが、期待値と一致しないかどうか判定する。
        /// </summary>
        /// <param name="aProhibitedSize">大きさを指定します。</param>
        /// <returns>一致しなければtrue、そうでなければfalseを返します。</returns>
        public bool IsNot(Size aProhibitedSize)
        {
            return IsNot(new SizeF(aProhibitedSize.Width, aProhibitedSize.Height));
        }

        /// <summary>
        /// 大きさが、期待値と一致しないかどうか判定する。
        /// </summary>
        /// <param name="aProhibitedSize">大きさを指定します。</param>
        /// <returns>一致しなければtrue、そうでなければfalseを返します。</returns>
        public bool IsNot(SizeF aProhibitedSize)
        {
            // A null target fails here too, so IsNot is not simply the negation of Is: for a null
            // target both return false.
            if (this.IsNull || this.TargetSizeF == aProhibitedSize)
            {
                this.OnFailedInfoChanged(CreateExpectedMessage("not", aProhibitedSize));

                return false;
            }

            return true;
        }
    }
}
