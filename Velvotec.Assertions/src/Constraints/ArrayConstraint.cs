using System;
using Velvotec.Assertions.Constraints;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Constraint of <see cref="Array"/>.
  /// </summary>
  public class ArrayConstraint : ListConstraint, IArrayConstraint {
    
    #region field, constructor

    private readonly ArrayJudge _arrayJudge;

    /// <summary>
    /// Create instance from target array and target name.
    /// </summary>
    /// <param name="aTargetArray">target array</param>
    /// <param name="aTargetName">target name</param>
    public ArrayConstraint(Array aTargetArray, string aTargetName):this(new ArrayJudge(aTargetArray, aTargetName)){
    }

    /// <summary>
    /// Create instance from <see cref="ArrayJudge"/>.
    /// </summary>
    /// <param name="aJudge"><see cref="ArrayJudge"/></param>
    internal ArrayConstraint(ArrayJudge aJudge):base((ListJudge)aJudge){
      // Guards the typed field only. A null judge has already been cast and passed to the base
      // constructor before this line runs.
      Expects.ForArgument.That(aJudge, "aJudge").IsNotNull();
      _arrayJudge = aJudge;
    }
    #endregion

    #region property
    public INumberConstraint Rank {
      get {
        // Each read builds a new number constraint, so failure handlers are bound again on every
        // access.
        var aNumberConstraint = new NumberConstraint(ArrayJudge.Rank);
        // Links the rank check to this constraint's failure reporting, so a wrong rank fails the
        // same way as a direct check.
        BindFailedEvent(aNumberConstraint);
        return aNumberConstraint;
      }
    }

    protected ArrayJudge ArrayJudge {
      get { return _arrayJudge; }
    }
    #endregion
  }
}
