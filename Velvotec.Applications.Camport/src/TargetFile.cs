/*
 * Works out where one source image file is copied under the destination folder and what it is
 * called, from the format strings and lower-case option in Manager.Settings. FormattedFile joins
 * the destination folder, an optional sorting subfolder and a formatted file name, then sets the
 * extension. Both names come from formatted, which substitutes date tokens from the EXIF capture
 * time (or the file's last write time) and camera tokens from the EXIF data. Exif, Extension,
 * FormattedFile and Size are each computed on first read and then cached.
 */
using Velvotec.Libraries.IO;

namespace Velvotec.Applications.Camport {
	public class TargetFile {
        #region Constructor:
		public TargetFile(File aTargetFile) : base() {
            _file = aTargetFile;
        }
        #endregion

        #region Properties:
        /// <summary>
        /// Opened from the full path only on first use, so a blank format never reads the image
        /// data.
        /// </summary>
        private Velvotec.Libraries.UI.Images.Exif Exif {
            get {
                if (_exif == null) {
                    _exif = new Velvotec.Libraries.UI.Images.Exif(File.FullName);
                }
                return _exif;
            }
        }
        public string Extension {
            get {
                if (_extension == null) {
                    if (Manager.Settings.EnabledToLowerExtension) {
                        _extension = File.Extension.ToLower();
                    } else {
                        _extension = File.Extension;
                    }
                }
                return _extension;
            }
        }
        public File FormattedFile {
            get {
                if (_formattedFile == null) {
                    // Only the extension at the end of the path takes the (lower-cased) form; the
                    // same text in a folder name stays.
                    _formattedFile = new File(System.IO.Path.ChangeExtension(formattedFilePath(),Extension));
                }
                return _formattedFile;
            }
        }
        public long Size {
            get {
                // Zero doubles as "not yet read", so an empty file asks for its size again on
                // every read.
                if (_size == 0) {
                    _size = File.GetSize();
                }
                return _size;
            }
        }
        private File File {
			get {
				return _file;
			}
		}
        #endregion

        #region Methods
        private string formattedFilePath() {
            // Only an exactly empty folder format leaves out the subfolder level; otherwise the
            // parts are joined with backslashes.
            if (Manager.Settings.FolderSortingFormatString != "") {
                return Manager.Settings.DestinationFolderPath + @"\" + formattedSortingFolderName() + @"\" + formattedFileName();
            }
            return Manager.Settings.DestinationFolderPath + @"\" + formattedFileName();
        }
        public string formattedSortingFolderName() {
            var f = Manager.Settings.FolderSortingFormatString;
            if (f.Trim() == "") {
                return "";
            }
            return formatted(f,"");
        }
        public string formattedFileName() {
            var f = Manager.Settings.FileNameFormatString;
            if (f.Trim() == "") {
                // A blank name format keeps the original name, and FormattedFile then gives it the
                // chosen extension form.
                return File.Name;
            }
            return formatted(f,File.Extension);
        }

        private string formatted(string aFormat,string anExtension) {
            if (aFormat.Trim() == "") {
                return File.Name;
            }
            // A capture time that is missing (MinValue) or in year 1900 or earlier is replaced by
            // the file's last write time.
            var target = Exif.DateTimeOriginal;
            if (target == System.DateTime.MinValue ||
                target.Year <= 1900) {
                target = File.LastWriteTime;
            }
            // Order matters: yyyy is replaced before yy and ddd before dd, so a longer token is
            // not consumed as two shorter ones; for example, yyyyMMdd becomes eight digits. Each
            // replace also sees text inserted by the earlier ones.
            aFormat = aFormat.Replace("yyyy",target.ToString("yyyy"));
            aFormat = aFormat.Replace("yy",target.ToString("yy"));
            aFormat = aFormat.Replace("MM",target.ToString("MM"));
            aFormat = aFormat.Replace("ddd",target.ToString("ddd"));
            aFormat = aFormat.Replace("dd",target.ToString("dd"));
            aFormat = aFormat.Replace("HH",target.ToString("HH"));
            aFormat = aFormat.Replace("hh",target.ToString("hh"));
            aFormat = aFormat.Replace("mm",target.ToString("mm"));
            aFormat = aFormat.Replace("ss",target.ToString("ss"));
            // Make and model pass through fileNameElement so they cannot add path characters; a
            // null value makes Replace drop the token.
            aFormat = aFormat.Replace("MAKER",fileNameElement(Exif.Make));
            aFormat = aFormat.Replace("MODEL",fileNameElement(Exif.Model));
            aFormat = aFormat.Replace("SIZE",string.Concat(Exif.ImageWidth,"x",Exif.ImageHeight));//ex. 800x600
            // For example, a speed rating of 200 gives ISO200.
            aFormat = aFormat.Replace("ISO",string.Concat("ISO",Exif.ISOSpeedRatings));
            // Trims outer spaces and turns each pair of backslashes into one.
            aFormat = aFormat.Trim().Replace(@"\\",@"\");
            if (anExtension != "") {
                if (Manager.Settings.EnabledToLowerExtension) {
                    return aFormat + "." + anExtension.ToLower();
                }
                return aFormat + "." + anExtension;
            }
            return aFormat;
        }

        /// <summary>
        /// Replaces every character not allowed in a file name with an underscore and trims dots
        /// from both ends, so "A/B." becomes "A_B"; null comes back unchanged.
        /// </summary>
        private static string fileNameElement(string aValue) {
            if (aValue == null) {
                return aValue;
            }
            var invalid = System.IO.Path.GetInvalidFileNameChars();
            var chars = aValue.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                if (System.Array.IndexOf(invalid, chars[i]) >= 0) {
                    chars[i] = '_';
                }
            }
            return new string(chars).Trim('.');
        }

        #endregion

        #region Internals
		private string _extension;
        private long _size;
        private File _formattedFile;
		private Velvotec.Libraries.UI.Images.Exif _exif;
        private readonly File _file;
		#endregion
	}
}
