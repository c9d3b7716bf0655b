/*
 * Asserts facts about one char: each check asks a CharJudge for a boolean and calls OnFailed when
 * it is false, so a passing check does nothing and nothing is returned. The ByteCount and Code
 * getters wrap the judge's numeric results in a new NumberConstraint on every access and pass it
 * to BindFailedEvent before handing it out, so callers can chain number checks off the character.
 */
using System.Text;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
	public class CharConstraint : ObjectConstraint, ICharConstraint
	{
		#region -=-=-=-=-=- 宒》Ё·?? -=-=-=-=-=-

		/// <summary>
		/// Same object handed to the base constructor; kept here typed as CharJudge so the
		/// char-specific members need no cast.
		/// </summary>
		private readonly CharJudge _charJudge;

		#endregion

		#region -=-=-=-=-=- ????打Ё‹ü??... -=-=-=-=-=-

		public CharConstraint(char aTargetChar, string aTargetName)
			: this(new CharJudge(aTargetChar, aTargetName))
		{
		}

		internal CharConstraint(CharJudge aJudge)
			: base(aJudge)
		{
			_charJudge = aJudge;
		}

		#endregion

		#region -=-=-=-=-=- Char属性 -=-=-=-=-=-

		public INumberConstraint ByteCount
		{
			get
			{
				NumberConstraint lNumber = new NumberConstraint(CharJudge.ByteCount);
				BindFailedEvent(lNumber);

				return lNumber;
			}
		}

		public INumberConstraint Code
		{
			get
			{
				NumberConstraint lNumber = new NumberConstraint(CharJudge.Code);
				BindFailedEvent(lNumber);

				return lNumber;
			}
		}

		#endregion

		protected CharJudge CharJudge
		{
			get
			{
				return _charJudge;
			}
		}


		#region -=-=-=-=-=- 非常だが?Ь©? -=-=-=-=-=-

		/// <summary>
		/// 测量對象是 Ascii 字元組。
		/// </summary>
		public void IsAscii()
		{
			if (!this.CharJudge.IsAscii)
			{
				// The base. prefix calls ObjectConstraint's OnFailed directly, so an override in a
				// class deriving from CharConstraint is not reached from these checks.
				base.OnFailed();
			}
		}

		/// <summary>
		/// 测量對象是 Alphabet 字元組
		/// </summary>
		public void IsAlphabet()
		{
			if (!this.CharJudge.IsAlphabet)
			{
				base.OnFailed();
			}
		}

		/// <summary>
		/// 测量對象是空白
		/// </summary>
		public void IsSpace()
		{
			if (!this.CharJudge.IsSpace)
			{
				base.OnFailed();
			}
		}

		public void IsOneByte()
		{
			if (!this.CharJudge.IsOneByte)
			{
				base.OnFailed();
			}
		}

		public void IsTwoByte()
		{
			if (!this.CharJudge.IsTwoByte)
			{
				base.OnFailed();
			}
		}

		/// <summary>
		/// 测量對象是数字
		/// </summary>
		public void IsNumber()
		{
			if (!this.CharJudge.IsNumber)
			{
				base.OnFailed();
			}
		}

		/// <summary>
		/// 测量對象変换等于 Tab 字元。
		/// </summary>
		public void IsTab()
		{
			if (!this.CharJudge.IsTab)
			{
				base.OnFailed();
			}
		}

		/// <summary>
		/// 测量對象変换等于 NewLine 字元。
		/// </summary>
		public void IsNewLine()
		{
			if (!this.CharJudge.IsNewLine)
			{
				base.OnFailed();
			}
		}

		#endregion

		#region -=-=-=-=-=- 编辑妥当性确認 -=-=-=-=-=-

		public void Is(char anExpectedChar)
		{
			if (!this.CharJudge.Is(anExpectedChar))
			{
				base.OnFailed();
			}
		}

		public void IsNot(char aProhibitedChar)
		{
			// Asks the judge's own IsNot rather than negating Is, so the judge alone decides the
			// prohibited case.
			if (!this.CharJudge.IsNot(aProhibitedChar))
			{
				base.OnFailed();
			}
		}

		#endregion

	}

}
