/*
 * Encrypts and decrypts strings with DES, turning UTF-8 text into Base64 ciphertext and back,
 * using one key string shared by the whole process. Encrypt and Decrypt each build a new provider
 * and derive both its key and its IV from the same key string's UTF-8 bytes through
 * ResizeBytesArray. Because of that, text only decrypts correctly while the key string is the same
 * one used to encrypt it. ChangeKeyString replaces that key for every later call.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using Velvotec.Assertions.Constraints;
using Velvotec.Assertions;

namespace Velvotec.Libraries.Cryptography
{
    /// <summary>
    /// 暗号化および復元化を行う機能を提供する静的クラスです。
    /// </summary>
    /// <exclude/>
    public class Cryptor
    {
        #region Fields



        /// <summary>
        /// Static, so every caller shares it; it is only replaced through ChangeKeyString.
        /// </summary>
        private static string _keyString = "CHANGEME";

        #endregion // Fields



        #region Properties

        /// <summary>
        /// 暗号化および復号時に使用するキーを表す長さ 8 文字の文字列を取得します。
        /// </summary>
        /// <value>
        /// 暗号化および復号時に使用するキーを表す長さ 8 文字の文字列です。
        /// </value>
        private static string KeyString
        {
            get
            {
                return _keyString;
            }
        }



        #endregion // Properties


        #region Methods

        /// <summary>
        /// 暗号化および復号時に使用するキーを表す文字列を設定します。
        /// </summary>
        /// <param name="aKeyString">
        /// 暗号化および復号時に使用するキーを表す文字列です。
        /// 長さは 8 文字として指定します。
        /// </param>
        public static void ChangeKeyString(string aKeyString)
        {
            // The length counts characters, not bytes, so a key with non-ASCII characters gives
            // more than 8 UTF-8 bytes, which ResizeBytesArray then folds down.
            Velvotec.Assertions.Expects.ForArgument.That(aKeyString, "value").Length.Is(8);

            _keyString = aKeyString;
        }

        /// <summary>
        /// 指定された文字列を暗号化します。
        /// </summary>
        /// <param name="aText">
        /// 暗号化する文字列です。
        /// </param>
        /// <returns>
        /// 暗号化された文字列です。
        /// </returns>
        public static string Encrypt(string aText)
        {
            Velvotec.Assertions.Expects.ForArgument.That(aText, "aText").InstanceIsCreated();

            // UTF-8 here matches the UTF-8 StreamReader in Decrypt, so any string survives the
            // round trip.
            byte[] sourceBytes = Encoding.UTF8.GetBytes(aText);
            DESCryptoServiceProvider cryptography = new DESCryptoServiceProvider();
            byte[] keyBytes = Encoding.UTF8.GetBytes(KeyString);

            // DES keys and IVs are 8 bytes; an 8-character ASCII key such as "ABCDEFGH" gives
            // exactly 8 bytes, which are copied unchanged.
            cryptography.Key = ResizeBytesArray(keyBytes, cryptography.Key.Length);
            // The IV is built from the same bytes as the key, so both are identical, and the same
            // plaintext always produces the same ciphertext.
            cryptography.IV = ResizeBytesArray(keyBytes, cryptography.IV.Length);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptography.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(sourceBytes, 0, sourceBytes.Length);
                    // Writes the padded last block; ToArray must come after this call, or the
                    // final block would be missing from the output.
                    cryptoStream.FlushFinalBlock();

                    byte[] encryptedBytes = memoryStream.ToArray();

                    // Base64 lets the ciphertext be stored or passed around as text.
                    return Convert.ToBase64String(encryptedBytes);
                }
            }
        }

        /// <summary>
        /// 指定された文字列を復号化します。
        /// </summary>
        /// <param name="aText">
        /// 復号化する文字列です。
        /// </param>
        /// <returns>
        /// 復号化された文字列です。
        /// </returns>
        public static string Decrypt(string aText)
        {
            Velvotec.Assertions.Expects.ForArgument.That(aText, "aText").InstanceIsCreated();

            DESCryptoServiceProvider cryptography = new DESCryptoServiceProvider();
            byte[] keyBytes = Encoding.UTF8.GetBytes(KeyString);

            cryptography.Key = ResizeBytesArray(keyBytes, cryptography.Key.Length);
            cryptography.IV = ResizeBytesArray(keyBytes, cryptography.IV.Length);

            // Input that is not valid Base64 throws here; a wrong key or damaged data can instead
            // fail while the stream is read.
            byte[] encryptedBytes = Convert.FromBase64String(aText);

            using (MemoryStream memoryStream = new MemoryStream(encryptedBytes))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptography.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    using (StreamReader streamReader = new StreamReader(cryptoStream, Encoding.UTF8))
                    {
                        // Decryption happens as ReadToEnd pulls bytes through the CryptoStream.
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// 指定されたサイズにバイト配列のサイズを変更します。
        /// </summary>
        /// <param name="aBytes">
        /// 変更するバイト配列です。
        /// </param>
        /// <param name="aNewSize">
        /// 変更後のサイズです。
        /// </param>
        /// <returns>
        /// サイズが変更されたバイト配列です。
        /// </returns>
        private static byte[] ResizeBytesArray(byte[] aBytes, int aNewSize)
        {
            // The new array starts as all zeros, so a shorter input is zero-padded.
            byte[] resizedBytes = new byte[aNewSize];

            if (aBytes.Length <= aNewSize)
            {
                // Example: 5 bytes resized to 8 give bytes 0 to 4 copied and bytes 5 to 7 left at
                // zero.
                for (int i = 0; i < aBytes.Length; i++)
                    resizedBytes[i] = aBytes[i];
            }
            else
            {
                int j = 0;

                for (int i = 0; i < aBytes.Length; i++)
                {
                    // A longer input is folded in by XOR, wrapping around the array; 10 bytes into
                    // 8 give b0 to b7, after which slots 0 and 1 become b0^b8 and b1^b9.
                    resizedBytes[j++] ^= aBytes[i];

                    // Wraps back to the first slot once the last slot is written.
                    if (resizedBytes.Length <= j)
                        j = 0;
                }
            }

            return resizedBytes;
        }
        #endregion // Methods

    }
}
