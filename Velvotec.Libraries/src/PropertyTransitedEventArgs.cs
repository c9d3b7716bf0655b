using System.ComponentModel;

namespace Velvotec.Libraries
{
    /// <summary>
    /// {プロパティ名}, {新規の値}, {古い値} を格納したプロパティ変更クラスを提供します。
    /// <para>( 2007-04-01 - Sun ) - Plagger.NET { 作成 }</para>
    /// <typeparam name="TValue">プロパティの型。</typeparam>
    /// </summary>
    public class PropertyTransitedEventArgs<TValue> : PropertyChangedEventArgs
    {
        /// <summary>
        /// Set only in the constructor; the default initialisers are overwritten.
        /// </summary>
        private readonly TValue _newValue = default(TValue);
        private readonly TValue _oldValue = default(TValue);


        /// <summary>
        /// プロパティ情報を指定して初期化します。
        /// <para>( 2007-04-01 - Sun ) - Plagger.NET { 作成 }</para>
        /// </summary>
        /// <param name="aPropertyName">変更されるプロパティの名称。</param>
        /// <param name="aNewValue">変更プロパティの新規の値。</param>
        /// <param name="anOldValue">変更プロパティのかつての値。</param>
        public PropertyTransitedEventArgs(string aPropertyName, TValue aNewValue, TValue anOldValue)
            : base(aPropertyName)
        {
            // The values are stored as given. For reference types, later changes to those objects
            // show through NewValue and OldValue.
            _newValue = aNewValue;
            _oldValue = anOldValue;
        }


        /// <summary>
        /// 変更プロパティの新規の値を取得します。
        /// <para>( 2007-04-01 - Sun ) - Plagger.NET { 作成 }</para>
        /// </summary>
        public TValue NewValue
        {
            get { return _newValue; }
        }


        /// <summary>
        /// 変更プロパティのかつての値を取得します。
        /// <para>( 2007-04-01 - Sun ) - Plagger.NET { 作成 }</para>
        /// </summary>
        public TValue OldValue
        {
            get { return _oldValue; }
        }
    }
}
