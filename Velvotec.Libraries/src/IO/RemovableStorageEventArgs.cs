/*
 * Event arguments holding a DriveInfo, set in the constructor and read-only to callers.
 */
using System;
using System.IO;
using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.IO
{
	public class RemovableStorageEventArgs : EventArgs
	{
		public RemovableStorageEventArgs(DriveInfo drive)
		{
			Drive = drive;
		}

		public DriveInfo Drive { get; private set; }
	}
}
