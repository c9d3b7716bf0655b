using System.Reflection;

namespace Velvotec.Libraries.Reflections
{
    /// <summary>
    /// メンバを実行する機能を提供します。
    /// <para>( 2005-11-09 ) - On Debug.FM</para>
    /// </summary>
    public static class InvokeUtility
    {
        /// <summary>
        /// プロパティ（インデックサ）に値を取得する getter メソッドを起動し、結果を返します。
        /// <para>( 2007-12-17 - Mon ) - XMLSerializer クラスより移されたもの。</para>
        /// <para>( 2005-12-18 ) - On Debug.FM</para>
        /// </summary>
        /// <param name="aTargetObject">対象のインスタンス。</param>
        /// <param name="anIndex">プロパティのインデックサ。その型は int 型でなくてはならない。</param>
        /// <returns>取得した値。</returns>
        public static object GetIndexesValue(object aTargetObject, int anIndex)
        {
            // ストアドメソッドに、GetProperty を与えて、getter メソッドを呼び出す。
            // 値が Item プロパティで定義されたインデックサに関連しているので、これを
            // 取得し、ストアドの 3 つ目の引数（インデックス値を与える引数）の配列に加え、渡す。

            return aTargetObject.GetType().InvokeMember(
                "Item",
                BindingFlags.GetProperty, null,
                aTargetObject,
                new object[] { anIndex });
        }

        /// <summary>
        /// Public 形式のプロパティの getter メソッドを起動し、その結果を返します。
        /// <para>( 2007-02-11 - Sun ) - 復活。</para>
        /// <para>( 2007-01-30 - Tue ) - Initial up on Durandal Library.</para>
        /// </summary>
        /// <param name="aTargetObject">対象のインスタンス。</param>
        /// <param name="aName">プロパティの名称。</param>
        /// <returns>取得した値。</returns>
        public static object GetPublicPropertyValue(object aTargetObject, string aName)
        {
            // BindingFlags.GetProperty with no Public or Instance flag falls back to public
            // instance and static members, so a static public property is found as well.
            return aTargetObject.GetType().InvokeMember(
                aName,
                BindingFlags.GetProperty, null,
                aTargetObject,
                null);
        }

        /// <summary>
        /// NonPublic 形式のプロパティの getter メソッドを起動し、その結果を返します。
        /// <para>( 2007-02-11 - Sun ) - 復活。</para>
        /// <para>( 2006-06-29 - Thu ) - Velvotec.Libraries へ移設。</para>
        /// <para>( 2005-11-23 ) - On Debug.FM</para>
        /// </summary>
        /// <param name="aTargetObject">対象のインスタンス。</param>
        /// <param name="aName">プロパティの名称。</param>
        /// <returns>取得した値。</returns>
        public static object GetNonPublicPropertyValue(object aTargetObject, string aName)
        {
            // Instance and NonPublic only: public and static properties are not found, and a
            // missing name throws MissingMethodException.
            return aTargetObject.GetType().InvokeMember(
                aName,
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null,
                aTargetObject,
                null);
        }

        /// <summary>
        /// NonPublic 形式のプロパティの setter メソッドを起動し、値を設定します。
        /// <para>( 2007-02-11 - Sun ) - 復活。</para>
        /// <para>( 2006-06-29 - Thu ) - Velvotec.Libraries へ移設。</para>
        /// <para>( 2005-11-23 ) - On Debug.FM</para>
        /// </summary>
        /// <param name="aTargetObject">対象のインスタンス。</param>
        /// <param name="aName">プロパティの名称。</param>
        /// <param name="aSetObject">設定する値。</param>
        public static void SetNonPublicPropertyValue(object aTargetObject, string aName, object aSetObject)
        {
            // The value is passed as the single setter argument. A value of the wrong type makes
            // binding fail rather than being converted.
            aTargetObject.GetType().InvokeMember(
                aName,
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null,
                aTargetObject,
                new object[] { aSetObject });
        }
    }
}
