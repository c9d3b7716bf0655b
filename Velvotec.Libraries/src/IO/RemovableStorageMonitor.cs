using System;
using System.Threading;

namespace Velvotec.Libraries.IO
{
	/// <summary>
	/// Raises DriveInserted when a drive (a card or a stick) appears. It listens to Drive's
	/// Inserted event and starts Drive's scan when created; the event is raised on the thread that
	/// created the monitor when that thread has a synchronization context (a WinForms UI thread).
	/// </summary>
	public class RemovableStorageMonitor
	{
		private readonly SynchronizationContext _context;

		public event EventHandler<RemovableStorageEventArgs> DriveInserted;

		public RemovableStorageMonitor()
		{
			_context = SynchronizationContext.Current;
			Drive.Inserted += (sender, anArgument) =>
			{
				if (_context != null)
				{
					_context.Post(state => OnDriveInserted(new RemovableStorageEventArgs(anArgument.DriveInfo)), null);
				}
				else
				{
					OnDriveInserted(new RemovableStorageEventArgs(anArgument.DriveInfo));
				}
			};
			Drive.StartScanForEvent();
		}

		protected virtual void OnDriveInserted(RemovableStorageEventArgs anEventArgs)
		{
			EventHandler<RemovableStorageEventArgs> handler = DriveInserted;
			if (handler != null) handler(this, anEventArgs);
		}
	}
}
