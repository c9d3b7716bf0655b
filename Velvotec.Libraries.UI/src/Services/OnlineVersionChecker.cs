/*
 * Looks up the newest published version on the product site and offers to open the site.
 * FindNewerVersion fetches version.txt relative to the site URL, parses it as a Version and
 * compares it with the running one. Check shows a Yes/No box only when a newer version exists, and
 * on Yes it starts the site URL.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services
{
	/// <summary>
	/// 製品サイトに最新バージョンを問い合わせ、新しいバージョンがあればサイトを開くか尋ねます。
	/// サイトの "version.txt" (サイトの URL の下) が最新バージョンの文字列 ("1.2.0") を持ちます。
	/// サイトに届かないときは何もしません。
	/// </summary>
	public class OnlineVersionChecker
	{
		private readonly string _applicationFilePath;
		private readonly string _applicationName;
		private readonly Version _version;
		private readonly string _url;

		public OnlineVersionChecker(string anApplicationFilePath, string anApplicationName, Version aVersion, string anUrl)
		{
			_applicationFilePath = anApplicationFilePath;
			_applicationName = anApplicationName;
			_version = aVersion;
			_url = anUrl;
		}

		/// <summary>
		/// サイトにある、動いているものより新しいバージョン。新しいものが無いときやサイトに届かないときは null。
		/// </summary>
		public Version FindNewerVersion()
		{
			try
			{
				// The relative name resolves against the base's last path segment. A base path of
				// /app/ gives /app/version.txt, while /app gives /version.txt.
				var aRequest = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(_url), "version.txt"));
				aRequest.Timeout = 5000;
				aRequest.ReadWriteTimeout = 5000;
				using (var aResponse = aRequest.GetResponse())
				using (var aReader = new StreamReader(aResponse.GetResponseStream()))
				{
					// Versions compare field by field, so 1.10.0 is newer than 1.9.0. Text that is
					// not a version throws and ends in the catch.
					var aNewestVersion = new Version(aReader.ReadToEnd().Trim());
					return aNewestVersion > _version ? aNewestVersion : null;
				}
			}
			catch (Exception)
			{
				// 接続できない、または答えが読めないときは確認しなかったことにする
				return null;
			}
		}

		public void Check()
		{
			var aNewerVersion = FindNewerVersion();
			if (aNewerVersion == null) return;
			var aResult = MessageBox.Show(_applicationName + " の新しいバージョン " + aNewerVersion + " が公開されています。(現在のバージョン " + _version + ")" + Environment.NewLine + "ホームページを開きますか？", _applicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
			if (aResult == DialogResult.Yes)
			{
				System.Diagnostics.Process.Start(_url);
			}
		}
	}
}
