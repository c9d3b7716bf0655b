/*
 * Watches for drives being added or removed by polling DriveInfo.GetDrives inside the Action of an
 * AsynchronousProcessor, and raises Inserted or Removed by comparing drive names with the previous
 * pass. The first pass after each start only records a baseline. The static fields ExistDrives,
 * _scannedDrives and _isFirstScan carry state from one pass to the next. StopScanForEvent discards
 * the processor and resets that state, so the next StartScanForEvent takes a fresh baseline.
 * RemovableDrives and ReadyDrives return one-off snapshots and do not depend on scanning.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.Threading;

namespace Velvotec.Libraries.IO
{
	public static class Drive
	{
		/// <summary>
		/// Drive names from the last pass. During a pass it is also scratch space: once names still
		/// present are removed, the names left over are the removed drives.
		/// </summary>
		private static List<string> _existDrives;
		/// <summary>The previous scan's drives: Mono resolves a drive no longer mounted to "/".</summary>
		private static DriveInfo[] _scannedDrives;

		private static Boolean _isFirstScan = true;
		/// <summary>
		/// Read on every pass, so a change takes effect at the next sleep between scans.
		/// </summary>
		private static Int32 _scanIntervalMillsecond = 1000;

		private static AsynchronousProcessor _scanProcessor;
		private static EventHandlerList _eventHandlers;

		public static List<DriveInfo> RemovableDrives
		{
			get
			{
				List<DriveInfo> list = new List<DriveInfo>();
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.DriveType == DriveType.Removable) list.Add(drive);
				}
				return list;
			}
		}

		public static List<DriveInfo> ReadyDrives
		{
			get
			{
				List<DriveInfo> list = new List<DriveInfo>();
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.IsReady) list.Add(drive);
				}
				return list;
			}
		}

		private static List<string> ExistDrives
		{
			get
			{
				if (_existDrives == null)
				{
					_existDrives = new List<string>();
				}
				return _existDrives;
			}
		}

		public static int ScanIntervalMillsecond
		{
			get { return _scanIntervalMillsecond; }
			set
			{
				// Any value is accepted and passed to Thread.Sleep as is.
				if (value == _scanIntervalMillsecond) return;
				_scanIntervalMillsecond = value;
			}
		}

		#region Events

		private static bool IsFirstScan
		{
			get { return _isFirstScan; }
		}

		private static AsynchronousProcessor ScanProcessor
		{
			get
			{
				if (_scanProcessor == null)
				{
					_scanProcessor = new AsynchronousProcessor();
					// Each pass computes inserted drives (in the current scan but not
					// ExistDrives), then removed drives (in ExistDrives but not the current scan),
					// then rebuilds ExistDrives and _scannedDrives from the current scan.
					_scanProcessor.Action += delegate(AsynchronousActionArgument param)
					{
						// The loop ends when the processor is cancelled in StopScanForEvent.
						while (!param.HasCancelRequest)
						{
							if (!IsFirstScan)
							{
								DriveInfo[] currentDrive = DriveInfo.GetDrives();
								// Example: previous names {C:\, D:\} and current {C:\, E:\}. E:\
								// raises Inserted. Removing C:\ leaves {D:\}, so Removed fires for
								// D:\. ExistDrives then becomes {C:\, E:\}.
								foreach (DriveInfo newDrive in currentDrive)
								{
									if (!ExistDrives.Contains(newDrive.Name)) OnInserted(new DriveEventArgs(newDrive));
								}
								foreach (DriveInfo existDrive in currentDrive)
								{
									if (ExistDrives.Contains(existDrive.Name)) ExistDrives.Remove(existDrive.Name);
								}
								foreach (string removedDrive in ExistDrives)
								{
									// The DriveInfo comes from the previous array, because the
									// current scan no longer lists this drive.
									OnRemoved(new DriveEventArgs(Array.Find(_scannedDrives, aDrive => aDrive.Name == removedDrive)));
								}
								ExistDrives.Clear();
								_scannedDrives = currentDrive;
								foreach (DriveInfo newDrive in currentDrive)
								{
									ExistDrives.Add(newDrive.Name);
								}
							}
							else
							{
								// The baseline pass raises no events, so drives present at start
								// are not reported as inserted.
								foreach (DriveInfo newDrive in _scannedDrives = DriveInfo.GetDrives())
								{
									ExistDrives.Add(newDrive.Name);
								}
								_isFirstScan = false;
							}
							Thread.Sleep(ScanIntervalMillsecond);
						}
					};
				}
				return _scanProcessor;
			}
		}

		public static EventHandlerList EventHandlers
		{
			get
			{
				if (_eventHandlers == null)
				{
					_eventHandlers = new EventHandlerList();
				}
				return _eventHandlers;
			}
		}

		public static void StartScanForEvent()
		{
			ScanProcessor.Start();
		}

		public static void StopScanForEvent()
		{
			ScanProcessor.Cancel();
			
			// Dropping the processor makes the next start build a new one, and resetting the flag
			// makes its first pass a baseline again.
			_scanProcessor = null;
			_isFirstScan = true;
		}

		#region Events - Removed

		public static event EventHandler<DriveEventArgs> Removed
		{
			// Synchronized on a static accessor locks on the type, so add and remove on both
			// events are serialized.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { EventHandlers.AddHandler("Removed", value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { EventHandlers.RemoveHandler("Removed", value); }
		}

		private static void OnRemoved(DriveEventArgs anEventArgs)
		{
			// Handlers are stored under string keys, and the sender is null because the events are
			// static.
			EventHandler<DriveEventArgs> handler = EventHandlers["Removed"] as EventHandler<DriveEventArgs>;
			if (handler != null) handler(null, anEventArgs);
		}

		#endregion

		#region Events - Inserted

		public static event EventHandler<DriveEventArgs> Inserted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { EventHandlers.AddHandler("Inserted", value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { EventHandlers.RemoveHandler("Inserted", value); }
		}

		private static void OnInserted(DriveEventArgs anEventArgs)
		{
			EventHandler<DriveEventArgs> handler = EventHandlers["Inserted"] as EventHandler<DriveEventArgs>;
			if (handler != null) handler(null, anEventArgs);
		}

		#endregion

		#endregion
	}

	/// <summary>
	/// Carries the DriveInfo of the drive that an Inserted or Removed event reports.
	/// </summary>
	public class DriveEventArgs : EventArgs
	{
		private readonly DriveInfo _driveInfo;

		public DriveEventArgs(DriveInfo drive)
		{
			_driveInfo = drive;
		}

		public DriveInfo DriveInfo
		{
			get { return _driveInfo; }
		}
	}
}
