/*
 * Exposes the application's stored options as typed properties over the inherited Dictionary, with
 * the base SettingData built from the directory passed in. Most getters return a built-in default
 * when the key is absent and do not write it back, so a missing key and a stored default read the
 * same. Setters write their key directly. The two AutoPlay flags also read the Windows registry,
 * tying them to the HKEY_CLASSES_ROOT\CamportAutoPlay entries that AutoPlaySettingForm writes and
 * deletes.
 */
using System;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.Data;
using Velvotec.Libraries.IO;

namespace Velvotec.Applications.Camport.Data {
	public class CamportSettingData : SettingData {
		public CamportSettingData(Directory aCurrentDirectory) : base(aCurrentDirectory) {}


		public string SourceFolderPath {
			get {
				// ContainsKey only guards against a missing key; a stored value of another type
				// makes the cast throw InvalidCastException instead of falling back to the
				// default.
				if (Dictionary.ContainsKey("SourceFolderPath"))
					return (string)Dictionary["SourceFolderPath"];
				return "c:\\";
			}
			set { Dictionary["SourceFolderPath"] = value; }
		}
		public DateTime FirstUsingDateTime {
			get {
				if (Dictionary.ContainsKey("FirstUsingDateTime"))
					return (DateTime)Dictionary["FirstUsingDateTime"];
				else
					return DateTime.MinValue;
			}
			set { Dictionary["FirstUsingDateTime"] = value; }
		}


		public bool EnabledToLowerExtension {
			get {
				if (Dictionary.ContainsKey("EnabledToLowerExtension")) {
					return (bool)Dictionary["EnabledToLowerExtension"];
				} else {
					return true;
				}
			}
			set { Dictionary["EnabledToLowerExtension"] = value; }
		}

		public bool EnabledRegistAutoPlay {
			get {
				// The getter ignores the entry written by the setter and reports only whether
				// HKEY_CLASSES_ROOT\CamportAutoPlay exists, which registAutoPlay creates and
				// unregistAutoPlay deletes; the opened key is closed at once.
				Microsoft.Win32.RegistryKey camportAutoPlayKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CamportAutoPlay");
				if (camportAutoPlayKey == null)
					return false;
				camportAutoPlayKey.Close();
				return true;
			}
			set {
				Dictionary["EnabledRegistAutoPlay"] = value;
			}
		}

		public bool EnabledAutomaticAutoPlay {
			get {
				Microsoft.Win32.RegistryKey camportAutoPlayKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CamportAutoPlay\shell\open\command");
				if (camportAutoPlayKey == null)
					return false;
				// Reads the command's unnamed default value, which registAutoPlay sets to the
				// executable path plus %L, followed by /auto when the automatic box is checked.
				string dafaultValue = (string)camportAutoPlayKey.GetValue("");
				camportAutoPlayKey.Close();
				if (dafaultValue.Contains("/auto")) {
					return true;
				}
				// Without /auto in the command, the stored flag decides, so a stored true still
				// reads true even when the registry command lacks /auto.
				if (Dictionary.ContainsKey("EnabledAutomaticAutoPlay")) {
					return (bool)Dictionary["EnabledAutomaticAutoPlay"];
				} else {
					return false;
				}
			}
			set {
				// The conditional yields the same value as value itself, so the flag is stored as
				// a plain boolean.
				Dictionary["EnabledAutomaticAutoPlay"] = value ? true : false;
			}
		}


		public string CompleteSoundFilePath {
			get {
				if (Dictionary.ContainsKey("CompleteSoundFilePath")) {
					return (string)Dictionary["CompleteSoundFilePath"];
				} else {
					// The default is Complete.wav in the executable's folder: an executable in
					// C:\Apps\Camport gives C:\Apps\Camport\Complete.wav. It is rebuilt on every
					// read and never stored.
					File applicationFile = new File(Manager.FilePath);
					return (string)new Directory(applicationFile.ParentDirectory.FullName + "\\Complete.wav");
				}
			}
			set { Dictionary["CompleteSoundFilePath"] = value; }
		}

		public bool EnabledAutoClose {
			get {
				if (Dictionary.ContainsKey("EnabledAutoClose")) {
					return (bool)Dictionary["EnabledAutoClose"];
				} else {
					return false;
				}
			}
			set { Dictionary["EnabledAutoClose"] = value; }
		}

		public bool EnabledPlayCompleteSound {
			get {
				if (Dictionary.ContainsKey("EnabledPlayCompleteSound")) {
					return (bool)Dictionary["EnabledPlayCompleteSound"];
				} else {
					return true;
				}
			}
			set { Dictionary["EnabledPlayCompleteSound"] = value; }
		}

		public bool EnabledAutoFindFolderPath {
			get {
				if (Dictionary.ContainsKey("EnabledAutoFindFolderPath")) {
					return (bool)Dictionary["EnabledAutoFindFolderPath"];
				} else {
					return true;
				}
			}
			set { Dictionary["EnabledAutoFindFolderPath"] = value; }
		}

		/// <summary>
		/// Cached after the first read, so later reads return that same list without consulting the
		/// dictionary again, even if the dictionary entry is replaced.
		/// </summary>
		List<string> _targetFileExtensions;
		public List<string> TargetFileExtensions {
			get {
				if (_targetFileExtensions == null) {
					if (Dictionary.ContainsKey("TargetFileExtensions")) {
						_targetFileExtensions = (List<string>)Dictionary["TargetFileExtensions"];
					} else {
						// Unlike the other defaults, this one is written into the dictionary on
						// first read, so the five lowercase extensions without dots become a
						// stored setting.
						_targetFileExtensions = new List<string>();
						_targetFileExtensions.Add("avi");
						_targetFileExtensions.Add("jpg");
						_targetFileExtensions.Add("mp4");
						_targetFileExtensions.Add("mov");
						_targetFileExtensions.Add("wmv");
						Dictionary["TargetFileExtensions"] = _targetFileExtensions;
					}
				}
				return _targetFileExtensions;
			}
		}
		public string FileNameFormatString {
			get {
				if (Dictionary.ContainsKey("FileNameFormatString")) {
					return (string)Dictionary["FileNameFormatString"];
				} else {
					return "yyyy-MM-dd HH-mm-ss";
				}
			}
			set { Dictionary["FileNameFormatString"] = value; }
		}
		public string DestinationFolderPath {
			get {
				if (Dictionary.ContainsKey("DestinationFolderPath")) {
					return (string)Dictionary["DestinationFolderPath"];
				} else {
					// The default is resolved on each read, so it follows the My Pictures folder
					// of whichever user is running the program.
					return System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				}
			}
			set { Dictionary["DestinationFolderPath"] = value; }
		}
		public FileProcessingKind FileProcessingKind {
			get {
				if (Dictionary.ContainsKey("FileProcessingKind")) {
					return (FileProcessingKind)Dictionary["FileProcessingKind"];
				} else {
					return FileProcessingKind.Copy;
				}
			}
			set { Dictionary["FileProcessingKind"] = value; }
		}
		public string FolderSortingFormatString {
			get {
				if (Dictionary.ContainsKey("FolderSortingFormatString")) {
					return (string)Dictionary["FolderSortingFormatString"];
				} else {
					return "";
				}
			}
			set { Dictionary["FolderSortingFormatString"] = value; }
		}

		public bool EnabledOpenFolderAfterDone {
			get {
				if (Dictionary.ContainsKey("EnabledOpenFolderAfterDone")) {
					return (bool)Dictionary["EnabledOpenFolderAfterDone"];
				} else {
					return true;
				}
			}
			set { Dictionary["EnabledOpenFolderAfterDone"] = value; }
		}

		public bool EnabledDeleteEmptyFolderAfterDone {
			get {
				if (Dictionary.ContainsKey("EnabledDeleteEmptyFolderAfterDone")) {
					return (bool)Dictionary["EnabledDeleteEmptyFolderAfterDone"];
				} else {
					return false;
				}
			}
			set { Dictionary["EnabledDeleteEmptyFolderAfterDone"] = value; }
		}
		public System.Drawing.Point WindowStartLocation {
			get {
				if (Dictionary.ContainsKey("WindowStartLocation")) {
					return (System.Drawing.Point)Dictionary["WindowStartLocation"];
				} else {
					return new System.Drawing.Point(200, 200);
				}
			}
			set { Dictionary["WindowStartLocation"] = value; }
		}
	}
}
