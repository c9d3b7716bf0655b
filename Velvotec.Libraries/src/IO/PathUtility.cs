/*
 * Checks a path string against a fixed series of syntax rules and returns a
 * PathSyntaxDiagnosticInfo that says whether it passed and, on failure, carries a message for the
 * first rule broken. The rules run in this order: null, blank after trimming, trimmed length under
 * 3 or at least 256, a space beside a backslash, any of a set of forbidden characters, and a
 * reserved device name between a backslash and a dot. Only the blank and length checks look at the
 * trimmed text; the others search the string as given.
 */
namespace Velvotec.Libraries.IO
{
    using System;

    ///<summary>
    /// パストリアージャです。
    ///</summary>
    internal static class PathUtility
    {
        ///<summary>
        /// 構文診断情報を取得します。
        ///</summary>
        ///<param name="aPath">パスです。</param>
        ///<returns>構文診断情報です。</returns>
        public static PathSyntaxDiagnosticInfo DianosePathSyntax(string aPath)
        {
            // Null is caught first because every later check calls Trim or IndexOf on the string,
            // which would throw on null.
            if (aPath.IsNull())
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: "null 参照です。");

            if (aPath.Trim().IsEmpty())
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: "文字列が空です。");

            // Counts trimmed characters, so "  C:  " is measured as 2 and rejected, while a
            // three-character root such as C:\ passes.
            if (aPath.Trim().Length.IsLessThan(3))
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: "文字列が3文字未満です。");

            if (aPath.Trim().Length.IsGreaterThanOrEqualTo(256))
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: "文字列が256以上です。");

            // Spaces are rejected only directly beside a backslash: C:\my dir passes, while C:\dir
            // \x and C:\ dir both fail.
            if (aPath.Contains(@" \") || aPath.Contains(@"\ "))
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: @"\ の前後に空白を含むことは出来ません。");

            // Any one of these characters fails the path, including the forward slash, so only
            // backslash separators are accepted.
            if (aPath.IndexOf("/") > -1
                || aPath.IndexOf(",") > -1
                || aPath.IndexOf(";") > -1
                || aPath.IndexOf("*") > -1
                || aPath.IndexOf("?") > -1
                || aPath.IndexOf(@"""") > -1
                || aPath.IndexOf("<") > -1
                || aPath.IndexOf(">") > -1
                || aPath.IndexOf("|") > -1)
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: "パスに含むことが出来ない文字列を含んでいます。");

            // A device name is caught only with a backslash before it and a dot after it, as in
            // C:\work\CON.txt; a bare CON.txt, or a trailing \CON with no extension, is not
            // matched here.
            if (aPath.IndexOf("\\CON.") > -1
                || aPath.IndexOf("\\AUX.") > -1
                || aPath.IndexOf("\\PRN.") > -1
                || aPath.IndexOf("\\NUL.") > -1
                || aPath.IndexOf("\\COM1.") > -1
                || aPath.IndexOf("\\COM2.") > -1
                || aPath.IndexOf("\\COM3.") > -1
                || aPath.IndexOf("\\COM4.") > -1
                || aPath.IndexOf("\\COM5.") > -1
                || aPath.IndexOf("\\COM6.") > -1
                || aPath.IndexOf("\\COM7.") > -1
                || aPath.IndexOf("\\COM8.") > -1
                || aPath.IndexOf("\\COM9.") > -1
                || aPath.IndexOf("\\LPT1.") > -1
                || aPath.IndexOf("\\LPT2.") > -1
                || aPath.IndexOf("\\LPT3.") > -1
                || aPath.IndexOf("\\LPT4.") > -1
                || aPath.IndexOf("\\LPT5.") > -1
                || aPath.IndexOf("\\LPT6.") > -1
                || aPath.IndexOf("\\LPT7.") > -1
                || aPath.IndexOf("\\LPT8.") > -1
                || aPath.IndexOf("\\LPT9.") > -1)
                return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: false, information: "使用できないファイル名です。");

            // Reaching this point means every rule passed, so the message is empty.
            return new PathSyntaxDiagnosticInfo(isAvailablePathSyntax: true, information: "");
        }
    }
}
