/*
 * Checks that every character of a sequence meets a rule (digits only, digits or periods, or
 * ASCII) by asking a CharCollectionJudge and raising the inherited Failed event when it answers
 * false. The same judge is handed to ListConstraint, so the list checks and the character checks
 * judge one target.
 */
using System.Collections.Generic;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Checks every character of a collection; the list checks come from ListConstraint.
  /// </summary>
  public class CharCollectionConstraint : ListConstraint, ICharCollectionConstraint {
    
    #region field, constructor

    /// <summary>
    /// The same object the base holds as its ListJudge, kept with its own type so the character
    /// checks need no cast.
    /// </summary>
    private readonly CharCollectionJudge _charCollectionJudge;

    public CharCollectionConstraint(IEnumerable<char> someCharacters, string aTargetName):this(new CharCollectionJudge(someCharacters, aTargetName)){
    }

    internal CharCollectionConstraint(CharCollectionJudge aJudge)
      : base(aJudge) {
      _charCollectionJudge = aJudge;
    }
    #endregion

    #region property

    protected CharCollectionJudge CharCollectionJudge {
      get { return _charCollectionJudge; }
    }
    #endregion

    #region method

    public virtual void IsNumber() {
      if(!CharCollectionJudge.IsNumber){ OnFailed(); }
    }

    public virtual void IsNumberOrPeriod() {
      if(!CharCollectionJudge.IsNumberOrPeriod){ OnFailed(); }
    }

    public virtual void IsAscii() {
      if(!CharCollectionJudge.IsAscii){ OnFailed(); }
    }
    #endregion
  }
}
