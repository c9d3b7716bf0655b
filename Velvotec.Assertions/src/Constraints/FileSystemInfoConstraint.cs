/*
 * Asserts facts about a FileSystemInfo through a FileSystemInfoJudge: Exists and NotExists call
 * OnFailed when the judge's matching flag is false, and the Extension, Name and FullName getters
 * each build a new StringConstraint over the judge's string result, passed to BindFailedEvent, on
 * every access.
 */
using System.IO;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
	public class FileSystemInfoConstraint : ObjectConstraint, IFileSystemInfoConstraint
	{
		#region -=-=-=-=-=- 宒》Ё·?? -=-=-=-=-=-

		private readonly FileSystemInfoJudge _fileSystemInfoJudge;

		#endregion

		#region -=-=-=-=-=- ????打Ё‹ü??... -=-=-=-=-=-

		public FileSystemInfoConstraint(FileSystemInfo aTargetInfo, string aTargetName)
			: this(new FileSystemInfoJudge(aTargetInfo, aTargetName))
		{

		}

		internal FileSystemInfoConstraint(FileSystemInfoJudge aJudge)
			: base(aJudge)
		{
			_fileSystemInfoJudge = aJudge;
		}

		#endregion

		#region -=-=-=-=-=- 编辑属性 -=-=-=-=-=-

		public IStringConstraint Extension
		{
			get
			{
				StringConstraint lString = new StringConstraint(FileSystemInfoJudge.Extensions);
				BindFailedEvent(lString);

				return lString;
			}
		}

		public IStringConstraint Name
		{
			get
			{
				StringConstraint lString = new StringConstraint(FileSystemInfoJudge.Name);
				BindFailedEvent(lString);

				return lString;
			}
		}

		public IStringConstraint FullName
		{
			get
			{
				// FullName is backed by the judge's FullPath value.
				StringConstraint lString = new StringConstraint(FileSystemInfoJudge.FullPath);
				BindFailedEvent(lString);

				return lString;
			}
		}

		#endregion

		protected FileSystemInfoJudge FileSystemInfoJudge
		{
			get
			{
				return _fileSystemInfoJudge;
			}
		}

		#region -=-=-=-=-=- 有無の妥当性確認 -=-=-=-=-=-

		public void Exists()
		{
			if (!FileSystemInfoJudge.Exists)
			{
				OnFailed();
			}
		}

		public void NotExists()
		{
			// Reads the judge's separate NotExists flag instead of negating Exists, so each check
			// depends on how the judge computes that flag.
			if (!FileSystemInfoJudge.NotExists)
			{
				OnFailed();
			}
		}

		#endregion

	}

}
