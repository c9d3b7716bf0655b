using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace Velvotec.Libraries.UI.Images
{
	/// <summary>
	/// 画像ファイルの Exif 情報です。System.Drawing の PropertyItems から読みます。
	/// 画像でないファイル (動画など) や Exif の無い画像では、各値が既定値 (DateTimeOriginal は
	/// DateTime.MinValue、文字列は "", 数値は 0) になります。
	/// </summary>
	public class Exif
	{
		private const int MakeId = 0x010F;
		private const int ModelId = 0x0110;
		private const int ISOSpeedRatingsId = 0x8827;
		private const int DateTimeOriginalId = 0x9003;
		private const int PixelXDimensionId = 0xA002;
		private const int PixelYDimensionId = 0xA003;

		private static readonly Dictionary<string, Exif> _cache = new Dictionary<string, Exif>();
		private static bool _enabledCache;

		private DateTime _dateTimeOriginal = DateTime.MinValue;
		private string _make = "";
		private string _model = "";
		private int _imageWidth;
		private int _imageHeight;
		private int _isoSpeedRatings;

		/// <summary>
		/// true の間、読んだファイルの値をパスごとに覚えて、同じパスを読み直しません。
		/// </summary>
		public static bool EnabledCache
		{
			get { return _enabledCache; }
			set { _enabledCache = value; }
		}

		public static void ClearCache()
		{
			lock (_cache)
			{
				_cache.Clear();
			}
		}

		public Exif(string aFilePath)
		{
			Exif aCached = null;
			lock (_cache)
			{
				if (EnabledCache && _cache.TryGetValue(aFilePath, out aCached))
				{
					_dateTimeOriginal = aCached._dateTimeOriginal;
					_make = aCached._make;
					_model = aCached._model;
					_imageWidth = aCached._imageWidth;
					_imageHeight = aCached._imageHeight;
					_isoSpeedRatings = aCached._isoSpeedRatings;
					return;
				}
			}
			read(aFilePath);
			if (EnabledCache)
			{
				lock (_cache)
				{
					_cache[aFilePath] = this;
				}
			}
		}

		public DateTime DateTimeOriginal
		{
			get { return _dateTimeOriginal; }
		}

		public string Make
		{
			get { return _make; }
		}

		public string Model
		{
			get { return _model; }
		}

		public int ImageWidth
		{
			get { return _imageWidth; }
		}

		public int ImageHeight
		{
			get { return _imageHeight; }
		}

		public int ISOSpeedRatings
		{
			get { return _isoSpeedRatings; }
		}

		private void read(string aFilePath)
		{
			try
			{
				// Loaded from the file, not a stream: libgdiplus (Mono) reads Exif only from files. The
				// full path has the system's separator where the caller wrote "\" (Mono with MONO_IOMAP).
				using (var anImage = Image.FromFile(Path.GetFullPath(aFilePath)))
				{
					bool isBigEndian = isBigEndianOnLibgdiplus(aFilePath);
					_imageWidth = anImage.Width;
					_imageHeight = anImage.Height;
					foreach (PropertyItem anItem in anImage.PropertyItems)
					{
						switch (anItem.Id)
						{
							case MakeId: _make = text(anItem); break;
							case ModelId: _model = text(anItem); break;
							case ISOSpeedRatingsId: _isoSpeedRatings = number(anItem, isBigEndian); break;
							case PixelXDimensionId: _imageWidth = number(anItem, isBigEndian); break;
							case PixelYDimensionId: _imageHeight = number(anItem, isBigEndian); break;
							case DateTimeOriginalId:
								DateTime aDateTime;
								if (DateTime.TryParseExact(text(anItem), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out aDateTime))
								{
									_dateTimeOriginal = aDateTime;
								}
								break;
						}
					}
				}
			}
			catch (Exception)
			{
				// 画像として読めないファイル (動画など) は既定値のままにする
			}
		}

		private static string text(PropertyItem anItem)
		{
			return Encoding.ASCII.GetString(anItem.Value).TrimEnd('\0', ' ');
		}

		/// <summary>
		/// libgdiplus (Mono off Windows) hands on SHORT and LONG values in the file's byte order, GDI+
		/// in the machine's; a JPEG's Exif names its order ("MM", big-endian) after "Exif\0\0".
		/// </summary>
		private static bool isBigEndianOnLibgdiplus(string aFilePath)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) return false;
			var aHead = new byte[65536];
			using (var aStream = File.OpenRead(aFilePath))
			{
				return Encoding.ASCII.GetString(aHead, 0, aStream.Read(aHead, 0, aHead.Length)).Contains("Exif\0\0MM");
			}
		}

		/// <summary>
		/// SHORT (3) or LONG (4), as the Exif pixel dimensions may be either.
		/// </summary>
		private static int number(PropertyItem anItem, bool isBigEndian)
		{
			if (isBigEndian) Array.Reverse(anItem.Value, 0, anItem.Type == 3 ? 2 : 4);
			return anItem.Type == 3 ? BitConverter.ToUInt16(anItem.Value, 0) : BitConverter.ToInt32(anItem.Value, 0);
		}
	}
}
