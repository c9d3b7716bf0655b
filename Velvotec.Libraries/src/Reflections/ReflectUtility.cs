/*
 * Wraps several reflection tasks. It copies any object that exposes Count and an int Item indexer
 * into a list, scans folders for .NET dlls and instantiates types from them, picks an instance by
 * matching a role name against type names, and reads properties by name. Folder scans keep only
 * .dll files that IsDotNetAssembly manages to load. The CreateInstance methods then walk each
 * loaded assembly's types and build them through Assembly.CreateInstance, so the chosen types need
 * a public parameterless constructor.
 */
namespace Velvotec.Libraries.Reflections
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using Libraries.Collections;
    using Directory = IO.Directory;
    using File = IO.File;

    /// <summary>
    /// .NET Framework アセンブリ特有の情報の取得方法を提供します。
    /// </summary>
    public static class ReflectUtility
    {
        ///<summary>
        /// aListObject を List&lt;T&gt; に変換します。
        ///</summary>
        ///<param name="aListObject">List&lt;T&gt; に変換する対象オブジェクトです。(こいつを新しいコレクションクラスに変換して返してくれる) </param>
        ///<returns>変換後の Velvotec.Libraries.Collections.List&lt;object&gt; です。</returns>
        public static List<object> ConvertToGenericsList(object aListObject)
        {
            // Count and Item are read late-bound through InvokeMember, so any type with a Count
            // property and an int-indexed Item property works without implementing a list
            // interface; a missing member throws.
            Velvotec.Assertions.Expects.ForArgument.That(aListObject, "aListObject").InstanceIsCreated();

            // Count must come back as a boxed int; a property of any other type fails this cast.
            int lCount =
                (int)
                aListObject.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, aListObject, null);

            List<object> lReturnList = new List<object>();
            for (int i = 0; i < lCount; i++)
            {
                // Each index from 0 to Count - 1 is read once, in source order, into a new list,
                // so later changes to the source do not appear in the result.
                lReturnList.Add(
                    aListObject.GetType().InvokeMember(
                        "Item", BindingFlags.GetProperty, null, aListObject, new object[]
                                                                                 {
                                                                                     i
                                                                                 }));
            }

            return lReturnList;
        }

        ///<summary>
        /// aListObject を System.Collections.IList に変換します。
        ///</summary>
        ///<param name="aListObject">System.Collections.IList に変換する対象オブジェクトです。(こいつを新しいコレクションクラスに変換して返してくれる) </param>
        ///<returns>変換後の System.Collections.IList です。</returns>
        public static IList ConvertToList(object aListObject)
        {
            // Same late-bound copy as ConvertToGenericsList, but into an ArrayList.
            Velvotec.Assertions.Expects.ForArgument.That(aListObject, "aListObject").InstanceIsCreated();

            int lCount =
                (int)
                aListObject.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, aListObject, null);

            ArrayList lReturnList = new ArrayList();
            for (int i = 0; i < lCount; i++)
            {
                lReturnList.Add(
                    aListObject.GetType().InvokeMember(
                        "Item", BindingFlags.GetProperty, null, aListObject, new object[]
                                                                                 {
                                                                                     i
                                                                                 }));
            }

            return lReturnList;
        }

        /// <summary>
        /// System.Reflection.Assembly.GetExecutingAssembly() から得られるディレクトリにある
        /// 全ての System.Reflection.Assembly から、
        /// aConcreteTypeFullName で指定した名前(具象型名)で合致する型のインスタンスを生成します。
        /// </summary>
        /// <param name="aConcreteTypeFullName">具象型名です。</param>
        /// <returns>対象インスタンス（見つからなければ null）です。</returns>
        public static object CreateInstanceFromCurrentAssemblies(string aConcreteTypeFullName)
        {
            // Searches the assemblies in the order GetCurrentAssemblies returns them and builds
            // the first type whose full name matches exactly; null means no loaded type matched.
            List<Assembly> lAssemblies = GetCurrentAssemblies();

            foreach (Assembly lSrc in lAssemblies)
            {
                // GetTypes lists every type in the assembly, including non-public and nested ones.
                List<Type> lTypes = new List<Type>(lSrc.GetTypes());

                foreach (Type lType in lTypes)
                {
                    if (lType.FullName == aConcreteTypeFullName)
                    {
                        // Assembly.CreateInstance uses the type's public parameterless
                        // constructor.
                        return lSrc.CreateInstance(lType.FullName);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// System.Reflection.Assembly.GetExecutingAssembly() から得られるディレクトリにある
        /// 全ての System.Reflection.Assembly から、
        /// Type で指定した名前(具象型名)で合致する型のインスタンスを生成します。
        /// </summary>
        /// <param name="aConcreteType">具象型です。</param>
        /// <returns>対象インスタンス(見つからなければ null)です。</returns>
        /// <exception cref="ArgumentException">具象型ではないならば発生します。</exception>
        public static object CreateInstanceFromCurrentAssemblies(Type aConcreteType)
        {
            // Abstract classes and interfaces are refused up front, since they cannot be
            // instantiated.
            if (aConcreteType.IsAbstract || aConcreteType.IsInterface)
            {
                throw new ArgumentException("具象型ではありません。", "aConcreteType");
            }

            // After the check, the search runs by full name only, so the result comes from
            // whichever scanned assembly first holds a type of that name, not necessarily from
            // aConcreteType's own assembly.
            return CreateInstanceFromCurrentAssemblies(aConcreteType.FullName);
        }


        ///<summary>
        /// 継承クラス、サブインターフェースの具象型のインスタンスをアセンブリから取得します。
        /// 戻り値が 0 の場合は、呼出し先のアセンブリが存在しないか、指定した型に適したアセンブリが存在しない可能性があります。
        ///</summary>
        ///<param name="aBaseType">ロール(役割)を指し示す型です。</param>
        ///<returns>生成したインスタンス群です。</returns>
        public static ArrayList CreateInstancesFromCurrentAssemblies(Type aBaseType)
        {
            // Collects an instance of every matching type across all scanned assemblies; an empty
            // list means none matched.
            ArrayList result = new ArrayList();

            // 現在のフォルダーにあるすべての .dll ファイルを検索し
            // 指定した型を継承または実装している具象クラスならば
            // インスタンスを生成します。
            List<Assembly> lAssemblies = GetCurrentAssemblies();

            foreach (Assembly lSrc in lAssemblies)
            {
                List<Type> lTypes = new List<Type>(lSrc.GetTypes());

                foreach (Type lType in lTypes)
                {
                    // Only concrete reference types are candidates.
                    if (!lType.IsValueType && !lType.IsAbstract && !lType.IsInterface)
                    {
                        // An abstract class given as aBaseType is matched with IsInherited; an
                        // interface or a non-abstract class goes to IsMountsInterface.
                        if (aBaseType.IsAbstract && !aBaseType.IsInterface)
                        {
                            if (lType.IsInherited(aBaseType.FullName))
                            {
                                result.Add(lSrc.CreateInstance(lType.FullName));
                            }
                        }
                        else
                        {
                            if (lType.IsMountsInterface(aBaseType.FullName))
                            {
                                result.Add(lSrc.CreateInstance(lType.FullName));
                            }
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Loads each .dll under anAssemblyDirectoryPath with Assembly.LoadFrom and returns one
        /// instance, cast to T, of each non-abstract type that passes IsInherited or
        /// IsMountsInterface for T's full name.
        /// </summary>
        public static List<T> CreateConcreteInstances<T>(string anAssemblyDirectoryPath)
        {
            List<T> aImplementInstances = new List<T>();
            Directory directory = new Directory(anAssemblyDirectoryPath);

            // Shortcuts are skipped before the cast to File, and the extension is compared,
            // lowercased, against dll.
            foreach (File file in directory.AllSubFiles.Selects(anElement =>
            {
                if (anElement.IsShortcut)
                {
                    return false;
                }

                File lFile = (File)anElement;
                return lFile.Extension.ToLower().Equals("dll");
            }))
            {
                //.netアセンブリならば 
                if (IsDotNetAssembly((FileInfo)file))
                {
                    //ロードします
                    Assembly lAssembly = Assembly.LoadFrom(file.FullName);
                    // Abstract types and interfaces are passed over, since they cannot be
                    // instantiated.
                    Type[] lTypes = lAssembly.GetTypes();

                    //型を継承または実装しているならば
                    foreach (Type lType in lTypes)
                    {
                        // Value types are not excluded here, unlike in
                        // CreateInstancesFromCurrentAssemblies.
                        if (!lType.IsAbstract &&
                            (lType.IsInherited(typeof(T).FullName) ||
                             lType.IsMountsInterface(typeof(T).FullName)))
                        {
                            //リストに追加します
                            aImplementInstances.Add((T)lAssembly.CreateInstance(lType.FullName));
                        }
                    }
                }
            }
            return aImplementInstances;
        }

        ///<summary>
        /// 対応インスタンスを取得します。
        ///</summary>
        ///<param name="someImplementInstances">実在実装インスタンス群です。</param>
        ///<param name="aRoleName">ロール名です。</param>
        ///<returns>対応するインスタンスです。</returns>
        public static object GetSupportedInstance(ArrayList someImplementInstances, string aRoleName)
        {
            // Returns the first instance, in list order, whose runtime type's simple name starts
            // with aRoleName; for the role Writer, a type named WriterText matches. The list must
            // not hold null.
            for (int i = 0; i < someImplementInstances.Count; i++)
            {
                object lInstance = someImplementInstances[i];
                if (lInstance.GetType().Name.StartsWith(aRoleName))
                {
                    return lInstance;
                }
            }

            // When nothing matches, this throws with the role name appended to the message.
            throw new InvalidOperationException("対応するインスタンスは存在しません。" + Environment.NewLine + "    aRoleName : " + aRoleName);
        }

        ///<summary>
        /// 対応インスタンスを取得します。
        ///</summary>
        ///<param name="someImplementInstances">実在実装インスタンス群です。</param>
        ///<param name="aRoleName">ロール名です。</param>
        ///<param name="aSourceObject">基底元オブジェクトです。</param>
        ///<returns>対応するインスタンスです。</returns>
        public static object GetSupportedInstance(ArrayList someImplementInstances, string aRoleName,
                                                  object aSourceObject)
        {
            // A null source yields null rather than an exception.
            if (aSourceObject == null)
            {
                return null;
            }

            // Candidates are matched in three passes, each over the whole list, and the first hit
            // wins: first the role plus the source's own type name, then the role plus each
            // interface name, then the role plus each base class name from the nearest one upward.
            Type lType = aSourceObject.GetType();

            int i;
            for (i = 0; i < someImplementInstances.Count; i++)
            {
                object lInstance = someImplementInstances[i];
                if (lInstance.GetType().Name.StartsWith(aRoleName + lType.Name))
                {
                    return lInstance;
                }
            }

            // GetInterfaces also returns interfaces inherited through base classes and other
            // interfaces.
            Type[] lInterfaces = lType.GetInterfaces();
            int lInterfaceCount = lInterfaces.GetLength(0);
            for (i = 0; i < lInterfaceCount; i++)
            {
                Type lInterface = lInterfaces[i];
                for (int j = 0; j < someImplementInstances.Count; j++)
                {
                    object lInstance = someImplementInstances[j];
                    // Each interface is tried both with its full simple name and with its first
                    // character dropped, so for the role View and the interface IShape, both the
                    // ViewIShape and ViewShape prefixes match.
                    if (lInstance.GetType().Name.StartsWith(aRoleName + lInterface.Name) || 
                        lInstance.GetType().Name.StartsWith(aRoleName + lInterface.Name.Substring(1)))
                    {
                        return lInstance;
                    }
                }
            }

            Type lBaseType = lType.BaseType;
            // Walks BaseType until it becomes null, which ends after System.Object, so a candidate
            // named with the role plus Object matches any source that reaches this stage.
            do
            {
                for (int i2 = 0; i2 < someImplementInstances.Count; i2++)
                {
                    object lInstance = someImplementInstances[i2];
                    if (lInstance.GetType().Name.StartsWith(aRoleName + lBaseType.Name))
                    {
                        return lInstance;
                    }
                }
                lBaseType = lBaseType.BaseType;
            } while (lBaseType != null);

            // Thrown when no pass matches; unlike in the two-argument form, the message does not
            // carry the role name.
            throw new InvalidOperationException("対応するインスタンスは存在しません。");
        }

        ///<summary>
        /// 現在のディレクトリにあるアセンブリを取得します。
        ///</summary>
        ///<returns>現在のアセンブリです。</returns>
        public static List<Assembly> GetCurrentAssemblies()
        {
            // Uses the folder of the executing assembly's file.
            return GetAssemblies(System.IO.Directory.GetParent(Assembly.GetExecutingAssembly().Location));
        }

        ///<summary>
        /// 指定したディレクトリにあるアセンブリを取得します。
        ///</summary>
        ///<param name="aTargetDirectoryInfo">ディレクトリ情報です。</param>
        ///<returns>アセンブリ群です。</returns>
        public static List<Assembly> GetAssemblies(DirectoryInfo aTargetDirectoryInfo)
        {
            // Walks the directory's AllSubFiles and keeps only entries that are files, have the
            // extension dll and load as .NET assemblies.
            Directory lDirectory = new Directory(aTargetDirectoryInfo);
            List<Assembly> assemblies = new List<Assembly>();

            lDirectory.AllSubFiles.ForEach(
                obj =>
                    {
                        // Only .NET dlls are loaded; a native dll is passed over.
                        if (obj.IsFile && ((File)obj).Extension.ToLower() == "dll" && IsDotNetAssembly(new FileInfo(obj.FullName)))
                        {
                            // Each match is loaded with Assembly.LoadFile, and the list follows
                            // AllSubFiles order.
                            assemblies.Add(Assembly.LoadFile(obj.FullName));
                        }
                    }
                );

            return assemblies;
        }

        /// <summary>
        /// Same selection as GetAssemblies, but it walks with Enumerate and makes no IsFile test
        /// before reading the extension.
        /// </summary>
        public static List<Assembly> GetAllAssemblies(DirectoryInfo aTargetDirectoryInfo)
        {
            List<Assembly> assemblies = new List<Assembly>();
            Directory lDirectory = new Directory(aTargetDirectoryInfo);
            lDirectory.AllSubFiles.Enumerate( (IO.IFileElement anItem, ref int anIndex) =>
                {
                    // Only .NET dlls are loaded.
                    if (anItem.Extension.ToLower() == "dll" && IsDotNetAssembly( new FileInfo(anItem.FullName)  ) )
                    {
                        assemblies.Add(Assembly.LoadFile(anItem.FullName));
                    }
                });

            return assemblies;
        }

        ///<summary>
        /// アセンブリ情報を FileInfo 実体で取得します。
        /// 空の場合は VisualStudioからの実行時によくあります。
        ///</summary>
        ///<param name="aSourceAssembly">アセンブリです。</param>
        ///<returns>ファイル情報です。</returns>
        public static FileInfo GetFileInfo(Assembly aSourceAssembly)
        {
            // Location is empty for an assembly loaded from bytes, and the FileInfo constructor
            // throws on an empty path.
            return new FileInfo(aSourceAssembly.Location);
        }

        ///<summary>
        /// アセンブリ情報を DirectoryInfo 実体で取得します。
        /// アセンブリが空の場合は VisualStudio からの実行時によくあります。
        ///</summary>
        ///<param name="aSoueceAssembly">アセンブリです。</param>
        ///<returns>ディレクトリ情報です。</returns>
        public static DirectoryInfo GetDirectoryInfo(Assembly aSoueceAssembly)
        {
            // Returns the folder that holds that file; the same empty-Location case throws here as
            // well.
            return GetFileInfo(aSoueceAssembly).Directory;
        }

        ///<summary>
        /// aFullClassName から、指定したのアセンブリのインスタンスを取得します。
        ///</summary>
        ///<param name="anAssembly">アセンブリです。</param>
        ///<param name="aFullClassName">完全型クラス名です。</param>
        ///<returns>見つかったインスタンスです。</returns>
        ///<exception cref="ArgumentNullException">anAssembly が null の場合は発生します。</exception>
        public static object GetInstance(Assembly anAssembly, string aFullClassName)
        {
            Velvotec.Assertions.Expects.ForArgument.That(anAssembly, "anAssembly").InstanceIsCreated();

            Velvotec.Assertions.Expects.ForArgument.That(aFullClassName, "aFullClassName").HasCharacterByTrimmed();

            // The type name is matched case-insensitively, and Assembly.CreateInstance returns
            // null when no type has that name.
            return anAssembly.CreateInstance(aFullClassName, true);
        }

        ///<summary>
        /// .NET基底のファイルであるかどうかを取得します。
        ///</summary>
        ///<param name="aTargetFileInfo">ファイル情報です。</param>
        ///<returns>.NET基底のファイルならは true 、そうでないなら false です。</returns>
        /// <exception cref="InvalidOperationException">存在しない場合は発生します。</exception>
        public static bool IsDotNetAssembly(FileInfo aTargetFileInfo)
        {
            // A missing file throws instead of returning false, so callers must pass existing
            // paths.
            if (!aTargetFileInfo.Exists)
            {
                throw new InvalidOperationException("ファイルが存在しません。");
            }

            // Loading is the test itself: any exception from LoadFile, such as for a native dll,
            // yields false, and a successful check leaves the assembly loaded in the process.
            try
            {
                Assembly.LoadFile(aTargetFileInfo.FullName);
                
            }
            catch
            {
                return false;
            }
            return true;
        }

        ///<summary>
        /// プロパティ値を取得します。
        ///</summary>
        ///<param name="anObject">オブジェクトです。</param>
        ///<param name="aProperyName">プロパティ名です。</param>
        ///<returns>オブジェクトです。</returns>
        public static object GetPropertyValue(object anObject, string aProperyName)
        {
            // The default flags cover public and non-public, instance and static members, so
            // private and static properties can be read as well.
            return GetPropertyValue(anObject, aProperyName,
                                    BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic |
                                    BindingFlags.Public | BindingFlags.Static);
        }

        ///<summary>
        /// プロパティ値を取得します。
        ///</summary>
        ///<param name="anObject">オブジェクトです。</param>
        ///<param name="aProperyName">プロパティ名です。</param>
        ///<param name="aBindingFlags">バインディング フラグです。</param>
        ///<returns>オブジェクトです。</returns>
        public static object GetPropertyValue(object anObject, string aProperyName, BindingFlags aBindingFlags)
        {
            // The value is read through InvokeMember on the runtime type; a null anObject fails at
            // GetType, and an unknown name throws.
            return anObject.GetType().InvokeMember(aProperyName, aBindingFlags, null, anObject, null);
        }

        ///<summary>
        /// 指定した名称のプロパティを保持しているかどうかを取得します。
        ///</summary>
        ///<param name="anObject">オブジェクトです。</param>
        ///<param name="aName">プロパティ名です。</param>
        ///<returns>保持しているなら true 、そうでないなら falseです。</returns>
        public static bool HasPropertyName(object anObject, string aName)
        {
            // Checks with the same flags that GetPropertyValue uses by default.
            return HasPropertyName(anObject, aName,
                                   BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic |
                                   BindingFlags.Public | BindingFlags.Static);
        }

        ///<summary>
        /// 指定した名称のプロパティを保持しているかどうかを取得します。
        ///</summary>
        ///<param name="anObject">オブジェクトです。</param>
        ///<param name="aName">プロパティ名です。</param>
        ///<param name="aBindingFlags">バインディング フラグです。</param>
        ///<returns>保持しているなら true 、そうでないなら falseです。</returns>
        public static bool HasPropertyName(object anObject, string aName, BindingFlags aBindingFlags)
        {
            // Type.GetProperty throws AmbiguousMatchException, rather than returning, when more
            // than one property has that name.
            return anObject.GetType().GetProperty(aName, aBindingFlags) != null;
        }
    }
}
