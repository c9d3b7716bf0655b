using System;
using System.Diagnostics;
using System.Text;

namespace Velvotec.Libraries
{
    /// <summary>
    /// String helpers used across the library and its programs.
    /// </summary>
    public static class StringExtender
    {
        public static bool IsEmpty(this string aText)
        {
            return aText.Length == 0;
        }

        public static bool IsNullOrEmpty(this string aText)
        {
            return string.IsNullOrEmpty(aText);
        }

        public static bool IsSingleLine(this string aText)
        {
            return Velvotec.Assertions.Judges.That(aText).IsSingleLine;
        }

        public static bool IsEmptyByTrimmed(this string aText)
        {
            return aText.Trim().Length == 0;
        }

        public static bool IsContains(this string aText, string aPart)
        {
            return aText.Contains(aPart);
        }

        /// <summary>
        /// Removes every occurrence of aPart.
        /// </summary>
        public static string Remove(this string aText, string aPart)
        {
            return aText.Replace(aPart, "");
        }

        /// <summary>
        /// Repeats aText aCount times; a count of zero or less gives an empty string.
        /// </summary>
        public static string Repeat(string aText, int aCount)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < aCount; i++) builder.Append(aText);
            return builder.ToString();
        }

        /// <summary>
        /// Splits at CRLF, LF or CR as a reader of lines does: a final line break adds no empty
        /// last line, and "" has no lines.
        /// </summary>
        public static string[] Lines(this string aText)
        {
            var lines = new System.Collections.Generic.List<string>();
            using (var reader = new System.IO.StringReader(aText))
            {
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) lines.Add(line);
            }
            return lines.ToArray();
        }

        public static Collections.List<string> Split(this string aText, string aDelimiter)
        {
            return new Collections.List<string>(aText.Split(new[] { aDelimiter }, StringSplitOptions.None));
        }

        /// <summary>
        /// Puts aCount spaces before every line.
        /// </summary>
        public static string Indent(this string aText, int aCount)
        {
            string spaces = Repeat(" ", aCount);
            return spaces + aText.Replace("\n", "\n" + spaces);
        }

        /// <summary>
        /// The text between the first aStart and the next anEnd after it; an empty marker stands
        /// for the start or the end of the text. Empty when a marker is not found.
        /// </summary>
        public static string GetInner(this string aText, string aStart, string anEnd)
        {
            int start = aText.IndexOf(aStart);
            if (start < 0) return "";
            start += aStart.Length;
            int end = anEnd.Length == 0 ? aText.Length : aText.IndexOf(anEnd, start);
            return end < 0 ? "" : aText.Substring(start, end - start);
        }

        /// <summary>
        /// As GetInner, searching from the back: the text between the last anEnd and the aStart
        /// before it. Example: "a.b.txt".GetInnerFromBack("", ".") gives "a.b".
        /// </summary>
        public static string GetInnerFromBack(this string aText, string aStart, string anEnd)
        {
            int end = anEnd.Length == 0 ? aText.Length : aText.LastIndexOf(anEnd);
            if (end < 0) return "";
            int start = aStart.Length == 0 ? 0 : aText.LastIndexOf(aStart, end);
            if (start < 0) return "";
            start += aStart.Length;
            return start > end ? "" : aText.Substring(start, end - start);
        }

        /// <summary>
        /// Whether another process than the calling one runs under the name aProcessName.
        /// </summary>
        public static bool IsExistsAtProcess(this string aProcessName)
        {
            int currentId = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcessesByName(aProcessName))
            {
                if (process.Id != currentId) return true;
            }
            // Under Mono another program's process is named after the runtime ("mono-sgen"): the
            // program is the first .exe in the runtime's command line (/proc/<id>/cmdline).
            foreach (Process process in Process.GetProcesses())
            {
                if (process.Id != currentId && aProcessName.Equals(monoProgramName(process.Id), StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        private static string monoProgramName(int aProcessId)
        {
            try
            {
                string[] arguments = System.IO.File.ReadAllText("/proc/" + aProcessId + "/cmdline").Split('\0');
                if (!System.IO.Path.GetFileName(arguments[0]).StartsWith("mono")) return null;
                foreach (string argument in arguments)
                {
                    if (argument.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) return System.IO.Path.GetFileNameWithoutExtension(argument);
                }
            }
            catch (Exception)
            {
                // no /proc (Windows) or the process has ended
            }
            return null;
        }
    }
}
