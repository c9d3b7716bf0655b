/*
 * Static helpers for looking at values and types: System.Drawing integer-to-float conversions, a
 * numeric-type test, property reading and lookup by name through reflection, and tests against a
 * fixed set of C# built-in types by Type, by name or by value. Type names are handled as plain
 * strings, so names such as "int[]" or "System.Int32" are checked and rewritten without loading
 * any type. ToFullBaseTypeName relies on IsBaseTypeName to decide whether a name is touched at
 * all. The object overloads of IsInherited and IsMountsInterface forward the runtime type to their
 * Type overloads. No state is kept between calls.
 */
using System;

namespace Velvotec.Assertions.Core
{
    /// <summary>
    /// データ型に、参考ユーティリティを追加します。
    /// <para>v1.3.1.0 : 2014/07/23 </para>
    /// </summary>
    /// <history>
    /// [Version]　v1.3.1.0
    /// [Data]　2014/07/23
    /// [Note]　新規。
    /// </history>
    internal static class TypeUtility
    {
        /// <summary>
        /// 長方形を長方形浮動小数点に変換して返します。
        /// </summary>
        /// <param name="aRectangle">長方形を指定します。</param>
        /// <returns>変換後の長方形浮動小数点を返します。</returns>
        public static System.Drawing.RectangleF ToRectangleF(System.Drawing.Rectangle aRectangle)
        {
            // The integer fields widen to float implicitly; for example, (1, 2, 30, 40) becomes
            // (1f, 2f, 30f, 40f). Values beyond 2^24 may lose precision as float.
            return new System.Drawing.RectangleF(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height);
        }

        /// <summary>
        /// 点を点浮動小数点に変換して返します。
        /// </summary>
        /// <param name="aPoint">点を指定します。</param>
        /// <returns>変換後の点浮動小数点を返します。</returns>
        public static System.Drawing.PointF ToPointF(System.Drawing.Point aPoint)
        {
            // Same widening as ToRectangleF, applied to X and Y only.
            return new System.Drawing.PointF(aPoint.X, aPoint.Y);
        }

        /// <summary>
        /// 大きさを大きさ浮動小数点に変換して返します。
        /// </summary>
        /// <param name="aSize">大きさを指定します。</param>
        /// <returns>変換後の大きさ浮動小数点を返します。</returns>
        public static System.Drawing.SizeF ToSizeF(System.Drawing.Size aSize)
        {
            // Same widening as ToRectangleF, applied to Width and Height only.
            return new System.Drawing.SizeF(aSize.Width, aSize.Height);
        }

        /// <summary>
        /// 対象オブジェクトが数値型であるか判定します。
        /// </summary>
        /// <remarks>
        /// 判定できる数値型は、以下の整数および浮動小数点数です。
        /// <para>byte, sbyte, short, int, long, ushort, uint, ulong, float, double, decimal</para>
        /// </remarks>
        /// <param name="anObject">数値型であるか判定する対象オブジェクトを指定します。</param>
        /// <returns>数値型であるならtrue、そうでなければfalseを返します。</returns>
        public static bool IsNumberType(object anObject)
        {
            // A null object is not a number, so the result is false instead of an exception.
            if (anObject == null)
            {
                return false;
            }

            // The test compares the exact runtime type, so a boxed enum, char or bool returns
            // false even though it has a numeric value underneath. A boxed int? arrives here as a
            // plain int and passes.
            if (anObject.GetType() == typeof(byte) || anObject.GetType() == typeof(sbyte) ||
                anObject.GetType() == typeof(short) || anObject.GetType() == typeof(int) ||
                anObject.GetType() == typeof(long) || anObject.GetType() == typeof(ushort) ||
                anObject.GetType() == typeof(uint) || anObject.GetType() == typeof(ulong) ||
                anObject.GetType() == typeof(float) || anObject.GetType() == typeof(double) ||
                anObject.GetType() == typeof(decimal))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// プロパティの値を取得します。
        /// </summary>
        /// <param name="anObject">インスタンスを指定します。</param>
        /// <param name="aProperyName">プロパティの名前を指定します。</param>
        /// <returns>プロパティの値を返します。</returns>
        /// <exception cref="System.ArgumentNullException">anObjectがnullでかつaProperyNameがnullまたは空です。</exception>
        public static object GetPropertyValue(object anObject, string aProperyName)
        {
            // The default flags search public and non-public, instance and static properties, so
            // private properties can be read too.
            var bindingFlags = System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Static |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.GetProperty;
            return GetPropertyValue(anObject, aProperyName, bindingFlags);
        }

        /// <summary>
        /// プロパティの値を取得します。
        /// </summary>
        /// <param name="anObject">インスタンスを指定します。</param>
        /// <param name="aProperyName">プロパティの名前を指定します。</param>
        /// <param name="aBindingFlags">取得情報アクセシビリティを指定します。</param>
        /// <returns>プロパティの値を返します。</returns>
        /// <exception cref="System.ArgumentNullException">anObjectがnullでかつaProperyNameがnullまたは空です。</exception>
        public static object GetPropertyValue(object anObject, string aProperyName, System.Reflection.BindingFlags aBindingFlags)
        {
            Expects.ForArgument.That(anObject, "anObject").IsNotNull();
            Expects.ForArgument.That(aProperyName, "aProperyName").IsNotEmptyByTrimmed();

            // InvokeMember with GetProperty reads the property by name. A name that matches no
            // property makes it throw, and an exception thrown by the getter comes back wrapped in
            // TargetInvocationException.
            return anObject.GetType().InvokeMember(aProperyName, aBindingFlags, null, anObject, null);
        }

        /// <summary>
        /// オブジェクトの型の名前を整形して返します。
        /// </summary>
        /// <remarks>
        /// オブジェクトがnullの場合は、「null」を返します。
        /// </remarks>
        /// <param name="aSourceObject">オブジェクトを指定します。</param>
        /// <returns>オブジェクトの型の名前を返します。</returns>
        public static string GetTypeName(object aSourceObject)
        {
            if (aSourceObject == null)
            {
                // A null object yields the literal "<null>" instead of throwing, so the result can
                // go straight into a message.
                return "<null>";
            }

            // Name is the short type name without its namespace; for example, a List<int> gives
            // "List`1".
            return aSourceObject.GetType().Name;
        }

        /// <summary>
        /// プロパティの名前を有しているかどうか判定します。
        /// </summary>
        /// <param name="anObject">インスタンスを指定します。</param>
        /// <param name="aName">取得できるかどうか判定するプロパティの名前を指定します。</param>
        /// <returns>プロパティの名前を有しているならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">anObjectがnullでかつaNameがnullまたは空です。</exception>
        public static bool HasPropertyName(object anObject, string aName)
        {
            // Uses the same broad flags as GetPropertyValue, so a private or static property also
            // counts as present.
            var bindingFlags = System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Static |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.GetProperty;

            return HasPropertyName(anObject, aName, bindingFlags);
        }

        /// <summary>
        /// プロパティの名前を有しているかどうか判定します。
        /// </summary>
        /// <param name="anObject">インスタンスを指定します。</param>
        /// <param name="aName">取得できるかどうか判定するプロパティの名前を指定します。</param>
        /// <param name="aBindingFlags">取得情報アクセシビリティを指定します。</param>
        /// <returns>プロパティの名前を有しているならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">anObjectがnullでかつaNameがnullまたは空です。</exception>
        public static bool HasPropertyName(object anObject, string aName, System.Reflection.BindingFlags aBindingFlags)
        {
            Expects.ForArgument.That(anObject, "anObject").IsNotNull();
            Expects.ForArgument.That(aName, "aName").IsNotEmptyByTrimmed();

            // GetProperty returns null when no property has the name. If more than one property
            // matches, such as one hidden with new in a derived type, it throws
            // AmbiguousMatchException instead.
            if (anObject.GetType().GetProperty(aName, aBindingFlags) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 名前空間指定エイリアスの型の名前を完全修飾型の名前に修正して返します。
        /// (名前空間指定もエイリアスで指定している場合のみ有効。名前空間を「.」(ドット)で指定していると、変換しない。)
        /// </summary>
        /// <param name="anAliasTypeName">名前空間指定エイリアスの型の名前</param>
        /// <returns>完全修飾型の名前を返します。</returns>
        /// <exception cref="System.ArgumentNullException">anAliasTypeNameがnullです。</exception>
        /// <exception cref="System.ArgumentException">anAliasTypeNameが空です。</exception>
        public static string ToFullBaseTypeName(string anAliasTypeName)
        {
            Expects.ForArgument.That(anAliasTypeName, "anAliasTypeName").IsNotEmptyByTrimmed();

            // Any name outside the built-in set is returned unchanged, including one padded with
            // spaces, because IsBaseTypeName compares exactly and case-sensitively.
            if (IsBaseTypeName(anAliasTypeName) == false)
            {
                return anAliasTypeName;
            }

            var isArray = false;
            // A name containing "[]" loses its last two characters before the lookup and gets "[]"
            // back at the end. For example, "int[]" becomes "int", then "System.Int32", then
            // "System.Int32[]".
            if (anAliasTypeName.Contains("[]"))
            {
                isArray = true;
                anAliasTypeName = anAliasTypeName.Substring(0, anAliasTypeName.Length - "[]".Length);
            }

            var result = "";
            // Only the 15 C# aliases are mapped. A name already in full form, such as
            // "System.Int32", passes the check above and falls to default, so it is returned as
            // given.
            switch (anAliasTypeName)
            {
                case "object":
                    result = "System.Object";
                    break;
                case "string":
                    result = "System.String";
                    break;
                case "byte":
                    result = "System.Byte";
                    break;
                case "sbyte":
                    result = "System.SByte";
                    break;
                case "short":
                    result = "System.Int16";
                    break;
                case "int":
                    result = "System.Int32";
                    break;
                case "long":
                    result = "System.Int64";
                    break;
                case "ushort":
                    result = "System.UInt16";
                    break;
                case "uint":
                    result = "System.UInt32";
                    break;
                case "ulong":
                    result = "System.UInt64";
                    break;
                case "float":
                    result = "System.Single";
                    break;
                case "double":
                    result = "System.Double";
                    break;
                case "char":
                    result = "System.Char";
                    break;
                case "bool":
                    result = "System.Boolean";
                    break;
                case "decimal":
                    result = "System.Decimal";
                    break;
                default:
                    result = anAliasTypeName;
                    break;
            }

            if (isArray)
            {
                result = result + "[]";
            }

            return result;
        }

        /// <summary>
        /// 名前空間指定の型の完全修飾類型の名前を型の名前のみに変換して返す。
        /// </summary>
        /// <param name="aFullTypeName">名前空間指定の型の完全修飾類型の名前</param>
        /// <returns>型の名前のみを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aFullTypeNameがnullです。</exception>
        /// <exception cref="System.ArgumentException">aFullTypeNameが空です。</exception>
        public static string ToTypeNameOnly(string aFullTypeName)
        {
            if (aFullTypeName == null)
            {
                throw new ArgumentNullException("aFullTypeName");
            }

            if (aFullTypeName.Trim().Length == 0)
            {
                throw new ArgumentException("?B", "aFullTypeName");
            }

            // A name without any dot is already bare and is returned as it is.
            if (aFullTypeName.IndexOf(".") == -1)
            {
                return aFullTypeName;
            }

            // Only the text after the last dot is kept. For example, in
            // "System.Collections.Generic.List`1" (length 33) the last dot is at index 26, so
            // Substring(27, 6) gives "List`1".
            var lastIndexPoint = aFullTypeName.LastIndexOf(".");

            return aFullTypeName.Substring(lastIndexPoint + 1, aFullTypeName.Length - lastIndexPoint - 1);
        }

        /// <summary>
        /// 対象の型が基本型であるか判定する。
        /// </summary>
        /// <param name="aType">基本型であるか判定する型を指定します。</param>
        /// <returns>基本型であるならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTypeがnullです。</exception>
        public static bool IsBaseType(Type aType)
        {
            if (aType == null)
            {
                throw new ArgumentNullException("aType");
            }

            // FullName is compared against 15 names, System.Object and System.String included.
            // Array types never count, because their FullName carries the suffix, as in
            // "System.Int32[]".
            if (aType.FullName == "System.Object" ||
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
                aType.FullName == "System.Decimal")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 対象の型の名前が基本型の名前であるか判定する。
        /// </summary>
        /// <param name="aTypeName">基本型であるか判定する型の名前を指定します。</param>
        /// <returns>基本型であるならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTypeNameがnullです。</exception>
        public static bool IsBaseTypeName(string aTypeName)
        {
            if (aTypeName == null)
            {
                throw new ArgumentNullException("aTypeName");
            }

            if (aTypeName.Trim().Length == 0)
            {
                throw new ArgumentException("?B", "aTypeName");
            }

            // Unlike IsBaseType, an array suffix is accepted here: a name containing "[]" has its
            // last two characters cut, so "string[]" is tested as "string". A nested "int[][]"
            // becomes "int[]" and fails.
            if (aTypeName.Contains("[]"))
            {
                aTypeName = aTypeName.Substring(0, aTypeName.Length - "[]".Length);
            }

            // Both the 15 full names and the 15 C# aliases count, 30 names in all, compared
            // exactly and case-sensitively. For example, "Int32" without its namespace returns
            // false.
            if (aTypeName == "System.Object" ||
                aTypeName == "System.String" ||
                aTypeName == "System.Byte" ||
                aTypeName == "System.SByte" ||
                aTypeName == "System.Int16" ||
                aTypeName == "System.Int32" ||
                aTypeName == "System.Int64" ||
                aTypeName == "System.UInt16" ||
                aTypeName == "System.UInt32" ||
                aTypeName == "System.UInt64" ||
                aTypeName == "System.Single" ||
                aTypeName == "System.Double" ||
                aTypeName == "System.Char" ||
                aTypeName == "System.Boolean" ||
                aTypeName == "System.Decimal" ||
                aTypeName == "object" ||
                aTypeName == "string" ||
                aTypeName == "byte" ||
                aTypeName == "sbyte" ||
                aTypeName == "short" ||
                aTypeName == "int" ||
                aTypeName == "long" ||
                aTypeName == "ushort" ||
                aTypeName == "uint" ||
                aTypeName == "ulong" ||
                aTypeName == "float" ||
                aTypeName == "double" ||
                aTypeName == "char" ||
                aTypeName == "bool" ||
                aTypeName == "decimal")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 対象のオブジェクトが基本型であるか判定する。
        /// </summary>
        /// <param name="aTargetObject">基本型であるか判定する対象を指定する。</param>
        /// <returns>基本型であるならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTargetObjectがnullです。</exception>
        public static bool IsBaseTypeObject(object aTargetObject)
        {
            if (aTargetObject == null)
            {
                throw new ArgumentNullException("aTargetObject");
            }

            // These 14 types are IsBaseType's set without System.Object, so a plain object
            // instance returns false here while IsBaseType(typeof(object)) returns true. Because
            // the test uses is on the boxed value, an enum value does not match its underlying
            // int.
            if (aTargetObject is string ||
                aTargetObject is byte ||
                aTargetObject is sbyte ||
                aTargetObject is short ||
                aTargetObject is int ||
                aTargetObject is long ||
                aTargetObject is ushort ||
                aTargetObject is uint ||
                aTargetObject is ulong ||
                aTargetObject is float ||
                aTargetObject is double ||
                aTargetObject is char ||
                aTargetObject is bool ||
                aTargetObject is decimal)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 対象インスタンスが抽象型の継承型であるか判定する。
        /// </summary>
        /// <param name="aTargetObject">継承型であるかどうか判定しようとする型を有するインスタンスを指定する。</param>
        /// <param name="anAbstractTypeFullName">継承型の抽象型の完全修飾型の名前を指定する。</param>
        /// <returns>対象の型が抽象型の継承型であるならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTargetObjectまたはanAbstractTypeFullNameがnullです。</exception>
        public static bool IsInherited(object aTargetObject, string anAbstractTypeFullName)
        {
            if (aTargetObject == null)
            {
                throw new ArgumentNullException("aTargetObject");
            }

            if (anAbstractTypeFullName == null)
            {
                throw new ArgumentNullException("anAbstractTypeFullName");
            }

            // Forwards the runtime type, so a value held in a variable of a base type is judged by
            // what it really is.
            return IsInherited(aTargetObject.GetType(), anAbstractTypeFullName);
        }

        /// <summary>
        /// 対象の型が抽象型の継承型であるか判定する。
        /// </summary>
        /// <param name="aTargetType">継承型であるかどうか判定しようとする型を指定する。</param>
        /// <param name="anAbstractTypeFullName">継承型の抽象型の完全修飾型の名前を指定する。</param>
        /// <returns>対象の型が抽象型の継承型であるならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTargetObjectまたはanAbstractTypeFullNameがnullです。</exception>
        public static bool IsInherited(Type aTargetType, string anAbstractTypeFullName)
        {
            if (aTargetType == null)
            {
                throw new ArgumentNullException("aTargetType");
            }

            if (anAbstractTypeFullName == null)
            {
                throw new ArgumentNullException("anAbstractTypeFullName");
            }

            // 抽象型がObjectの場合は、常にTRUE。
            if (anAbstractTypeFullName == "System.Object")
            {
                return true;
            }

            // A type counts as inheriting from itself; for example, IsInherited(typeof(Stream),
            // "System.IO.Stream") returns true.
            if (aTargetType.FullName == anAbstractTypeFullName)
            {
                return true;
            }

            // The walk climbs BaseType and stops at System.Object, or at null after an interface,
            // which has no base type. System.Object has already returned true above.
            for (var currentType = aTargetType; currentType != null && currentType.FullName != "System.Object"; currentType = currentType.BaseType)
            {
                // Matching is by FullName only, so interfaces are never found by this walk. For
                // example, FileStream with "System.IO.Stream" matches on the second step, while
                // "System.IDisposable" returns false.
                if (currentType.FullName == anAbstractTypeFullName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 対象インスタンスが継承しているインターフェースが実装されているかどうか判定する。
        /// </summary>
        /// <param name="aTargetObject">実装されているかどうか判定しようとする型を有するインスタンスを指定する。</param>
        /// <param name="anInterfaceTypeFullName">実装されているかどうか判定しようとするインターフェースの完全修飾型の名前を指定する。</param>
        /// <returns>対象インスタンスが継承しているインターフェースが実装されているならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTargetObjectまたはanInterfaceTypeFullNameがnullです。</exception>
        public static bool IsMountsInterface(object aTargetObject, string anInterfaceTypeFullName)
        {
            if (aTargetObject == null)
            {
                throw new ArgumentNullException("aTargetObject");
            }

            if (anInterfaceTypeFullName == null)
            {
                throw new ArgumentNullException("anInterfaceTypeFullName");
            }

            // Forwards the runtime type, so interfaces implemented by the actual class are seen
            // even when the value is held as a base type.
            return IsMountsInterface(aTargetObject.GetType(), anInterfaceTypeFullName);
        }

        /// <summary>
        /// 対象の型が継承しているインターフェースが実装されているかどうか判定する。
        /// </summary>
        /// <param name="aTargetType">継承しているインターフェースが実装されているかどうか判定する型を指定する。</param>
        /// <param name="anInterfaceTypeFullName">実装されているかどうか判定しようとするインターフェースの完全修飾型の名前を指定する。</param>
        /// <returns>対象インスタンスが継承しているインターフェースが実装されているならtrue、そうでなければfalseを返します。</returns>
        /// <exception cref="System.ArgumentNullException">aTargetTypeまたはanInterfaceTypeFullNameがnullです。</exception>
        public static bool IsMountsInterface(Type aTargetType, string anInterfaceTypeFullName)
        {
            if (aTargetType == null)
            {
                throw new ArgumentNullException("aTargetType");
            }

            if (anInterfaceTypeFullName == null)
            {
                throw new ArgumentNullException("anInterfaceTypeFullName");
            }

            // GetInterface searches every interface the type implements, inherited ones included,
            // and accepts either a simple or a full name. It throws AmbiguousMatchException if
            // more than one interface matches the name. For example, a List<int> target with
            // "System.Collections.IList" returns true.
            if (aTargetType.GetInterface(anInterfaceTypeFullName) != null)
            {
                return true;
            }

            return false;
        }
    }
}
