using System.IO;

namespace Velvotec.Assertions.Judgements
{
	/// <summary>
	/// File or directory judge: whether it exists, and its names.
	/// </summary>
	public class FileSystemInfoJudge : ObjectJudge
	{
		private readonly FileSystemInfo _targetInfo;

		public FileSystemInfoJudge(FileSystemInfo anInfo, string aName)
			: base(anInfo, aName)
		{
			_targetInfo = anInfo;
		}

		protected FileSystemInfo TargetInfo
		{
			get { return _targetInfo; }
		}

		/// <summary>
		/// The info is refreshed first, so a file made or deleted after the info was built is seen.
		/// </summary>
		public bool Exists
		{
			get
			{
				if (IsNull || !refreshed().Exists)
				{
					OnFailedInfoChanged("exists");
					return false;
				}
				return true;
			}
		}

		public bool NotExists
		{
			get
			{
				if (IsNull || refreshed().Exists)
				{
					OnFailedInfoChanged("not exists");
					return false;
				}
				return true;
			}
		}

		public StringJudge Extensions
		{
			get { return createStringJudge(IsNull ? null : TargetInfo.Extension, "Extension"); }
		}

		public StringJudge Name
		{
			get { return createStringJudge(IsNull ? null : TargetInfo.Name, "Name"); }
		}

		public StringJudge FullPath
		{
			get { return createStringJudge(IsNull ? null : TargetInfo.FullName, "FullName"); }
		}

		private FileSystemInfo refreshed()
		{
			TargetInfo.Refresh();
			return TargetInfo;
		}

		private StringJudge createStringJudge(string aText, string aMemberName)
		{
			StringJudge lString = new StringJudge(aText, TargetName);
			BindFailedInfoChangedEvent(lString, aMemberName);
			return lString;
		}
	}
}
