using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Checks a boolean and raises the inherited failure path when the value does not match.
  /// </summary>
  public class BooleanConstraint : ObjectConstraint, IBooleanConstraint {
    
    #region field, constructor

    private readonly BooleanJudge _booleanJudge;

    /// <summary>
    /// Create instance from target boolean and target name.
    /// </summary>
    /// <param name="aTargetBoolean">target boolean</param>
    /// <param name="aTargetName">target name</param>
    public BooleanConstraint(bool aTargetBoolean, string aTargetName)
      : this(new BooleanJudge(aTargetBoolean, aTargetName)) {
    }

    /// <summary>
    /// Create instance from <see cref="BooleanJudge"/>.
    /// </summary>
    /// <param name="aJudge"><see cref="BooleanJudge"/></param>
    internal BooleanConstraint(BooleanJudge aJudge)
      : base(aJudge) {
      // Kept as the typed judge because the base only holds the judge as its own, more general
      // type.
      _booleanJudge = aJudge;
    }
    #endregion

    #region property

    public BooleanJudge BooleanJudge {
      get { return _booleanJudge; }
    }
    #endregion

    #region IBooleanConstraint members

    /// <summary>
    /// Virtual, so a subclass can change how a mismatch is reported.
    /// </summary>
    public virtual void IsTrue() {
      if(!BooleanJudge.IsTrue){ OnFailed(); }
    }

    public virtual void IsFalse() {
      if(!BooleanJudge.IsFalse){ OnFailed(); }
    }
    #endregion
  }
}
