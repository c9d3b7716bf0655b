/*
 * Checks an activation key against a mail address. The key text is Base64-decoded, then
 * DES-decrypted with a key and IV both taken from KeyString's UTF-8 bytes, and the result is
 * compared to the address ignoring case. ResizeBytesArray fits those bytes to the lengths the DES
 * provider reports.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Velvotec.Libraries.Cryptography.Activations
{
	internal static class ActivateCryptor
	{
		private static string KeyString
		{
			get
			{
				//PRODUCT_NAME[製品名(英字)]
				return "Activate";
			}
		}

		/// <summary>
		///	指定済みメールアドレスが妥当かどうかについて理解する
		///	</summary>
		/// <param name="aMailText"></param>
		/// <param name="aText"></param>
		/// <returns></returns>
		public static bool IsRegular(string aMailText, string aText)
		{
			// Any exception ends in the catch and yields false, including a null argument or text
			// that is not valid Base64 or fails decryption.
			try
			{
				if (StringExtender.IsEmpty(aMailText.Trim()))
				{
					return false;
				}

				if (StringExtender.IsEmpty(aText.Trim()))
				{
					return false;
				}

				// The provider's default Key and IV lengths decide how the KeyString bytes are
				// fitted, and the same bytes serve as both key and IV.
				DESCryptoServiceProvider aCryptorService = new DESCryptoServiceProvider();

				byte[] aKeyBytes = Encoding.UTF8.GetBytes(ActivateCryptor.KeyString);

				aCryptorService.Key = ActivateCryptor.ResizeBytesArray(
					aKeyBytes
					, aCryptorService.Key.Length
					);
				aCryptorService.IV = ActivateCryptor.ResizeBytesArray(
					aKeyBytes
					, aCryptorService.IV.Length
					);

				//Base64 でエンコードされた文字列を、バイト型配列に変換
				byte[] bys = Convert.FromBase64String(aText);

				//復号化するためのストリーム
				using (MemoryStream aStream = new MemoryStream(bys))
				{
					//復号化されたデータを読み込むためのクラス
					using (CryptoStream aCryptoStream = new CryptoStream(aStream, aCryptorService.CreateDecryptor(), CryptoStreamMode.Read))
					{
						//CryptoStream から、テキストに変換するためのストリーム
						using (StreamReader aReader = new StreamReader(aCryptoStream, Encoding.UTF8))
						{
							//復号化されたテキストを取得
							string aReadText = aReader.ReadToEnd();

							// Both sides go through ToLower, so "A@x" and "a@X" match.
							return (aMailText.ToLower() == aReadText.ToLower());
						}
					}
				}
			}
			catch
			{
				//[暗号化仕様変更対策]暗号が違う場合、有効ではないとする。
				return false;
			}
		}

		/// <summary>
		/// Shorter input is copied to the front and the rest stays zero. Longer input is
		/// XOR-folded, so byte i lands in slot i mod aNewSize. For example, 10 bytes into 8 slots
		/// gives slot 0 = b0^b8 and slot 1 = b1^b9.
		/// </summary>
		private static byte[] ResizeBytesArray(byte[] aBytes, int aNewSize)
		{
			byte[] aNewArray = new byte[aNewSize];

			if (aBytes.Length <= aNewSize)
			{
				for (int i = 0; i < aBytes.Length; i++)
				{
					aNewArray[i] = aBytes[i];
				}
			}
			else
			{
				int top = 0;
				for (int i = 0; i < aBytes.Length; i++)
				{
					aNewArray[top++] ^= aBytes[i];
					if (top >= aNewArray.Length)
					{
						top = 0;
					}
				}
			}

			return aNewArray;
		}
	}
}
