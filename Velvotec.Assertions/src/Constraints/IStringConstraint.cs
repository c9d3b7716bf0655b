/*
 * Declares string judgements on top of the object ones. Properties such as LowerCase, UpperCase,
 * Trimmed and EmptyLineRemoved return another string constraint, so transformations can be chained
 * before a judge is applied.
 */
namespace Velvotec.Assertions.Constraints {
   public interface IStringConstraint : IObjectConstraint {
      //- property -------------------------------------------------

      

      IStringConstraint EmptyLineRemoved { get; }

      ICharCollectionConstraint Characters { get; }
      INumberConstraint Length { get; }
      INumberConstraint ByteLength { get; }
      IStringConstraint LowerCase { get; }
      IStringConstraint UpperCase { get; }
      IStringConstraint Trimmed { get; }

      //- judge ----------------------------------------
      void Contains(string anExpectedString);
      void EndsWith(string anExpectedString);
      void HasCharacter();
      /// <summary>
      /// The ByTrimmed variants pair with the plain judges, giving a second form of each emptiness
      /// check.
      /// </summary>
      void HasCharacterByTrimmed();
      void IsEmpty();
      void IsEmptyByTrimmed();
      void IsMultiLine();
      void IsSingleLine();
      void IsNotEmpty();
      void IsNotEmptyByTrimmed();
      void StartsWith(string anExpectedString);

      void NotEndsWith(string aProhibitedString);
      void NotContains(string aProhibitedString);
      void NotStartsWith(string aProhibitedString);
      /// <summary>
      /// Both pattern arguments carry the NonNullable attribute, so a null pattern falls outside
      /// the contract.
      /// </summary>
      void Matches([NonNullable] string aWildCardPattern);
      void MatchesRegularExpression([NonNullable] string aPattern);
      void ContainsAsciiCharacterOnly();


   }
}
