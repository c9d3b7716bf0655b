/*
 * Reflection helpers that copy any object exposing a Count property and an int-indexed Item into a
 * new list, locate an assembly's file and folder, create instances of an assembly's types by name,
 * collect its static methods, and pick an implementation from a list of candidates by matching
 * type-name prefixes. The two GetSupportedInstance overloads search an ArrayList of candidate
 * instances, such as the one GetInstances returns, in list order, so the first candidate whose
 * simple type name starts with the built prefix wins. All members are static and keep no state
 * between calls.
 */
namespace Velvotec.Assertions.Core
{
    /// <summary>
    /// 参考ユーティリティを提供。
    /// <para>v1.3.1.1 : 2014/10/27 </para>
    /// </summary>
    /// <history>
    /// [Version]　v1.3.1.1
    /// [Data]　2014/10/27
    /// [Note]　GetInstances()で例外発生時、無視するように修正。
    /// 
    /// [Version]　v1.1.6.0
    /// [Data]　2011/12/23
    /// [Note]　IsDotNetDllメソッドを追加。
    /// 
    /// [Version]　v1.1.5.1
    /// [Data]　2011/12/01
    /// [Note]　実装Roleのサブクラスの取得問題を修正。
    /// 
    /// [Version]　v1.1.5.0
    /// [Data]　2011/11/28
    /// [Note]　新規作成。
    /// </history>
    internal static class ReflectUtility
    {
        /// <summary>
        /// ジェネリック型のリストに変換して返す。
        /// </summary>
        /// <param name="aListObject">ジェネリック型以外のリスト型オブジェクト</param>
        /// <returns>ジェネリック型のリスト型オブジェクトを返す。</returns>
        public static System.Collections.Generic.List<object> ConvertToGenericsList(object aListObject)
        {
            // A null input passes straight through as null, not as an empty list.
            if (aListObject == null)
            {
                return null;
            }

            int loopCount;

            // Count is read by late-bound reflection, so any object with a public readable Count
            // property works without a shared interface. A type without such a property makes
            // InvokeMember throw, and the cast throws if Count is not an int.
            loopCount = (int)aListObject.GetType().InvokeMember("Count",
                System.Reflection.BindingFlags.GetProperty,
                null,
                aListObject,
                null);

            var result = new System.Collections.Generic.List<object>();

            // With a count of zero the empty list is returned without touching the indexer at all.
            if (loopCount == 0)
            {
                return result;
            }

            for (var i = 0; i < loopCount; i++)
            {
                // Each element is fetched through the Item indexer with its position as the single
                // argument, so the source must accept int indexes from 0 to Count - 1. For
                // example, a source with Count 3 is read as Item[0], Item[1], Item[2], and the
                // source order is kept.
                result.Add(aListObject.GetType().InvokeMember("Item",
                    System.Reflection.BindingFlags.GetProperty,
                    null,
                    aListObject,
                    new object[] { i }));
            }

            return result;
        }

        /// <summary>
        /// リストに変換して返す。
        /// </summary>
        /// <remarks>
        /// リストに格納して返すと、オブジェクトをバラバラにソートする事が出来る。
        /// </remarks>
        /// <param name="aListObject">リスト型のオブジェクト</param>
        /// <returns>リスト型のオブジェクトを返す。</returns>
        public static System.Collections.IList ConvertToList(object aListObject)
        {
            if (aListObject == null)
            {
                return null;
            }

            int loopCount;

            // Same late-bound copy as ConvertToGenericsList, with the same requirements on Count
            // and Item.
            loopCount = (int)aListObject.GetType().InvokeMember("Count",
                System.Reflection.BindingFlags.GetProperty,
                null,
                aListObject,
                null);

            // The result is a new ArrayList, so it can be reordered without changing the source,
            // and null elements read from the source are kept.
            var result = new System.Collections.ArrayList();

            if (loopCount == 0)
            {
                return result;
            }

            for (var i = 0; i < loopCount; i++)
            {
                result.Add(aListObject.GetType().InvokeMember("Item",
                    System.Reflection.BindingFlags.GetProperty,
                    null,
                    aListObject,
                    new object[] { i }));
            }

            return result;
        }

        #region アセンブリ

        /// <summary>
        /// ソースアセンブリが格納されているディレクトリ情報を返す。
        /// </summary>
        /// <param name="aSoueceAssembly">取得元となるアセンブリ</param>
        /// <returns>ディレクトリ情報を返す。</returns>
        public static System.IO.DirectoryInfo GetDirectoryInfo(System.Reflection.Assembly aSoueceAssembly)
        {
            // The folder is derived from the path in Assembly.Location through GetFileInfo.
            return GetFileInfo(aSoueceAssembly).Directory;
        }

        /// <summary>
        /// ソースアセンブリのファイル情報を返す。
        /// </summary>
        /// <param name="aSourceAssembly">取得元となるアセンブリ</param>
        /// <returns>ファイル情報を返す。</returns>
        public static System.IO.FileInfo GetFileInfo(System.Reflection.Assembly aSourceAssembly)
        {
            // Only wraps the path; creating a FileInfo does not require the file to exist.
            return new System.IO.FileInfo(aSourceAssembly.Location);
        }

        /// <summary>
        /// 名前空間付きのクラス名からインスタンスを生成して返す。
        /// </summary>
        /// <param name="anAssembly">クラスが格納されているアセンブリ</param>
        /// <param name="aFullClassName">名前空間付きのクラス名</param>
        /// <returns>生成したインスタンスを返す。</returns>
        /// <exception cref="System.ArgumentNullException">anAssemblyがnullまたはaFullClassNameがnullです。</exception>
        /// <exception cref="System.ArgumentException">aFullClassNameが空です。</exception>
        public static object GetInstance(System.Reflection.Assembly anAssembly, string aFullClassName)
        {
            if (anAssembly == null)
            {
                throw new System.ArgumentNullException("anAssembly");
            }

            if (aFullClassName == null)
            {
                throw new System.ArgumentNullException("aFullClassName");
            }

            // Whitespace-only names are rejected here, but the name itself is passed on untrimmed.
            if (aFullClassName.Trim().Length == 0)
            {
                throw new System.ArgumentException("空です。", "aFullClassName");
            }

            // CreateInstance is called with ignoreCase true, so a differently cased name still
            // finds the type. It uses the public parameterless constructor and returns null when
            // no type of that name exists, rather than throwing.
            return anAssembly.CreateInstance(aFullClassName, true);
        }

        /// <summary>
        /// 指定したアセンブリからインスタンスのリストを生成して返す。
        /// </summary>
        /// <param name="anAssembly">クラスが格納されているアセンブリ</param>
        /// <returns>生成したインスタンスを返す。</returns>
        /// <exception cref="System.ArgumentNullException">anAssemblyがnullです。</exception>
        public static System.Collections.ArrayList GetInstances(System.Reflection.Assembly anAssembly)
        {
            if (anAssembly == null)
            {
                throw new System.ArgumentNullException("anAssembly");
            }

            // GetTypes runs outside the try, so a failure to load the type list reaches the
            // caller; only per-type creation failures are skipped below.
            var types = new System.Collections.Generic.List<System.Type>(anAssembly.GetTypes());

            var result = new System.Collections.ArrayList();
            foreach (var type in types)
            {
                try
                {
                    // Types without a usable public parameterless constructor, such as abstract
                    // classes, interfaces or static classes, throw here and are dropped by the
                    // catch. The result therefore holds only the instances that could be created,
                    // in GetTypes order.
                    result.Add(anAssembly.CreateInstance(type.FullName, true));
                }
                catch
                {
                    // 無視する。
                }
            }

            return result;
        }

        /// <summary>
        /// 指定したアセンブリから、静的なメソッドのリストを生成して返す。
        /// </summary>
        /// <param name="aSourceAssembly">クラスが格納されているアセンブリ</param>
        /// <returns>生成した静的なメソッドのリストを返す。</returns>
        public static System.Collections.Generic.List<System.Reflection.MethodInfo> GetStaticMethods(System.Reflection.Assembly aSourceAssembly)
        {
            // Private and internal static methods of every type are collected, including property
            // accessors and operators, since those are methods too.
            var types = aSourceAssembly.GetTypes();

            var result = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
            System.Reflection.MethodInfo[] methods;
            foreach (var type in types)
            {
                // Without FlattenHierarchy, GetMethods returns only the statics declared on each
                // type, so a base type's static methods are listed once, under the base type, and
                // not repeated for derived types.
                methods = type.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                result.AddRange(methods);
            }

            return result;
        }

        /// <summary>
        /// 指定したロール名に対応するインスタンスを返す。
        /// </summary>
        /// <param name="someImplementInstances">すべての候補インスタンスのリスト</param>
        /// <param name="aRoleName">ロール名</param>
        /// <returns>対応するインスタンスを返す。見つからない場合は例外をスローする。</returns>
        public static object GetSupportedInstance(System.Collections.ArrayList someImplementInstances, string aRoleName)
        {
            // Candidates are tried in list order and matched on the simple type name only. For
            // example, with aRoleName "Writer", a candidate of type WriterCsv matches, and the
            // first match wins even if a later candidate would also fit.
            for (var i = 0; i < someImplementInstances.Count; i++)
            {
                var instance = someImplementInstances[i];
                if (instance.GetType().Name.StartsWith(aRoleName) == true)
                {
                    return instance;
                }
            }

            // Reaching here means no candidate name had the prefix; the message carries the role
            // name so the caller can see what was searched.
            throw new System.InvalidOperationException("対応するインスタンスは存在しません。" + System.Environment.NewLine +
                "    aRoleName : " + aRoleName);
        }

        /// <summary>
        /// 型の名前に一致するインスタンスを返す。
        /// </summary>
        /// <param name="someImplementInstances">すべての候補インスタンスのリスト</param>
        /// <param name="aRoleName">ロール名</param>
        /// <param name="aSourceObject">この対象オブジェクトと一致するロールかどうか調べる。「null」の場合はnullを返す。</param>
        /// <returns>対応するインスタンスを返す。見つからない場合は例外をスローする。</returns>
        public static object GetSupportedInstance(System.Collections.ArrayList someImplementInstances, string aRoleName, object aSourceObject)
        {
            // A null source short-circuits to null before any search, so the not-found exception
            // is never thrown for a null source.
            if (aSourceObject == null)
            {
                return null;
            }

            // The search runs three passes from most to least specific: the source's own type
            // name, then the names of its interfaces, then each base class in turn. A match in an
            // earlier pass always wins over any later pass.
            var sourceObjectType = aSourceObject.GetType();
            int i;
            object instance;

            // 1)個々のインスタンスを取得
            for (i = 0; i < someImplementInstances.Count; i++)
            {
                instance = someImplementInstances[i];
                // The prefix is the role plus the source's simple type name. For example, role
                // "Check" and a source of type Order match a candidate named CheckOrder or
                // CheckOrderImpl.
                if (instance.GetType().Name.StartsWith(aRoleName + sourceObjectType.Name) == true)
                {
                    return instance;
                }
            }

            // 2)個々のインスタンスのインターフェースを取得し、その名前をもとに、インスタンスを取得
            var interfaces = sourceObjectType.GetInterfaces();
            System.Type currentInterfaceType;
            int k;
            object currentInstance;

            // Interfaces come in GetInterfaces order, which also includes interfaces inherited
            // from base types. For each interface every candidate is tried before the next
            // interface is taken.
            for (i = 0; i < interfaces.GetLength(0); i++)
            {
                currentInterfaceType = interfaces[i];

                for (k = 0; k < someImplementInstances.Count; k++)
                {
                    currentInstance = someImplementInstances[k];
                    // An interface name is tried both as it is and with its first character
                    // dropped. For example, for IOrder with role "Check", both CheckIOrder and
                    // CheckOrder match.
                    if (currentInstance.GetType().Name.StartsWith(aRoleName + currentInterfaceType.Name) == true ||
                        currentInstance.GetType().Name.StartsWith(aRoleName + currentInterfaceType.Name.Substring(1)) == true)
                    {
                        return currentInstance;
                    }
                }
            }

            // 3)個々のインスタンスのスーパークラスを取得し、その名前をもとに、インスタンスを取得
            var baseType = sourceObjectType.BaseType;
            int l;
            object implementInstance;

            // The base-class walk starts at the direct base and climbs up to System.Object, which
            // is also tried, so a candidate named as the role plus "Object" acts as a last
            // fallback. For example, for Order deriving from Entity, CheckEntity is tried before
            // CheckObject.
            do
            {
                for (l = 0; l < someImplementInstances.Count; l++)
                {
                    implementInstance = someImplementInstances[l];
                    if (implementInstance.GetType().Name.StartsWith(aRoleName + baseType.Name))
                    {
                        return implementInstance;
                    }
                }

                baseType = baseType.BaseType;
            } while (baseType != null);

            throw new System.InvalidOperationException("対応するインスタンスは存在しません。");
        }

        /// <summary>
        /// 指定のファイル情報に対応するファイルは、.NETフレームワークのアセンブリ(DLL,EXE)であるか判定する。
        /// </summary>
        /// <param name="aTargetFileInfo">判定するファイル情報を指定する。</param>
        /// <returns>.NETフレームワークのアセンブリであるならtrue、そうでなければfalseを返す。</returns>
        public static bool IsDotNetAssembly(System.IO.FileInfo aTargetFileInfo)
        {
            // A missing file throws instead of returning false, so "file not present" is kept
            // apart from "not an assembly".
            if (aTargetFileInfo.Exists == false)
            {
                throw new System.InvalidOperationException("ファイルが存在しません。");
            }

            try
            {
                // The check loads the file into the current domain with LoadFile, and the assembly
                // stays loaded afterwards. Any exception, such as BadImageFormatException for a
                // native DLL, is taken to mean the file is not a .NET assembly.
                System.Reflection.Assembly.LoadFile(aTargetFileInfo.FullName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        // Reflection ----------------------------------------------------------
        #endregion
    }
}
