/*
 * Asserts facts about a string through a StringJudge. Each check asks the judge for a boolean and
 * calls OnFailed when it is false; nothing is returned and a passing check has no effect. The
 * getters take a derived judge value, such as the trimmed, lower-cased, upper-cased or
 * blank-line-free text, its characters, length or byte length, wrap it in a fresh constraint on
 * every access and pass it to BindFailedEvent, so a chain like Trimmed.StartsWith("a") checks the
 * trimmed text.
 */
using Velvotec.Assertions.Core;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
	public class StringConstraint : ObjectConstraint, IStringConstraint
	{
		#region -=-=-=-=-=- 宒》Ё·?? -=-=-=-=-=-

		/// <summary>
		/// Same judge given to the base constructor, kept typed as StringJudge for the
		/// string-specific members.
		/// </summary>
		private readonly StringJudge _stringJudge;

		#endregion

		#region -=-=-=-=-=- ????打Ё‹ü??... -=-=-=-=-=-

		public StringConstraint(string aTargetString, string aTargetName)
			: this(new StringJudge(aTargetString, aTargetName))
		{
		}

		internal StringConstraint(StringJudge aJudge)
			: base(aJudge)
		{
			_stringJudge = aJudge;
		}

		#endregion

		#region -=-=-=-=-=- 编辑属性 -=-=-=-=-=-

		public IStringConstraint EmptyLineRemoved
		{
			get
			{
				StringConstraint lString = new StringConstraint(StringJudge.EmptyLineRemoved);
				BindFailedEvent(lString);

				return lString;
			}
		}

		public ICharCollectionConstraint Characters
		{
			get
			{
				// Characters hands back a collection constraint over the judge's Characters result
				// rather than a string constraint.
				CharCollectionConstraint lCharCollection = new CharCollectionConstraint(StringJudge.Characters);
				BindFailedEvent(lCharCollection);

				return lCharCollection;
			}
		}

		public INumberConstraint Length
		{
			get
			{
				NumberConstraint lNumber = new NumberConstraint(StringJudge.Length);
				BindFailedEvent(lNumber);

				return lNumber;
			}
		}

		public INumberConstraint ByteLength
		{
			get
			{
				// ByteLength and Length are separate judge values; how bytes are counted is
				// decided by the judge.
				NumberConstraint lNumber = new NumberConstraint(StringJudge.ByteLength);
				BindFailedEvent(lNumber);

				return lNumber;
			}
		}

		public IStringConstraint LowerCase
		{
			get
			{
				StringConstraint lString = new StringConstraint(StringJudge.LowerCase);
				BindFailedEvent(lString);

				return lString;
			}
		}

		public IStringConstraint UpperCase
		{
			get
			{
				StringConstraint lString = new StringConstraint(StringJudge.UpperCase);
				BindFailedEvent(lString);

				return lString;
			}
		}

		public IStringConstraint Trimmed
		{
			get
			{
				StringConstraint lString = new StringConstraint(StringJudge.Trimmed);
				BindFailedEvent(lString);

				return lString;
			}
		}

		#endregion

		protected StringJudge StringJudge
		{
			get
			{
				return _stringJudge;
			}
		}

		#region -=-=-=-=-=- 非常だが?Ь©? -=-=-=-=-=-

		/// <summary>
		/// Contains, EndsWith, the emptiness checks, Matches, MatchesRegularExpression and the Not
		/// checks are virtual, so a derived class can replace them; the non-virtual checks always
		/// go through the judge.
		/// </summary>
		public virtual void Contains(string anExpectedString)
		{
			if (!StringJudge.Contains(anExpectedString))
			{
				OnFailed();
			}
		}

		public void ContainsAsciiCharacterOnly()
		{
			if (!StringJudge.ContainsAsciiCharacterOnly)
			{
				OnFailed();
			}
		}

		public virtual void EndsWith(string anExpectedString)
		{
			if (!StringJudge.EndsWith(anExpectedString))
			{
				OnFailed();
			}
		}

		public void HasCharacter()
		{
			if (!StringJudge.HasCharacter)
			{
				OnFailed();
			}
		}

		public void HasCharacterByTrimmed()
		{
			if (!StringJudge.HasCharacterByTrimmed)
			{
				OnFailed();
			}
		}

		public virtual void IsEmpty()
		{
			if (!StringJudge.IsEmpty)
			{
				OnFailed();
			}
		}

		public virtual void IsEmptyByTrimmed()
		{
			if (!StringJudge.IsEmptyByTrimmed)
			{
				OnFailed();
			}
		}

		/// <summary>
		/// Asks the judge's own IsNotEmpty flag instead of negating IsEmpty, and the ByTrimmed pair
		/// likewise reads separate flags.
		/// </summary>
		public virtual void IsNotEmpty()
		{
			if (!StringJudge.IsNotEmpty)
			{
				OnFailed();
			}
		}

		public virtual void IsNotEmptyByTrimmed()
		{
			if (!StringJudge.IsNotEmptyByTrimmed)
			{
				OnFailed();
			}
		}



		public void IsMultiLine()
		{
			if (!StringJudge.IsMultiLine)
			{
				OnFailed();
			}
		}

		public void IsSingleLine()
		{
			if (!StringJudge.IsSingleLine)
			{
				OnFailed();
			}
		}

		public void StartsWith(string anExpectedString)
		{
			if (!StringJudge.StartsWith(anExpectedString))
			{
				OnFailed();
			}
		}

		/// <summary>
		/// The NonNullable mark is an empty attribute and runs no check; the pattern goes to the
		/// judge as given. Matches takes a wildcard pattern, while MatchesRegularExpression takes a
		/// regular expression.
		/// </summary>
		public virtual void Matches([NonNullable] string aWildCardPattern)
		{
			if (!StringJudge.Matches(aWildCardPattern))
			{
				OnFailed();
			}
		}

		public virtual void MatchesRegularExpression([NonNullable] string aPattern)
		{
			if (!StringJudge.MatchesRegularExpression(aPattern))
			{
				OnFailed();
			}
		}

		public virtual void NotContains(string aProhibitedString)
		{
			if (!StringJudge.NotContains(aProhibitedString))
			{
				OnFailed();
			}
		}

		public virtual void NotEndsWith(string aProhibitedString)
		{
			if (!StringJudge.NotEndsWith(aProhibitedString))
			{
				OnFailed();
			}
		}

		public virtual void NotStartsWith(string aProhibitedString)
		{
			if (!StringJudge.NotStartsWith(aProhibitedString))
			{
				OnFailed();
			}
		}

		#endregion

	}
}
