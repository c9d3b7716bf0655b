/*
 * Checks a reflected member. Beyond the inherited object checks it offers only Name, a string
 * constraint over the judge's name whose failures are forwarded to this constraint's Failed.
 */
using System.Reflection;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  public class MemberInfoConstraint : ObjectConstraint, IMemberInfoConstraint {
    
    #region field, constructor

    private readonly MemberInfoJudge _memberInfoJudge;

    public MemberInfoConstraint(MemberInfo aTargetInfo, string aTargetName):this(new MemberInfoJudge(aTargetInfo, aTargetName)){
    }

    internal MemberInfoConstraint(MemberInfoJudge aJudge)
      : base(aJudge) {
      _memberInfoJudge = aJudge;
    }
    #endregion

    #region property

    /// <summary>
    /// A new string constraint is made and bound on every read.
    /// </summary>
    public IStringConstraint Name {
      get {
        var constraint = new StringConstraint(MemberInfoJudge.Name);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    protected MemberInfoJudge MemberInfoJudge {
      get { return _memberInfoJudge; }
    }
    #endregion
  }
}
