/*
 * Acts as the application's static hub. Most shared objects (settings, forms, resources, paths,
 * version) are created on first property access and reused afterwards, while the exception and
 * about dialogs are rebuilt once disposed. Start plays a debug sound when debugging, runs the
 * online version check unless automation is on, and then shows the main form modally, so it
 * returns only after Close ends that form. Paths flow from the executing assembly's location into
 * ApplicationFile and Directory, and Directory feeds the settings store. SetSourceDicrectoryPath
 * pushes a normalized source path into the main form's text box.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Velvotec.Libraries.UI.Windows;
using Velvotec.Libraries.UI;
using Velvotec.Libraries.Diagnostics;
using System.IO;
using Velvotec.Libraries.IO;
using Velvotec.Libraries;
using Velvotec.Applications.Camport.Data;
using Velvotec.Applications.Camport.Resources;
using Velvotec.Applications.Camport.UI;
using Velvotec.Libraries.Cryptography.Activations;
using Velvotec.Libraries.UI.Services;
using Velvotec.Libraries.Collections;

namespace Velvotec.Applications.Camport {
	public static class Manager {
		static Velvotec.Libraries.IO.Directory _directory;
		static MainForm _mainForm;
		static CamportSettingData _settings;
		static ResourceProvider _resources;
		static ExceptionMessageForm _exceptionMessageForm;
		static String _applicationName;
		static bool _isDebugging;
		static Uri _applicationUri = null;
		static Version _version = null;
		static Velvotec.Libraries.IO.File _applicationFile = null;
		public static Velvotec.Libraries.IO.File ApplicationFile {
			get {
				if (_applicationFile == null) {
					_applicationFile = new Velvotec.Libraries.IO.File(FilePath);
				}
				return _applicationFile;
			}
		}
		public static Version Version {
			get {
				if (_version == null) {
					// The Version constructor throws if ProductVersion is not in the
					// major.minor[.build[.revision]] form.
					_version = new Version(System.Windows.Forms.Application.ProductVersion);
				}
				return _version;
			}
		}
		public static Uri ApplicationUri {
			get {
				if (_applicationUri == null)
					_applicationUri = new Uri("http://www.apps.example/softwares/camport/");
				return _applicationUri;
			}
		}

		public static ResourceProvider Resources {
			get {
				if (_resources == null) _resources = new ResourceProvider(System.Reflection.Assembly.GetExecutingAssembly());
				return _resources;
			}
		}
		static bool _enabledAutomation = false;
		public static bool EnabledAutomation {
			get { return _enabledAutomation; }
			set { _enabledAutomation = value; }
		}
		static String _fullPath = null;
		public static String FilePath {
			get {
				if (_fullPath == null)
					_fullPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
				return _fullPath;
			}
		}
		/// <summary>
		/// The list is filled only by RefreshDrives, so reading it before the first refresh yields
		/// an empty list.
		/// </summary>
		static List<DriveInfo> _drives = null;
		internal static List<DriveInfo> Drives {
			get {
				if (_drives == null)
					_drives = new List<DriveInfo>();
				return _drives;
			}
		}
		internal static void RefreshDrives() {
			// Clearing through Drives first guarantees _drives is non-null before the loop adds to
			// the field directly.
			Drives.Clear();
			foreach (DriveInfo drive in DriveInfo.GetDrives()) {
				// Drives whose root starts with A in either case are left out: A:\ is skipped,
				// while C:\ and E:\ are kept.
				if (drive.RootDirectory.FullName.ToLower().StartsWith("a") == false)
					_drives.Add(drive);
			}
		}
		public static MainForm MainForm {
			get {
				if (_mainForm == null) {
					// The Shown handler is attached once, when the single instance is created, so
					// it runs every time that form is shown.
					_mainForm = new MainForm();
					_mainForm.Shown += delegate(object sender, EventArgs e) {
						_mainForm.SetForegroundWindow();
						_mainForm.Active();
					};
				}
				return _mainForm;
			}
		}

		static DonationInfoForm _donationInfoForm = null;
		public static DonationInfoForm DonationInfoForm {
			get {
				if (_donationInfoForm == null) {
					_donationInfoForm = new DonationInfoForm(ApplicationName);
				}
				return _donationInfoForm;
			}
		}

		static RegistForm _registForm = null;
		public static RegistForm RegistForm {
			get {
				if (_registForm == null) {
					_registForm = new RegistForm();
				}
				return _registForm;
			}
		}
		static Assembly _assembly = null;
		internal static Assembly Assembly {
			get {
				if (_assembly == null) {
					_assembly = System.Reflection.Assembly.GetExecutingAssembly();
				}
				return _assembly;
			}
		}
		internal static Velvotec.Libraries.IO.Directory Directory {
			get {
				if (_directory == null)
					_directory = ApplicationFile.ParentDirectory;
				return _directory;
			}
		}
		internal static String ApplicationName {
			get {
				if (_applicationName == null)
					_applicationName = System.Windows.Forms.Application.ProductName;
				return _applicationName;
			}
		}
		internal static bool IsDebugging {
			get { return _isDebugging; }
			set { _isDebugging = value; }
		}
		static ExceptionMessageForm ExceptionNotifyForm {
			get {
				// A disposed dialog is replaced rather than shown again; otherwise the same
				// instance is reused and gets new content from InitializeBy.
				if (_exceptionMessageForm == null || _exceptionMessageForm.IsDisposed)
					_exceptionMessageForm = new ExceptionMessageForm(System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductVersion, "support@apps.example", Resources.ApplicationBitmap);
				return _exceptionMessageForm;
			}
		}
		static AboutForm _aboutForm = null;
		internal static AboutForm AboutForm {
			get {
				if (_aboutForm == null || _aboutForm.IsDisposed) {
					_aboutForm = new AboutForm(ApplicationName, System.Windows.Forms.Application.ProductVersion, "http://www.apps.example/softwares/camport/", System.Reflection.Assembly.GetExecutingAssembly(), Resources.ApplicationBitmap);
				}
				return _aboutForm;
			}
		}
		public static CamportSettingData Settings {
			get {
				if (_settings == null) {
					// Settings are kept in the application's own folder, because Directory is the
					// parent of the executing assembly's file.
					_settings = new CamportSettingData(Directory);
				}
				return _settings;
			}
		}
		/// <summary>
		/// Settings must be loaded (Startup does it) before the main form reads them; the online
		/// version check is skipped for AutoPlay automation runs.
		/// </summary>
		public static void Start() {
			if (IsDebugging) {
				Resources.DebuggingSound.PlayAsynchronous();
			}
			if (EnabledAutomation == false) {
				// The checker receives the executable path, product name, parsed version and
				// product URI, and it runs before the main form appears.
				OnlineVersionChecker checker = new OnlineVersionChecker((string)ApplicationFile, ApplicationName, Version, ApplicationUri.ToString());
				checker.Check();
			}
			// ShowDialog blocks until the main form closes, so Start returns only at the end of
			// the run.
			MainForm.ShowDialog();
		}
		public static void Close() {
			// Closing the main form ends the modal loop that Start is waiting in.
			MainForm.Close();
		}

		public static void ShowExceptionMessage(Exception anException) {
			// InitializeBy must run before ShowDialog so the dialog shows the exception passed in.
			ExceptionNotifyForm.InitializeBy(anException);
			ExceptionNotifyForm.ShowDialog();
		}
		static string _requestSourceDirectoryPath = "";
		public static string RequestSourceDirectoryPath {
			get {
				return _requestSourceDirectoryPath;
			}
		}
		public static void SetSourceDicrectoryPath(string aPath) {
			// A blank or whitespace-only path leaves the current request unchanged. A null path
			// throws NullReferenceException from Trim.
			if (aPath.Trim() == "") return;
			if (Manager.Settings.EnabledAutoFindFolderPath) {
				// Both the existence check and the stored result use the path with quotes removed;
				// "E:\" becomes "E:\DCIM" when that folder exists.
				if (Velvotec.Libraries.IO.Directory.Exists(aPath.Remove("\"") + @"\DCIM")) {
					_requestSourceDirectoryPath = aPath.Remove("\"") + @"\DCIM";
				} else {
					_requestSourceDirectoryPath = aPath.Remove("\"");
				}
			} else {
				_requestSourceDirectoryPath = aPath.Remove("\"");
			}
			// Collapses the doubled backslash left when a root ending in a backslash is joined
			// with \DCIM: E:\ plus \DCIM gives E:\\DCIM, which becomes E:\DCIM.
			_requestSourceDirectoryPath = _requestSourceDirectoryPath.Replace("\\\\", "\\");
			// Touching MainForm here creates the form if it does not exist yet; DoEvents then lets
			// the text box repaint before the method returns.
			MainForm.SourceFolderTextBox.Text = RequestSourceDirectoryPath;
			System.Windows.Forms.Application.DoEvents();
		}
	}
}
