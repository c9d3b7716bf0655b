/*
 * Reads Activate.dat, taking its first line as the mail address and its second as the key. When
 * ActivateCryptor.IsRegular accepts the pair, it stores both and marks the process activated in
 * static state that the read-only properties expose.
 */
using System.IO;
using System.Text;

namespace Velvotec.Libraries.Cryptography.Activations
{
	public static class Activator
    {
        private static string _keyText = "";
        private static string _mailAddress = "";
        private static bool _isActivated = false;

		#region プロパティ-MU

		public static bool IsActivated
		{
			get
			{
				return _isActivated;
			}
		}

		public static string MailAddress
		{
			get
			{
				return _mailAddress;
			}
		}

		public static string KeyText
		{
			get
			{
				return _keyText;
			}
		}

        #endregion

        /// <summary>
        /// Activate.dat ファイルから、サイレントモードアクティベーション(=Mail Address + Key.Text)情報をチェックします。
        /// </summary>
		public static void CheckActivateDatFile()
		{
			// A missing file or a rejected pair returns without touching the fields, so an earlier
			// successful activation stays in place; only an exception clears _isActivated.
			try
			{
				//登録情報からライセンス認証
				Velvotec.Libraries.IO.File aFile = new Velvotec.Libraries.IO.File("Activate.dat");
				if (aFile.IsExists)
				{
					string aText = "";
					using (StreamReader aReader = new StreamReader(aFile.FullName, Encoding.UTF8))
					{
						aText = aReader.ReadToEnd();
					}
					{
						string aMailAddress = aText.Lines()[0];
						{
							string anActivationKeyText = aText.Lines()[1];
							if (ActivateCryptor.IsRegular(aMailAddress, anActivationKeyText))
							{
								_mailAddress = aMailAddress;
								_keyText = anActivationKeyText;
								_isActivated = true;
								return;
							}
						}
					}
				}
			}
			catch
			{
				_isActivated = false;
			}
		}
	}
}
