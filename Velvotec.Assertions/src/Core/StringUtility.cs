/*
 * Internal string helpers for line handling, splitting, ASCII tests and repeated or indented text.
 * RemoveEmptyLine depends on ToEnvironmentNewLine and Split: it first turns every line break into
 * Environment.NewLine so one delimiter can split the text. Both Split overloads share one
 * convention, where a null delimiter or empty source gives back the source alone and an empty
 * delimiter yields one string per char; the multi-delimiter form reduces to the single one through
 * a marker string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Velvotec.Assertions.Core
{
	internal static class StringUtility
	{
		public static string RemoveEmptyLine(string aString)
		{
			#region -=-=-=-=-=- ï¿½Jï¿½Eï¿½ï¿½ï¿½^ -=-=-=-=-=-

			Expects.ForArgument.That(aString, "aString").IsNotNull();

			#endregion

			StringBuilder lStringBuilder = new StringBuilder();

			string[] lStrings
				= StringUtility.Split(
					StringUtility.ToEnvironmentNewLine(aString),
					Environment.NewLine);

			foreach (string lString in lStrings)
			{
				// Lines of only whitespace are dropped as well, since the test uses the trimmed
				// length.
				if (0 < lString.Trim().Length)
				{
					lStringBuilder.AppendLine(lString);
				}
			}

			// AppendLine leaves a trailing break after the last kept line; it is removed unless
			// the raw input ended with Environment.NewLine. With NewLine "\r\n", "a\r\n\r\nb"
			// gives "a\r\nb", and input made only of blank lines gives "" because the length test
			// fails.
			if (!aString.EndsWith(Environment.NewLine) && Environment.NewLine.Length <= lStringBuilder.Length)
			{
				lStringBuilder.Remove(
					lStringBuilder.Length - Environment.NewLine.Length,
					Environment.NewLine.Length);
			}

			return lStringBuilder.ToString();
		}

		public static bool IsContainsAsciiCharacterOnly(string aSource)
		{
			if (aSource == null) throw new ArgumentNullException("aSource");
			// Empty input is rejected rather than reported as all-ASCII.
			if (aSource.Length == 0) throw new ArgumentException("", "aSource");

			foreach (char c in aSource)
			{
				if (!StringUtility.IsAsciiCharacter(c)) return false;
			}

			return true;
		}

		public static bool IsAsciiCharacter(char aTargetCharacter)
		{
			int lCode = (int)aTargetCharacter;

			// Codes 0 to 127 count as ASCII: 'A' (65) passes, 'é' (233) does not.
			if (0 <= lCode && lCode <= 127)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Every delimiter is replaced by this marker, so input that already contains the marker
		/// text is split there too.
		/// </summary>
		public static string SafetyDelimiter
		{
			get
			{
				return "lllDelimiterlll";
			}
		}

		public static string[] Split(string aSourceString, IEnumerable<string> someDelimiterStrings)
		{
			#region -=-=-=-=-=- ï¿½Jï¿½Eï¿½ï¿½ï¿½^ -=-=-=-=-=-

			Expects.ForArgument.That(aSourceString, "aSourceString").IsNotNull();

			#endregion

			if (someDelimiterStrings == null || aSourceString.Length == 0)
			{
				return new string[] { aSourceString };
			}

			ListModel<string> lDelimiterList = new ListModel<string>(someDelimiterStrings);
			ArrayList lCharacters = new ArrayList();

			// Any empty delimiter makes the result one string per char, ignoring the other
			// delimiters.
			if (lDelimiterList.Contains(delegate(string obj) { return obj.Length == 0; }))
			{
				foreach (char c in aSourceString)
				{
					lCharacters.Add(c.ToString());
				}

				string[] lCharactorArray = new string[lCharacters.Count];
				lCharacters.CopyTo(lCharactorArray);

				return lCharactorArray;
			}

			// Replacement runs in the order given, so overlapping delimiters depend on it: with
			// "\r\n" before "\n", "a\r\nb" splits into "a" and "b", but with "\n" first the first
			// part is "a\r".
			foreach (string lDelimiterString in someDelimiterStrings)
			{
				aSourceString
					= aSourceString.Replace(lDelimiterString, SafetyDelimiter);
			}

			return StringUtility.Split(aSourceString, SafetyDelimiter);
		}

		public static string[] Split(string aSourceString, string aDelimiterString)
		{
			#region -=-=-=-=-=- ï¿½Jï¿½Eï¿½ï¿½ï¿½^ -=-=-=-=-=-

			Expects.ForArgument.That(aSourceString, "aSourceString").IsNotNull();

			#endregion

			if (aDelimiterString == null || aSourceString.Length == 0)
			{
				return new string[] { aSourceString };
			}

			ArrayList lDevidedStrings = new ArrayList();

			if (aDelimiterString == "")
			{
				foreach (char c in aSourceString)
				{
					lDevidedStrings.Add(c.ToString());
				}

				string[] lDevidedStringArray = new string[lDevidedStrings.Count];
				lDevidedStrings.CopyTo(lDevidedStringArray);

				return lDevidedStringArray;
			}

			int lStartIndex = 0;
			int lDelimiterIndex = aSourceString.IndexOf(aDelimiterString);

			if (lDelimiterIndex == -1)
			{
				return new string[] { aSourceString };
			}

			// Pieces between delimiters are kept even when empty, and the text after the last one
			// is always added: Split("a,,b,", ",") gives "a", "", "b", "".
			lDevidedStrings.Add(
				aSourceString.Substring(
					lStartIndex,
					lDelimiterIndex - lStartIndex));

			lStartIndex = lDelimiterIndex + aDelimiterString.Length;
			lDelimiterIndex = aSourceString.IndexOf(aDelimiterString, lStartIndex);

			while (-1 < lDelimiterIndex)
			{
				lDevidedStrings.Add(
					aSourceString.Substring(
						lStartIndex,
						lDelimiterIndex - lStartIndex));

				lStartIndex = lDelimiterIndex + aDelimiterString.Length;
				lDelimiterIndex = aSourceString.IndexOf(aDelimiterString, lStartIndex);
			}

			lDevidedStrings.Add(aSourceString.Substring(lStartIndex));

			string[] lEndiingDevidedStrings = new string[lDevidedStrings.Count];
			lDevidedStrings.CopyTo(lEndiingDevidedStrings);

			return lEndiingDevidedStrings;
		}

		public static string ToEnvironmentNewLine(string aText)
		{
			#region -=-=-=-=-=- ï¿½Jï¿½Eï¿½ï¿½ï¿½^ -=-=-=-=-=-

			if (aText == null) throw new ArgumentNullException("aText");

			#endregion

			if (aText.Length == 0)
			{
				return aText;
			}

			string lText = aText;

			// "\r\n" is reduced first so the lone-"\r" pass does not turn it into two breaks;
			// "a\r\nb\rc" becomes "a\nb\nc" before each "\n" is replaced by Environment.NewLine.
			lText = lText.Replace("\r\n", "\n");
			lText = lText.Replace("\r", "\n");

			return lText.Replace("\n", Environment.NewLine);
		}

		public static string GetRepeated(string aSourceString, int aCount)
		{
			#region -=-=-=-=-=- ï¿½Jï¿½Eï¿½ï¿½ï¿½^ -=-=-=-=-=-

			if (aSourceString == null) throw new ArgumentNullException("aSourceString");
			if (aCount <= -1) throw new ArgumentOutOfRangeException("-1 ??", "aCount");

			#endregion

			StringBuilder lStringBuilder = new StringBuilder();

			// Runs aCount times; zero gives "", and ("ab", 3) gives "ababab".
			for (int lIndex = 1; lIndex <= aCount; lIndex++)
			{
				lStringBuilder.Append(aSourceString);
			}

			return lStringBuilder.ToString();
		}

		public static string GetRepeatedSpace(int aSpaceCount)
		{
			if (aSpaceCount <= -1) throw new ArgumentOutOfRangeException("-1 ??", "aSpaceCount");

			StringBuilder lStringBuilder = new StringBuilder();

			for (int lIndex = 0; lIndex < aSpaceCount; lIndex++)
			{
				lStringBuilder.Append(" ");
			}

			return lStringBuilder.ToString();
		}

		public static string ToIndented(string aText, int anIndentSpeceCount, bool isIndentedHead)
		{
			#region -=-=-=-=-=- ï¿½Jï¿½Eï¿½ï¿½ï¿½^ -=-=-=-=-=-

			if(aText == null)
			{
				throw new ArgumentNullException("aText");
			}

			if (anIndentSpeceCount <= -1)
			{
				throw new ArgumentOutOfRangeException("", "anIndentSpeceCount");
			}

			#endregion

			// A zero indent returns the input itself unchanged.
			if (anIndentSpeceCount == 0)
			{
				return aText;
			}

			string lText = aText;
			string lIndentSpeece = StringUtility.GetRepeatedSpace(anIndentSpeceCount);

			// Each line break, "\r\n", a lone "\r" or a lone "\n", is followed by the indent once.
			lText = System.Text.RegularExpressions.Regex.Replace(aText, "\r\n|\r|\n", aMatch => aMatch.Value + lIndentSpeece);

			// Without isIndentedHead only lines after a break are indented: ("a\nb", 2, false)
			// gives "a\n  b", and a trailing break leaves trailing spaces.
			if (isIndentedHead)
			{
				lText = lIndentSpeece + lText;
			}

			return lText;
		}
	}
}
