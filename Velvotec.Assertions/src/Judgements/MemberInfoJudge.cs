/*
 * Judges a MemberInfo: the public constructor keeps the member for later reads, while the internal
 * one gives the base a null target and leaves TargetMemberInfo null.
 */
using System.Reflection;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Judgements
{
	/// <summary>
	/// Memberを審判る。
	/// </summary>
	public class MemberInfoJudge : ObjectJudge
	{
		#region -=-=-=-=-=- 宒》Ё·?? -=-=-=-=-=-

		private readonly MemberInfo _targetMemberInfo;

		#endregion

		#region -=-=-=-=-=- ????打Ё‹ü??... -=-=-=-=-=-

		public MemberInfoJudge(MemberInfo anInfo, string aName)
			: base(anInfo, aName)
		{
			_targetMemberInfo = anInfo;
		}

		internal MemberInfoJudge(string aName)
			: base(null, aName)
		{
		}

		#endregion

		#region -=-=-=-=-=- Ё·?? -=-=-=-=-=-

		protected MemberInfo TargetMemberInfo
		{
			get
			{
				return _targetMemberInfo;
			}
		}

		#endregion

		#region -=-=-=-=-=- ??名前 -=-=-=-=-=-

		public StringJudge Name
		{
			get
			{
				StringJudge lName = null;

				// When IsNull is true the name judge is built over null instead of reading
				// TargetMemberInfo.Name; both branches reuse TargetName, and the result is bound
				// under the label "Name".
				if (IsNull)
				{
					lName = new StringJudge(null, TargetName);
				}
				else
				{
					lName = new StringJudge(TargetMemberInfo.Name, TargetName);
				}

				BindFailedInfoChangedEvent(lName, "Name");

				return lName;
			}
		}

		#endregion
	}
}
