using System;

namespace Velvotec.Libraries
{
    /// <summary>
    /// <see cref="Type"/> クラスを拡張するメソッドを定義します。
    /// <para>( 2007-11-14 - Thu ) - On SharpContrib</para>
    /// </summary>
    public static class TypeExtender
    {
        #region Type Extender

        /// <summary>
        /// <see cref="Type"/> がベースクラスかどうか判定します。
        /// <para>( 2007-11-14 - Thu ) - On SharpContrib</para>
        /// </summary>
        /// <param name="aType"><see cref="Type"/> の現在のインスタンス。</param>
        /// <returns>与えられた <see cref="Type"/> がベースクラスなら True。</returns>
        public static bool IsBaseType(this Type aType)
        {
            // Throws on a null type; the extension is called on a reference that may be null, so
            // the check runs before any member access.
            if (aType.IsNull())
                throw new ArgumentNullException("aType");

            // Matches on the full name only, so a type from another assembly with the same full
            // name also counts. Enums, DateTime, IntPtr and nullable forms are not in the list and
            // return false.
            return
                aType.FullName == "System.Object" ||
                aType.FullName == "System.String" ||
                aType.FullName == "System.Byte" ||
                aType.FullName == "System.SByte" ||
                aType.FullName == "System.Int16" ||
                aType.FullName == "System.Int32" ||
                aType.FullName == "System.Int64" ||
                aType.FullName == "System.UInt16" ||
                aType.FullName == "System.UInt32" ||
                aType.FullName == "System.UInt64" ||
                aType.FullName == "System.Single" ||
                aType.FullName == "System.Double" ||
                aType.FullName == "System.Char" ||
                aType.FullName == "System.Boolean" ||
                aType.FullName == "System.Decimal";
        }

        /// <summary>
        /// 与えられた型から、特定の型を継承しているかどうか判定します。
        /// <para>( 2007-12-12 - Wed ) - 修正。</para>
        /// <para>( 2007-11-14 - Thu ) - On SharpContrib</para>
        /// </summary>
        /// <param name="aType"><see cref="Type"/> の現在のインスタンス。</param>
        /// <param name="anAbstractTypeFullName">継承元の型のフルネーム。</param>
        /// <returns>特定の型を継承していれば True。</returns>
        public static bool IsInherited(this Type aType, string anAbstractTypeFullName)
        {
            // Both guards run before the shortcut below, so a null type with "System.Object" still
            // throws rather than returning true.
            if (aType.IsNull())
                throw new ArgumentNullException("aType");
            // An empty name is rejected, since no type has an empty full name and the walk below
            // could never match it.
            if (anAbstractTypeFullName.IsNullOrEmpty())
                throw new ArgumentException("anAbstractTypeFullName は null 参照または空です。", "anAbstractTypeFullName");

            // フルネームで指定されて、起動は全て "System.Object" から派生しているので、
            // 「指定された型は、必ず継承関係に含まれている」と考えている。つまり、
            // "System.Object" を与えられたら、それは常に True になる。だって System.Object
            // を継承しているのは常だからさ。( ＾＾

            // 継承元の型が、"System.Object" だったら、その時点で True。
            if (anAbstractTypeFullName == "System.Object")
                return true;

            // ターゲットの型が、抽象型と等しかったら、True。
            if (aType.FullName == anAbstractTypeFullName)
                return true;

            // 継承関係を走査していって、では端に一致するかどうか。
            for (Type t = aType; t != null && t.FullName != "System.Object"; t = t.BaseType)
                if (t.FullName == anAbstractTypeFullName)
                    return true;

            // それでも一致しなかったら、はて。
            return false;
        }

        /// <summary>
        /// 与えられた型から、特定の型を継承しているかどうか判定します。
        /// <para>( 2007-12-12 - Wed ) - 新規。</para>
        /// <para>( 2007-11-14 - Thu ) - On SharpContrib</para>
        /// </summary>
        /// <param name="aType"><see cref="Type"/> の現在のインスタンス。</param>
        /// <param name="anAbstractType">継承元の <see cref="Type"/>。</param>
        /// <returns>特定の型を継承していれば True。</returns>
        public static bool IsInherited(this Type aType, Type anAbstractType)
        {
            // A null anAbstractType throws NullReferenceException here, not ArgumentNullException.
            return aType.IsInherited(anAbstractType.FullName);
        }

        /// <summary>
        /// 与えられた型から、特定のインターフェイスが装備されているかどうか判定します。
        /// <para>( 2007-11-16 - Fri ) - 大幅更新。</para>
        /// <para>( 2007-11-14 - Thu ) - On SharpContrib</para>
        /// </summary>
        /// <param name="aType"><see cref="Type"/> の現在のインスタンス。</param>
        /// <param name="anInterfaceTypeFullName">参照するインターフェイスの <see cref="Type"/> のフルネーム。</param>
        /// <returns>特定のインターフェイスが装備されていれば True。</returns>
        public static bool IsMounted(this Type aType, string anInterfaceTypeFullName)
        {
            // A null type is rejected before GetInterface is called.
            if (aType.IsNull())
                throw new ArgumentNullException("aType");
            if (anInterfaceTypeFullName.IsNullOrEmpty())
                throw new ArgumentException("anInterfaceTypeFullName は null 参照または空です。", "anInterfaceTypeFullName");

            // インターフェイスかどうか判定。インターフェイスを実装していれば、
            // Type.GetInterface メソッドで見つかるはず。
            if (aType.GetInterface(anInterfaceTypeFullName).IsNotNull())
                return true;

            return false;
        }

        /// <summary>
        /// 与えられた型から、特定のインターフェイスが装備されているかどうか判定します。
        /// <para>( 2007-12-12 - Wed ) - 新規。</para>
        /// <para>( 2007-11-14 - Thu ) - On SharpContrib</para>
        /// </summary>
        /// <param name="aType"><see cref="Type"/> の現在のインスタンス。</param>
        /// <param name="anInterfaceType">参照するインターフェイスの <see cref="Type"/>。</param>
        /// <returns>特定のインターフェイスが装備されていれば True。</returns>
        public static bool IsMounted(this Type aType, Type anInterfaceType)
        {
            if (aType.IsNull())
                throw new ArgumentNullException("aType");
            // A null anInterfaceType throws NullReferenceException while reading FullName.
            return aType.IsMounted(anInterfaceType.FullName);
        }

        #endregion
    }
}
