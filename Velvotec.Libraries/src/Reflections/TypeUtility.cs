/*
 * Answers questions about types by name or by instance: it maps C# alias names to full System
 * names, cuts a full name down to its last segment, tests for the built-in primitive and string
 * types, walks base classes, looks up implemented interfaces and finds a constant name inside an
 * enum's text. Every method is static and keeps no state. ToFullBaseTypeName relies on
 * IsBaseTypeName, and each IsInherited and IsMountsInterface overload taking an object passes its
 * runtime type to the overload taking a Type.
 */
using System;

using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Reflections
{
	public static class TypeUtility
	{
		/// <summary>
		/// Gives the short name without the namespace, so a List&lt;int&gt; gives "List`1", and
		/// null gives "&lt;null&gt;" instead of throwing.
		/// </summary>
		public static string GetTypeName(object aSourceObject)
		{
			if (aSourceObject == null)
			{
				return "<null>";
			}

			return aSourceObject.GetType().Name;
		}

		/// <summary>
		/// "string" → "System.String"
		/// </summary>
		/// <param name="anAliasTypeName"></param>
		/// <returns></returns>
		public static string ToFullBaseTypeName(string anAliasTypeName)
		{
			if (anAliasTypeName.IsNullOrEmpty())
			{
				throw new ArgumentException("anAliasTypeName は null 参照または空です。", "anAliasTypeName");
			}

			//型の別名、かつ配列でないことが必須
			if (!TypeUtility.IsBaseTypeName(anAliasTypeName))
			{
				// Names outside the base set, such as "Foo" or "int[,]", come back unchanged.
				return anAliasTypeName;
			}

			bool isArray = false;
			if (anAliasTypeName.IsContains("[]"))
			{
				isArray = true;
				// Only the last two characters are cut, so "int[]" becomes "int" and is mapped to
				// "System.Int32[]" at the end.
				anAliasTypeName = anAliasTypeName.Substring(0, anAliasTypeName.Length - "[]".Length);
			}

			string aResultText;
			switch (anAliasTypeName)
			{
				case "object":
					aResultText =  "System.Object";
					break;
				case "string":
					aResultText = "System.String" ;
					break;
				case "byte":
					aResultText = "System.Byte";
					break;
				case "sbyte":
					aResultText = "System.SByte";
					break;
				case "short":
					aResultText = "System.Int16";
					break;
				case "int":
					aResultText = "System.Int32";
					break;
				case "long":
					aResultText = "System.Int64";
					break;
				case "ushort":
					aResultText = "System.UInt16";
					break;
				case "uint":
					aResultText = "System.UInt32";
					break;
				case "ulong":
					aResultText = "System.UInt64";
					break;
				case "float":
					aResultText = "System.Single";
					break;
				case "double":
					aResultText = "System.Double";
					break;
				case "char":
					aResultText = "System.Char";
					break;
				case "bool":
					aResultText = "System.Boolean";
					break;
				case "decimal":
					aResultText = "System.Decimal";
					break;

				default:
					// Names that passed IsBaseTypeName but are already full, such as
					// "System.String", reach this branch and are returned as given.
					aResultText = anAliasTypeName;
					break;
			}

			if (isArray)
			{
				aResultText += "[]";
			}

			return aResultText;
		}

		/// <summary>
		/// "System.String" → "String"
		/// </summary>
		/// <param name="aFullTypeName"></param>
		/// <returns></returns>
		public static string ToTypeNameOnly(string aFullTypeName)
		{
			// Without a dot the name is already short; otherwise everything after the last dot is
			// kept, so "System.Collections.ArrayList" gives "ArrayList".
			if ((-1).Equals(aFullTypeName.IndexOf(".")))
			{
				return aFullTypeName;
			}

			int aLastFunctionNameHead = aFullTypeName.LastIndexOf(".");

			return aFullTypeName.Substring(aLastFunctionNameHead + 1, aFullTypeName.Length - aLastFunctionNameHead - 1);
		}

		/// <summary>
		/// Matches the exact FullName of fifteen types, System.Object included; array types have a
		/// different FullName, so typeof(int[]) gives false.
		/// </summary>
		public static bool IsBaseType(Type aType)
		{
			//配列の指定はなし
			if ((aType.FullName == ("System.Object"))
				|| (aType.FullName == ("System.String"))
				|| (aType.FullName == ("System.Byte"))
				|| (aType.FullName == ("System.SByte"))
				|| (aType.FullName == ("System.Int16"))
				|| (aType.FullName == ("System.Int32"))
				|| (aType.FullName == ("System.Int64"))
				|| (aType.FullName == ("System.UInt16"))
				|| (aType.FullName == ("System.UInt32"))
				|| (aType.FullName == ("System.UInt64"))
				|| (aType.FullName == ("System.Single"))
				|| (aType.FullName == ("System.Double"))
				|| (aType.FullName == ("System.Char"))
				|| (aType.FullName == ("System.Boolean"))
				|| (aType.FullName == ("System.Decimal"))
				)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Accepts both alias and full spellings and ignores one trailing "[]", so "string[]" and
		/// "System.String" both give true.
		/// </summary>
		public static bool IsBaseTypeName(string aTypeName)
		{
			//配列を除外する
			if (aTypeName.IsContains("[]"))
			{
				aTypeName = aTypeName.Substring(0, aTypeName.Length - "[]".Length);
			}

			if ((aTypeName == "System.Object")
				|| (aTypeName == "System.String")
				|| (aTypeName == "System.Byte")
				|| (aTypeName == "System.SByte")
				|| (aTypeName == "System.Int16")
				|| (aTypeName == "System.Int32")
				|| (aTypeName == "System.Int64")
				|| (aTypeName == "System.UInt16")
				|| (aTypeName == "System.UInt32")
				|| (aTypeName == "System.UInt64")
				|| (aTypeName == "System.Single")
				|| (aTypeName == "System.Double")
				|| (aTypeName == "System.Char")
				|| (aTypeName == "System.Boolean")
				|| (aTypeName == "System.Decimal")

				 || (aTypeName == "object")
				|| (aTypeName == "string")
				|| (aTypeName == "byte")
				|| (aTypeName == "sbyte")
				|| (aTypeName == "short")
				|| (aTypeName == "int")
				|| (aTypeName == "long")
				|| (aTypeName == "ushort")
				|| (aTypeName == "uint")
				|| (aTypeName == "ulong")
				|| (aTypeName == "float")
				|| (aTypeName == "double")
				|| (aTypeName == "char")
				|| (aTypeName == "bool")
				|| (aTypeName == "decimal")
				)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 指定オブジェクトが bool, byte, char, decimal, double, float, int, long, sbyte, short, string, uint, ulong, ushort のいずれかの型かどうかを判定します。
		/// </summary>
		/// <param name="aTargetObject"></param>
		/// <returns></returns>
		public static bool IsBaseTypeObject(object aTargetObject)
		{
			//配列の指定はなし
			if ((aTargetObject is string)
				|| (aTargetObject is byte)
				|| (aTargetObject is sbyte)
				|| (aTargetObject is short)
				|| (aTargetObject is int)
				|| (aTargetObject is long)
				|| (aTargetObject is ushort)
				|| (aTargetObject is uint)
				|| (aTargetObject is ulong)
				|| (aTargetObject is float)
				|| (aTargetObject is double)
				|| (aTargetObject is char)
				|| (aTargetObject is bool)
				|| (aTargetObject is decimal)
				)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 継承の確認
		/// </summary>
		/// <param name="aTargetObject"></param>
		/// <param name="anAbstractTypeFullName"></param>
		/// <returns></returns>
		public static bool IsInherited(object aTargetObject, string anAbstractTypeFullName)
		{
			return TypeUtility.IsInherited(aTargetObject.GetType(), anAbstractTypeFullName);
		}

		/// <summary>
		/// 継承の確認
		/// </summary>
		/// <param name="aTargetType"></param>
		/// <param name="anAbstractTypeFullName"></param>
		/// <returns></returns>
		public static bool IsInherited(Type aTargetType, string anAbstractTypeFullName)
		{
			// Every class derives from System.Object, so that name is accepted before the walk.
			if (anAbstractTypeFullName == "System.Object")
			{
				return true;
			}
			if (aTargetType.FullName == anAbstractTypeFullName)
			{
				return true;
			}

			// Only the base class chain is compared, one step at a time; for a MemoryStream it
			// checks Stream, MarshalByRefObject, then Object. Interfaces are not found here, which
			// is what IsMountsInterface is for.
			Type aBaseType = aTargetType;
			while (aBaseType.FullName != "System.Object")
			{
				aBaseType = aBaseType.BaseType;
				if (aBaseType.FullName == anAbstractTypeFullName)
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// 指定インスタンスが、指定された内容にふさわしいかどうかについて理解する
		/// </summary>
		/// <param name="aTargetObject"></param>
		/// <param name="anInterfaceTypeFullName"></param>
		/// <returns></returns>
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

			// GetType returns a Type, so this call resolves to the Type overload below rather than
			// recursing into this one.
			return TypeUtility.IsMountsInterface(aTargetObject.GetType(), anInterfaceTypeFullName);
		}

		/// <summary>
		/// 指定インスタンスが、指定された内容にふさわしいかどうかについて理解する
		/// </summary>
		/// <param name="aTargetType"></param>
		/// <param name="anInterfaceTypeFullName"></param>
		/// <returns></returns>
		public static bool IsMountsInterface(this Type aTargetType, string anInterfaceTypeFullName)
		{
			if (aTargetType == null)
			{
				throw new ArgumentNullException ("aTargetType");
			}
			if (anInterfaceTypeFullName == null)
			{
				throw new ArgumentNullException("anInterfaceTypeFullName");
			}

			// Type.GetInterface searches the interfaces the type implements, including those
			// inherited from its base classes.
			if (aTargetType.GetInterface(anInterfaceTypeFullName) != null)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 
		/// ex.
		///		FileInfoAttribute
		/// </summary>
		/// <param name="aSourceEnum"></param>
		/// <param name="aTargetConstantName"></param>
		/// <returns></returns>
		public static bool IsContains(Enum aSourceEnum, string aTargetConstantName)
		{
			// For a flags value, ToString lists the set names joined by ", ", so ReadOnly | Hidden
			// gives "ReadOnly, Hidden" and the pieces are trimmed before the case-sensitive
			// comparison. A value with no matching name prints as digits, so no name matches it.
			List<string> aBitSplitedConstantCollection = aSourceEnum.ToString().Split(",");
			foreach (string aBitSplitedConstant in aBitSplitedConstantCollection)
			{
				if (aBitSplitedConstant.Trim() == aTargetConstantName)
				{
					return true;
				}
			}

			return false;
		}
	}
}
