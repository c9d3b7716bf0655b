/*
 * Tests strings against a wildcard pattern, where * matches any run of characters and ? matches
 * any single character. The constructor turns the pattern into a regular expression once, and
 * IsMatch applies it case-insensitively.
 */
using System;
using System.Text.RegularExpressions;

using Velvotec.Assertions;
using Velvotec.Assertions.Constraints;
using Velvotec.Assertions.Core;

namespace Velvotec.Libraries.Text {
	/// <summary>
	/// ������̔��ʎq�ł�?E
	/// </summary>
	public sealed class WildCardPredicator : IPredicator<string> {

		#region �����o�ϐ�

		/// <summary>
		/// ?@?E�p�C?E [?E [?E̖���
		/// </summary>
		private string _pattern = "";

		#endregion

		#region �R���X�g���N�^

		/// <summary>
		/// �w�肳�ꂽ�p�^�[���ɂ��E����ʑ𒸓�?E��?E�V����?@?E̽�½
		/// </summary>
		/// <param name="aPatternText"></param>
		public WildCardPredicator(string aPatternText) {
			Expects.ForArgument.That(aPatternText, "aPatternText").InstanceIsCreated();

			// Escaping first makes every character literal; the escaped \* and \? are then
			// replaced with .* and . so "a*c" becomes "a.*c".
			this.Pattern = Regex.Escape(aPatternText);
			this.Pattern = this.Pattern.Replace(@"\*", ".*");
			this.Pattern = this.Pattern.Replace(@"\?", ".");

		}

		#endregion

		#region �v���p�e�B

		/// <summary>
		/// ����
		/// </summary>
		private string Pattern {
			get {
				return _pattern;
			}
			set {
				Expects.ForArgument.That(value, "value").InstanceIsCreated();
				_pattern = value;
			}
		}
		#endregion

		#region ���\�b�h

		/// <summary>
		/// �w�肵�������Ώۂ̕�����Ɉ���?v���邩�����f�E
		/// </summary>
		/// <param name="aTargetString">���f�Ώۂ̕�����</param>
		public bool IsMatch(string aTargetString) {

			if (StringExtender.IsEmpty(this.Pattern.Trim())) {
				return false;
			} else {
				// The regex is not anchored, so "a*c" also matches "xxabcyy". A new Regex is built
				// on every call.
				Regex pattern = new Regex(".*" + this.Pattern, RegexOptions.IgnoreCase);
				return pattern.IsMatch(aTargetString);
			}

		}
		#endregion
	}
}
