using System;
using System.Text;
using Velvotec.Libraries.Collections;
using Velvotec.Assertions;
using Velvotec.Assertions.Core;

namespace Velvotec.Libraries.Text
{
    /// <summary>
    /// Google 独特の包含条件構文を解析し、与えられた文字列が寛容かどうか判定する機能を提供します。
    /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 }</para>
    /// <list type="bullet">
    ///    <listheader>IPredicator&lt;string&gt; メンバ</listheader>
    ///    <item><see cref="IPredicator&lt;string&gt;.IsMatch"/></item>
    /// </list>
    /// </summary>
    public class GoogleSearchSyntaxPredicator : IPredicator<string>
    {
        /// <summary>
        /// Holds the top-level syntaxes after OR folding. IsMatch combines them with AND.
        /// </summary>
        private readonly List<ISyntax> _syntaxes = new List<ISyntax>();


        /// <summary>
        /// 指定したパターンの文字列を初期化します。
        /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
        /// </summary>
        /// <param name="aPatternText">判定に用いられるパターン。</param>
        public GoogleSearchSyntaxPredicator(string aPatternText)
        {
            // A null pattern is rejected. An empty pattern produces no syntaxes, and IsMatch then
            // always returns false.
            Expects.ForArgument.That(aPatternText, "aPatternText").InstanceIsCreated();

            // 文字列の走査を開始する。
            CharacterVisitor exploreVisitor = new CharacterVisitor(aPatternText);
            // Replaced at the start of each token, so text never carries over between tokens.
            StringBuilder buffer = new StringBuilder();

            // 走査カーソルが、文字列の終端を超えるまで回し続ける。
            while (false == exploreVisitor.IsOverIndex)
            {
                // 半角スペースが連続した個所が無いかどうか。ここでは、文字列を走査する。
                if (exploreVisitor.IsCurrentSpace)
                {
                    // スペースの直後の文字列を参照しておく。
                    exploreVisitor.MoveToLastSpace();
                    // MoveToLastSpace stops on the last space of a run, and this step moves onto
                    // the first character after it.
                    exploreVisitor.MoveNext();
                }

                // ここに来たら、新規の文字列バッファが必要になる。
                buffer = new StringBuilder();

                // アイテムがまだあるかどうか。
                if (exploreVisitor.IsOverIndex)
                    break;


                // - （除外）だったら。
                if (exploreVisitor.Current == '-')
                {
                    // "-" consumes characters up to the next space or the end of the text. A lone
                    // trailing "-" has no next character, so it adds no syntax at all.
                    while (exploreVisitor.HasNext)
                    {
                        exploreVisitor.MoveNext();
                        buffer.Append(exploreVisitor.Current);

                        // The space is appended to the buffer before Trim. For "-foo bar" the
                        // buffer is "foo " and the stored pattern is "foo".
                        if (exploreVisitor.Current == ' ' || false == exploreVisitor.HasNext)
                        {
                            // The trimmed text may be empty. For "- x" the result is
                            // NotSyntax(""), whose outcome depends on WildCardPredicator.
                            Syntaxes.Add(new NotSyntax(buffer.ToString().Trim()));
                            break;
                        }
                    }
                }

                // " （完全一致）だったら。
                else if (exploreVisitor.Current == '"')
                {
                    // The phrase runs up to the closing quote. An unclosed quote ends the phrase
                    // at the text end but drops the last character: "\"abc" gives "ab".
                    while (exploreVisitor.HasNext)
                    {
                        exploreVisitor.MoveNext();

                        // The check runs before the append, so the closing quote is never stored.
                        // The outer MoveNext then steps past it.
                        if (exploreVisitor.Current == '"' || false == exploreVisitor.HasNext)
                        {
                            Syntaxes.Add(new MatchSyntax(buffer.ToString().Trim()));
                            break;
                        }

                        // Spaces inside quotes are kept, so "a b" becomes one MatchSyntax, with
                        // only the ends trimmed.
                        buffer.Append(exploreVisitor.Current);
                    }
                }

                // OR だったら。
                else if (exploreVisitor.IsCurrentStartWith("OR ") || exploreVisitor.IsCurrentStartWith("or "))
                {
                    // Two moves put the cursor on the space after OR. The outer MoveNext then
                    // lands on the next token.
                    exploreVisitor.MoveNext();
                    exploreVisitor.MoveNext();

                    // A placeholder only. Its operands are attached in the folding pass below.
                    Syntaxes.Add(new OrSyntax());
                }

                // なんだか解らなかったら。
                else
                {
                    // まだ次の文字がある場合、リアル文字の連なりとして処理する。
                    if (exploreVisitor.HasNext)
                    {
                        // このカーソルに、カーソルが半角スペースに行き当たるまで、文字の連なりをひたすらバッファに突っ込む。
                        while (exploreVisitor.HasNext)
                        {
                            // The current character is added before moving on, so the word's first
                            // character is never lost.
                            buffer.Append(exploreVisitor.Current);
                            exploreVisitor.MoveNext();

                            // When the end of the text is reached, the last character is appended
                            // here, so "ab" at the end yields "ab". A trailing space is removed by
                            // Trim.
                            if (exploreVisitor.Current == ' ' || false == exploreVisitor.HasNext)
                            {
                                // 半角スペースも何故か加えるっと。
                                buffer.Append(exploreVisitor.Current);
                                Syntaxes.Add(new MatchSyntax(buffer.ToString().Trim()));
                                break;
                            }
                        }
                    }

                    // そうでない場合
                    else
                    {
                        // A one-character word at the very end of the text has no next character,
                        // so it is stored directly.
                        buffer.Append(exploreVisitor.Current);
                        Syntaxes.Add(new MatchSyntax(buffer.ToString().Trim()));
                    }
                }

                // Steps past the delimiter or token end left by the branch above.
                exploreVisitor.MoveNext();
            }

            // OrSyntax を走査しながら、左右の構文要素を加えてゆく。
            for (int i = 0; i < this.Syntaxes.Count; i++)
            {
                // The fold runs left to right, and each OR takes its neighbours only once. In "a
                // OR b OR c" the first OR takes a and b; the second OR then takes the first OR as
                // its left side and c as its right, nesting to the left.
                if (this.Syntaxes[i].GetType().Is(typeof(OrSyntax)))
                {
                    OrSyntax os = (OrSyntax)this.Syntaxes[i];

                    // ひとつ手前の足場を取る。
                    if (i != 0)
                    {
                        // The left operand is taken before it is removed. Removing it shifts the
                        // OR down to i-1, so the i-- keeps i pointing at the OR.
                        os.LeftSyntax = this.Syntaxes[i - 1];

                        // 右手に _syntaxes そのものが渡される可能性があるので、先に削除しておく。
                        this.Syntaxes.RemoveAt(i - 1);

                        // With the index corrected, the right operand is found at i + 1.
                        i--;
                    }

                    // ひとつ先の足場を取る。
                    if (i != (this.Syntaxes.Count - 1))
                    {
                        // An OR at the end has no right operand and keeps RightSyntax null. An OR
                        // at the start keeps LeftSyntax null.
                        os.RightSyntax = this.Syntaxes[i + 1];
                        this.Syntaxes.RemoveAt(i + 1);
                    }
                }
            }
        }


        private List<ISyntax> Syntaxes
        {
            get { return _syntaxes; }
        }


        /// <summary>
        /// 与えられた文字列が、この判定機が予め持っているパターンに合致するかどうかを判定します。
        /// <para>( 2008-09-03 - Wed ) - encode/_27c28c9c73db7b9b05be41dec640aa933a745e9c WildCardPredicator を使用。</para>
        /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
        /// </summary>
        /// <param name="aText">流し込み検査された文字列。</param>
        /// <returns>一致していれば true。</returns>
        public bool IsMatch(string aText)
        {
            // 構文がない場合は、常に false。
            if (Int32Extender.IsZero(this.Syntaxes.Count))
                return false;

            // すべての構文に一致していれば、true。
            foreach (ISyntax syntax in this.Syntaxes)
            {
                // All top-level syntaxes must match (AND). Evaluation stops at the first one that
                // fails.
                if (false == syntax.IsMatch(aText))
                    return false;

                continue; // else
            }

            return true;
        }


        /// <summary>
        /// 構文要素を処理する処理クラスが実装するインターフェイスの定義。
        /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
        /// </summary>
        private interface ISyntax
        {
            /// <summary>
            /// 構文の文字列パターンを取得します。
            /// </summary>
            string Pattern { get; }


            /// <summary>
            /// 与えられた文字列が、この構文インスタンスの処理に適応するかどうかを判別します。
            /// </summary>
            /// <param name="aText">対象の文字列。</param>
            /// <returns>適応する場合は true、しない場合は false。</returns>
            bool IsMatch(string aText);
        }


        /// <summary>
        /// 文字列が一致しているかどうかを判定します。
        /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
        /// <list type="bullet">
        ///    <listheader>ISyntax メンバ</listheader>
        ///    <item><see cref="IsMatch"/></item>
        ///    <listheader>GoogleSearchSyntaxPredicator.ISyntax メンバ</listheader>
        ///    <item><see cref="GoogleSearchSyntaxPredicator.ISyntax.Pattern"/></item>
        /// </list>
        /// </summary>
        private class MatchSyntax : ISyntax
        {
            private readonly string _pattern;


            /// <summary>
            /// パターンを与えて初期化する。
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
            /// </summary>
            /// <param name="aPattern">判定に用いられるパターン。WildCard 文字が付くことがある。</param>
            public MatchSyntax(string aPattern)
            {
                // The pattern may be empty after trimming; only null is rejected.
                Expects.ForArgument.That(aPattern, "aPattern").InstanceIsCreated();
                _pattern = aPattern;
            }


            /// <summary>
            /// この構文を判定する文字列パターンを取得します。
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 コンストラクタより抜粋 }</para>
            /// </summary>
            public string Pattern
            {
                get { return _pattern; }
            }

            /// <summary>
            /// 与えられた文字列が、この構文インスタンスの処理に適応するかどうかを判別します。
            /// <para>( 2008-09-03 - Wed ) - encode/_27c28c9c73db7b9b05be41dec640aa933a745e9c WildCardPredicator を使用。</para>
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
            /// </summary>
            /// <param name="aText">対象の文字列。</param>
            /// <returns>適応する場合は true、しない場合は false。</returns>
            public bool IsMatch(string aText)
            {
                Expects.ForArgument.That(aText, "aText").InstanceIsCreated();

                // A new WildCardPredicator is built on every call, so the pattern is parsed again
                // for each text checked.
                return new WildCardPredicator(this.Pattern).IsMatch(aText);
            }
        }


        /// <summary>
        /// 文字列が否定的に一致するかどうかを判定します。この構文は、包含の構文の &quot;-&quot; より分類されます。
        /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
        /// <list type="bullet">
        ///    <listheader>ISyntax メンバ</listheader>
        ///    <item><see cref="IsMatch"/></item>
        ///    <listheader>GoogleSearchSyntaxPredicator.ISyntax メンバ</listheader>
        ///    <item><see cref="GoogleSearchSyntaxPredicator.ISyntax.Pattern"/></item>
        /// </list>
        /// </summary>
        private class NotSyntax : ISyntax
        {
            private readonly string _pattern;


            /// <summary>
            /// 文字列パターンを与えて初期化します。
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
            /// </summary>
            /// <param name="aPattern">判定に用いられるパターン。WildCard 文字が付くことがある。</param>
            public NotSyntax(string aPattern)
            {
                Expects.ForArgument.That(aPattern, "aPattern").InstanceIsCreated();
                _pattern = aPattern;
            }


            /// <summary>
            /// この構文を判定する文字列パターンを取得します。
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 コンストラクタより抜粋 }</para>
            /// </summary>
            public string Pattern
            {
                get { return _pattern; }
            }


            /// <summary>
            /// 与えられた文字列が、この構文インスタンスの処理に適応するかどうかを判別します。
            /// <para>( 2008-09-03 - Wed ) - encode/_27c28c9c73db7b9b05be41dec640aa933a745e9c WildCardPredicator を使用。</para>
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
            /// </summary>
            /// <param name="aText">対象の文字列。</param>
            /// <returns>適応する場合は true、しない場合は false。</returns>
            public bool IsMatch(string aText)
            {
                // Unlike MatchSyntax, this does not check aText for null; a null text is passed
                // straight to the wildcard matcher.
                return false == new WildCardPredicator(this.Pattern).IsMatch(aText);
            }
        }


        /// <summary>
        /// OR 演算を行います。
        /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
        /// <list type="bullet">
        ///    <listheader>ISyntax メンバ</listheader>
        ///    <item><see cref="IsMatch"/></item>
        ///    <listheader>GoogleSearchSyntaxPredicator.ISyntax メンバ</listheader>
        ///    <item><see cref="GoogleSearchSyntaxPredicator.ISyntax.Pattern"/></item>
        /// </list>
        /// </summary>
        private class OrSyntax : ISyntax
        {
            private ISyntax _leftSyntax;
            private ISyntax _rightSyntax;


            internal ISyntax LeftSyntax
            {
                get { return _leftSyntax; }
                set { _leftSyntax = value; }
            }


            internal ISyntax RightSyntax
            {
                get { return _rightSyntax; }
                set { _rightSyntax = value; }
            }


            /// <summary>
            /// 与えられた文字列が、この構文インスタンスの処理に適応するかどうかを判別します。
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 新規作成 }</para>
            /// </summary>
            /// <param name="aText">対象の文字列。</param>
            /// <returns>適応する場合は true、しない場合は false。</returns>
            public bool IsMatch(string aText)
            {
                // 左辺のパターンだけでも一致する場合は、true（初期化されていれば一致する）。
                if (LeftSyntax != null)
                    if (LeftSyntax.IsMatch(aText))
                        return true;

                // 右辺のパターンだけでも一致する場合は、true（初期化されていれば一致する）。
                if (RightSyntax != null)
                    if (RightSyntax.IsMatch(aText))
                        return true;

                // 左辺右辺が両方 null の場合も true（初期化されていなくても一致する）。
                if (LeftSyntax.IsNull() && RightSyntax.IsNull())
                    return true;

                // ここに来たら全滅。
                return false;
            }


            /// <summary>
            /// この構文を判定する文字列パターンを取得します。
            /// <para>( 2008-09-02 - Tue ) - Google.NET { captchaの文字列に適用できそうな包含条件判定 作成 }</para>
            /// </summary>
            public string Pattern
            {
                // A fixed label. OrSyntax matches through its operands, not through this text.
                get { return "OR"; }
            }
        }
    }
}
