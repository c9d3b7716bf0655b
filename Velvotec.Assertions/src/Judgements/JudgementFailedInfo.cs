/*
 * Holds what is needed to describe one failed judgement: the target name, extra detail names, the
 * actual object and the expected text. It renders these as an indented failure report. Message
 * assembles three labelled sections (target, expected, actual). Each label is 11 characters wide,
 * so multi-line values are indented by 11 to line up under the first value line. The static
 * helpers turn any object into display text, with separate forms for null, blank text, numbers,
 * colours, bitmaps and enumerables; list items are formatted recursively. Apply copies another
 * instance's state into this one.
 */
namespace Velvotec.Assertions.Judgements
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using Velvotec.Assertions.Core;


    public class JudgementFailedInfo
    {
        /// <summary>
        /// The list is created on the first read of DetailNames, so this field may stay null until
        /// then.
        /// </summary>
        List<string> _detailNames;
        string _expectedMessage;

        string _targetName = string.Empty;
        object _targetObject;


        public JudgementFailedInfo(string aTargetName, object anActualObject, string aFailedSourceMessage)
        {
            _targetName = aTargetName;
            _targetObject = anActualObject;
            _expectedMessage = aFailedSourceMessage;
        }

        public JudgementFailedInfo(string aTargetName, object anActualObject)
        {
            _targetName = aTargetName;
            _targetObject = anActualObject;
        }
        internal JudgementFailedInfo() {}




        public List<string> DetailNames { get { return _detailNames ?? (_detailNames = new List<string>()); } }

        public string ExpectedMessage { get { return _expectedMessage; } internal set { _expectedMessage = value; } }

        public string Message
        {
            get
            {
                // If the expected text is missing or blank, the result is an empty string rather
                // than a report with an empty expected line.
                if (ExpectedMessage == null || ExpectedMessage.Trim().Length == 0) return string.Empty;

                var l_builder = new StringBuilder();
                // The two leading empty lines put the report below any preceding text. The whole
                // block is then passed to StringUtility.ToIndented with 4.
                l_builder.AppendLine();
                l_builder.AppendLine();
                appendTargetMessage(l_builder);
                appendExpectedMessage(l_builder);
                appendActualMessage(l_builder);

                return StringUtility.ToIndented(l_builder.ToString(), 4, false);
            }
        }

        public string TargetName { get { return _targetName; } }

        public object TargetObject { get { return _targetObject; } }


        void appendActualMessage(StringBuilder aBuilder)
        {
            var l_actualObjectString = CreateObjectString(TargetObject);
            if (l_actualObjectString.Contains(Environment.NewLine)) l_actualObjectString = StringUtility.ToIndented(l_actualObjectString, 11, false);

            aBuilder.Append("actual   : ");
            aBuilder.AppendLine(l_actualObjectString);
            aBuilder.AppendLine();
        }

        void appendExpectedMessage(StringBuilder builder)
        {
            // The indented text is written back into ExpectedMessage itself rather than into a
            // local, so reading Message changes the stored message.
            if (ExpectedMessage.Contains(Environment.NewLine)) ExpectedMessage = StringUtility.ToIndented(ExpectedMessage, 11, false);
            builder.AppendLine("expected : " + ExpectedMessage);
            builder.AppendLine();
        }

        void appendTargetMessage(StringBuilder aBuilder)
        {
            var l_builder = new StringBuilder();
            // Joins the trimmed TargetName and the DetailNames with periods. For target "size"
            // with details ["Width"], this builds "size." then "size.Width.", and the final period
            // is removed to give "size.Width". With a blank target and details ["A","B"], the
            // result is "A.B". With neither, the target section is left out.
            if (0 < TargetName.Trim().Length) l_builder.Append(TargetName.Trim());
            if (0 < DetailNames.Count)
            {
                if (0 < l_builder.Length) l_builder.Append(".");

                foreach (var l_name in DetailNames) l_builder.Append(l_name + ".");
                l_builder.Remove(l_builder.Length - 1, 1);
            }

            if (0 < l_builder.Length)
            {
                aBuilder.AppendLine("target   : " + l_builder);
                aBuilder.AppendLine();
            }
        }


        public void Apply(JudgementFailedInfo anInfo)
        {
            // The existing list is cleared and refilled instead of replaced, so a list obtained
            // earlier from DetailNames stays the same object.
            DetailNames.Clear();
            DetailNames.AddRange(anInfo.DetailNames);

            _targetObject = anInfo.TargetObject;
            _targetName = anInfo.TargetName;
            _expectedMessage = anInfo.ExpectedMessage;
        }

        internal static string CreateExpectedMessage(string aPrefixMessage, object aTargetObject)
        {
            var l_targetObjectString = CreateObjectString(aTargetObject);
            // A single-line value follows the trimmed prefix after one space, or stands alone if
            // the prefix has no characters. A multi-line value starts on the line after the
            // untrimmed prefix.
            if (Judges.That(l_targetObjectString).IsSingleLine)
            {
                l_targetObjectString = StringUtility.ToIndented(l_targetObjectString, aPrefixMessage.Length, false);
                return Judges.That(aPrefixMessage).HasCharacter ? aPrefixMessage.Trim() + " " + l_targetObjectString : l_targetObjectString;
            }
            return aPrefixMessage + Environment.NewLine + l_targetObjectString;
        }

        internal static string CreateObjectString(object aTargetObject)
        {
            // Order matters here. The null and blank checks run on ToString() of any type before
            // the type-specific branches, so any object whose text is only whitespace is shown as
            // that text in quotes followed by "(empty string)", whatever its type.
            if (aTargetObject == null) return "null";
            if (aTargetObject.ToString().Length == 0) return "empty string";
            if (aTargetObject.ToString().Trim().Length == 0) return "\"" + aTargetObject + "\" (empty string)";
            // Strings return here, before the IEnumerable branch, so a string is never listed
            // character by character.
            if (Judges.That(aTargetObject).Type.Is(typeof (string))) return aTargetObject.ToString();
            if (TypeUtility.IsNumberType(aTargetObject))
            {
                // The number is round-tripped through its text form; the output drops trailing
                // zeros, and "0" stands in for the empty text that this format gives for zero. A
                // text that is no decimal (1E+30, NaN, Infinity) is shown as it is.
                decimal l_value;
                if (!decimal.TryParse(aTargetObject.ToString(), System.Globalization.NumberStyles.Float, null, out l_value)) return aTargetObject.ToString();
                var l_stringVaue = l_value.ToString("#.##############");
                if (l_stringVaue.Length == 0) l_stringVaue = "0";
                return l_stringVaue;
            }
            if (aTargetObject.GetType() == typeof (Color)) return NKiwiColorUtility.GetColorName((Color) aTargetObject);
            if (aTargetObject.GetType() == typeof (Bitmap)) return TalvoTecBitmapUtility.CreateColorNameMapText((Bitmap) aTargetObject);
            if (Judges.That(aTargetObject).Type.IsInheritedOrEqualTo(typeof (IEnumerable)))
            {
                ListModel<object> l_aTargetObjectAsList = ListModel<object>.CreateList((IEnumerable) aTargetObject);
                var l_builder = new StringBuilder();
                // An empty enumerable yields only this text. Otherwise each item is formatted
                // recursively on its own line as "[ index ] text".
                if (l_aTargetObjectAsList.IsEmpty) l_builder.Append("list has not item");
                l_aTargetObjectAsList.Enumerate(delegate(object anItem, ref int anIndex)
                {
                    // Padding equals the index's digit count minus one: index 7 gives "[ 7 ] ",
                    // and index 12 gets one extra space, giving "[  12 ] ". Multi-line items are
                    // indented by 6, the length of "[ 0 ] ", plus that padding.
                    var l_prefixSpaceCount = anIndex.ToString().Length - 1;

                    var l_objecString = CreateObjectString(anItem);
                    if (Judges.That(l_objecString).IsMultiLine) l_objecString = StringUtility.ToIndented(l_objecString, 6 + l_prefixSpaceCount, false);

                    if (l_prefixSpaceCount < anIndex.ToString().Length)
                        l_builder.AppendLine("[ " + StringUtility.GetRepeatedSpace(l_prefixSpaceCount) + anIndex + " ] " + l_objecString);
                    else
                        l_builder.AppendLine("[ " + anIndex + " ] " + l_objecString);
                });

                return l_builder.ToString();
            }
            return aTargetObject.ToString();
        }
    }
}
