/*
 * Supplies fixed Japanese exception messages; the member-support message joins the type's full
 * name with the member name.
 */
using System;

namespace Velvotec.Assertions
{
	public static class ExceptionMessageProvider
	{
		public static string UnSupportedCodeAreaMessage
		{
			get
			{
				return "想定外のコード領域に到達しました。";
			}
		}

		public static string CreateNotSupportMemberMessage(Type aType, string aMemberName)
		{
			return aType.FullName + " はメンバー" + aMemberName + " をサポートしていません。";
		}
	}
}
