/*
 * Keeps a list of characters and a cached string copy of them in step. The constructor subscribes
 * to the base list's ItemInserted and ItemRemoved events, and each of them rebuilds the cache from
 * every item in order. Reading Text returns the cache without extra work, while assigning a
 * different string hands it to Apply. Implicit conversions let a string and a model stand in for
 * each other.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Text
{
    public class TextLineModel : Velvotec.Libraries.Collections.List<char>
    {
        /// <summary>
        /// Cached string form of the items; it starts empty and only UpdateText replaces it
        /// afterwards.
        /// </summary>
        private string _text;


        public TextLineModel()
        {
            _text = string.Empty;

            // Each insertion rebuilds the whole string, so the cost per change grows with the line
            // length; inserting 'b' at index 1 of "ac" yields "abc".
            this.ItemInserted += delegate(object sender, Velvotec.Libraries.Collections.ListEventArgs<char> e)
            {
                UpdateText();
            };
            this.ItemRemoved += delegate(object sender, Velvotec.Libraries.Collections.ListEventArgs<char> e)
            {
                UpdateText();
            };
        }


        /// <summary>
        /// コレクションにまず登録する文字一覧を与えて初期化します。
        /// </summary>
        /// <param name="aCharacterEnumerable">登録する文字一覧。</param>
        public TextLineModel(IEnumerable<char> aCharacterEnumerable) : this()
        {
            // Reached after this() has hooked the events, so any ItemInserted raised while
            // AddRange adds characters already rebuilds the text.
            if (aCharacterEnumerable == null)
                throw new ArgumentNullException("aCharacterEnumerable");

            this.AddRange(aCharacterEnumerable);
        }


        public string Text
        {
            get { return _text; }
            set
            {
                // 変化していなかったら、何もしない。
                if (value == this.Text)
                    return;

                // An equal string returns early above, so assigning "abc" to a model already
                // holding "abc" does nothing.
                Apply(value);
            }
        }


        private bool CanItemDuplicate
        {
            get { return this.AllowItemDuplicate; }
            set { this.AllowItemDuplicate = value; }
        }


        /// <summary>
        /// 空の要素が内部定義リストに含まれることを許可するかどうかを取得・設定します。
        /// </summary>
        private bool CanNullItemContains
        {
            get { return this.AllowNullItemAccept; }
            set { this.AllowNullItemAccept = value; }
        }


        /// <summary>
        /// 内部リストに <c>null</c> が含まれているかどうかを判定します。
        /// </summary>
        private bool HasNullItem
        {
            get { return base.HasNullItem; }
        }


        /// <summary>
        /// <see cref="System.String"/> から <see cref="TextLineModel"/> へ暗黙的なキャストを行います。
        /// </summary>
        /// <param name="aText">変換する文字列。</param>
        public static implicit operator TextLineModel(string aText)
        {
            // A null string reaches the enumerable constructor and raises ArgumentNullException
            // there.
            return (new TextLineModel(aText));
        }


        /// <summary>
        /// <see cref="TextLineModel"/> から <see cref="System.String"/> へ暗黙的なキャストを行います。
        /// </summary>
        /// <param name="aModel">現在のインスタンス。</param>
        public static implicit operator string(TextLineModel aModel)
        {
            // A null model throws NullReferenceException here instead of converting to null.
            return aModel.Text;
        }


        private void UpdateText()
        {
            StringBuilder buffer = new StringBuilder();

            // 文字列を再構築する。
            this.Enumerate(delegate(char anItem, ref int anIndex)
            {
                buffer.Append(anItem);
            });

            _text = buffer.ToString();
        }


        /// <summary>
        /// <see cref="Text"/> を取得します。
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }
}
