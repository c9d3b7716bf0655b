/*
 * Provides file-name helpers: a fixed set of characters not allowed in names, a display string
 * listing them, a check of a path against that set, and a preview that expands date and camera
 * tokens in a user's format string.
 */
using System;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.IO;

namespace Velvotec.Applications.Camport {
	public static class TextFormatUtility {
		static List<string> _fileNameProbitionCharactors;
		public static List<string> FileNameProbitionCharactors {
			get {
				if (_fileNameProbitionCharactors == null) {
					// The list is built once and returned as the same instance each time, so a
					// caller's change to it affects later checks. Backslash is not in the set, so
					// Windows path separators never trip the check.
					_fileNameProbitionCharactors = new List<string>();
					_fileNameProbitionCharactors.Add("/");
					_fileNameProbitionCharactors.Add(":");
					_fileNameProbitionCharactors.Add("*");
					_fileNameProbitionCharactors.Add("?");
					_fileNameProbitionCharactors.Add("<");
					_fileNameProbitionCharactors.Add(">");
					_fileNameProbitionCharactors.Add("|");
					_fileNameProbitionCharactors.Add("\"");
				}
				return _fileNameProbitionCharactors;
			}
		}
		static string _filePathProhibitionCharactorsByText;
		public static string FilePathProhibitionCharactorsByText {
			get {
				return "/ : * ? < > | \"";
			}
		}
		/// <summary>
		/// Blank input counts as valid. A colon, and the system's directory separator ("/" off
		/// Windows, as "\" is on Windows), is tolerated only when the whole path names an existing
		/// directory, so "C:\Photos" passes while "C:\Photos\a:b" does not.
		/// </summary>
		public static bool HasProhibitionCharactor(string aFullPath) {
			if (aFullPath.Trim() == "") 
				return false;
			foreach (string charactor in FileNameProbitionCharactors) {
				if (aFullPath.Contains(charactor)) {
					// The empty branch lets the loop move on to the next character; only the colon
					// and separator exemptions avoid the early return.
					if (Directory.Exists(aFullPath) && (charactor == ":" || charactor == System.IO.Path.DirectorySeparatorChar.ToString())) {
					} else {
						return true;
					}
				}
			}
			return false;
		}
		public static string FormatTextForSample(string aFormatText, bool isTargetFile) {
			if (aFormatText.Trim() == "") {
				return "変更なし";
			}
			DateTime now = DateTime.Now;
			string result = aFormatText;
			// Longer tokens are replaced before their shorter forms, yyyy before yy and ddd before
			// dd; otherwise yyyy would turn into two copies of the two-digit year.
			result = result.Replace("yyyy", now.ToString("yyyy"));
			result = result.Replace("yy", now.ToString("yy"));
			result = result.Replace("MM", now.ToString("MM"));
			result = result.Replace("ddd", now.ToString("ddd"));
			result = result.Replace("dd", now.ToString("dd"));
			result = result.Replace("HH", now.ToString("HH"));
			result = result.Replace("hh", now.ToString("hh"));
			result = result.Replace("mm", now.ToString("mm"));
			result = result.Replace("ss", now.ToString("ss"));
			// The camera tokens get fixed sample text rather than values from any file, so the
			// preview shows only the shape of the result.
			result = result.Replace("MAKER", "Canon");
			result = result.Replace("MODEL", "PowerShot SX280 HS");
			result = result.Replace("SIZE", "2816x2112");
			result = result.Replace("ISO", "ISO1600");
			if (isTargetFile) {
				// File-name previews get a .jpg extension appended; other previews do not.
				result += ".jpg";
			}
			return result;
		}
	}
}
