/*
 * Adds two Uri extension methods that work on the Uri's string form. BaseUrl cuts the address back
 * to a base, and SortParameters rebuilds the address with its query parameters in sorted order.
 * Both return a new Uri built from the edited string, except when SortParameters finds no query.
 */
namespace Velvotec.Libraries.Networking
{
    using System;
    using System.Collections;
    using System.Text;
    using Velvotec.Assertions;
    using Text;

    ///<summary>
    /// Uri クラスでは不足する機能を拡張します。
    /// ※ 空文字は無効なパスなので、ファイルのクエリは非サポートです。
    ///ファイルのパスやホストではTrim()やNullStringの対策で、必要に応じて対策を取ること。
    ///</summary>
    public static class UriExtender
    {
        ///<summary>
        /// 基底 URL を取得します。
        /// "file" で始まる場合は、最後の / までを返します。
        ///</summary>
        ///<param name="anUri">Uri です。</param>
        ///<returns>Uri です。</returns>
        public static Uri BaseUrl(this Uri anUri)
        {
            // Null is rejected before ToString is called on it.
            if (anUri.IsNull())
            {
                throw new ArgumentNullException("anUri");
            }

            //ホストを表示できない状態からの「file://...」ならば、それはもはやbaseの割り出しは不可能です。
            if (anUri.ToString().StartsWith("file"))
            {
                // For strings that start with file, the base is everything before the last slash,
                // plus a slash; the Substring length expression reduces to lastIndexOf itself.
                int lastIndexOf = anUri.ToString().LastIndexOf('/');
                return new Uri(anUri.ToString().Substring(0,
                                                          anUri.ToString().Length -
                                                          (anUri.ToString().Length - lastIndexOf)) + "/");
            }

            // Other schemes are copied one character at a time until the slash that ends the host
            // part.
            CharacterVisitor lCharacterVisitor = new CharacterVisitor(anUri.ToString());
            StringBuilder lBaseURLStringBuilder = new StringBuilder();
            bool entered = false;

            //ホスト名の後に続く最初の / までを取り出します。
            while (lCharacterVisitor.HasNext)
            {
                // Once the host has started, the first slash is kept and copying stops, which
                // drops the path and query.
                if (entered && lCharacterVisitor.IsCurrentCharacter('/'))
                {
                    lBaseURLStringBuilder.Append('/');
                    break;
                }

                lBaseURLStringBuilder.Append(lCharacterVisitor.Current);
                lCharacterVisitor.MoveNext();

                // entered becomes true once the copied text ends with two slashes and the next
                // character is not a third slash, which marks the start of the host.
                if (lBaseURLStringBuilder.ToString().EndsWith(@"//") && lCharacterVisitor.Current != '/')
                {
                    entered = true;
                }
            }

            return new Uri(lBaseURLStringBuilder.ToString());
        }

        ///<summary>
        /// &amp; 記号で分かれたパラメータをアルファベット昇順にして URI を取得します。
        ///</summary>
        ///<param name="anUri">Uri です。</param>
        ///<returns>Uri です。</returns>
        public static Uri SortParameters(this Uri anUri)
        {
            // Null is rejected through the assertion helper.
            Expects.ForArgument.That(anUri, "anUri").InstanceIsCreated();

            //パラメータなしならば
            if (anUri.Query.Length == 0)
            {
                // Without a query, the same instance is returned rather than a copy.
                return anUri;
            }

            // The query is taken as the text after the first question mark, and it is then split
            // on ampersands.
            string[] separatedUrlArray = anUri.ToString().Split('?');
            string lAddress = separatedUrlArray[0];
            string[] separatedParams = separatedUrlArray[1].Split('&');
            ArrayList lQueryArrayList = new ArrayList(separatedParams);
            // Whole name=value strings are sorted with the default string comparison, so b=2&a=1
            // becomes a=1&b=2, and equal names sort by their values.
            lQueryArrayList.Sort();

            StringBuilder lBuilder = new StringBuilder(lAddress);
            bool lFirst = true;
            // The first parameter is prefixed with a question mark and each later one with an
            // ampersand.
            foreach (string text in lQueryArrayList)
            {
                if (lFirst)
                {
                    lBuilder.Append("?" + text);
                    lFirst = false;
                }
                else
                {
                    lBuilder.Append("&" + text);
                }
            }

            return new Uri(lBuilder.ToString());
        }
    }

}
