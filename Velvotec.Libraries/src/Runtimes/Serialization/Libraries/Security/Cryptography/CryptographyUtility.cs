/*
 * Hashes a file or a downloaded resource and returns the digest as an uppercase hexadecimal string
 * with no separators. The two file overloads open the file read-only with ReadWrite sharing and
 * stream it through the hash; the Uri overload streams a WebRequest response in the same way.
 */
namespace Velvotec.Libraries.Runtimes.Serialization.Libraries.Security.Cryptography
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Net;

    ///<summary>
    /// 暗号化に関するユーティリティメソッドです。
    ///</summary>
    public static class CryptographyUtility
    {
        ///<summary>
        ///   ファイルの SHA1 ハッシュ値を計算します。
        ///</summary>
        ///<param name="aFilePath">ハッシュ値を計算するファイルのパスです。</param>
        ///<returns>計算した SHA1 ハッシュ値です。</returns>
        /// <exception cref="FileNotFoundException">ファイルが見つからない場合は発生します。</exception>
        public static string GetSha1Hash(string aFilePath)
        {
            // There is no separate null check here: File.Exists returns false for null, so a null
            // path ends in FileNotFoundException.
            if (!File.Exists(aFilePath))
            {
                throw new FileNotFoundException("ファイルが存在しません", aFilePath);
            }

            byte[] lHashedValue;
            // FileShare.ReadWrite lets the file be hashed while another process has it open for
            // writing.
            using (FileStream lFileStream = new FileStream(aFilePath, FileMode.Open, FileAccess.Read,FileShare.ReadWrite))
            {
                SHA1CryptoServiceProvider lSha1 = new SHA1CryptoServiceProvider();
                lHashedValue = lSha1.ComputeHash(lFileStream);
            }

            // BitConverter produces dash-separated pairs such as 0A-1B; removing the dashes leaves
            // 40 hex characters for SHA1.
            string result = BitConverter.ToString(lHashedValue);
            return result.Replace("-", "");
        }

        ///<summary>
        ///   ファイルの MD5 ハッシュ値を計算します。
        ///</summary>
        ///<param name="aFilePath">ハッシュ値を計算するファイルのパスです。</param>
        ///<returns>計算した MD5 ハッシュ値です。</returns>
        /// <exception cref="FileNotFoundException">ファイルが見つからない場合は発生します。</exception>
        public static string GetMD5Hash(string aFilePath)
        {
            // Null is rejected with ArgumentNullException before the existence check.
            if (aFilePath == null)
            {
                throw new ArgumentNullException("aFilePath");
            }

            if (!File.Exists(aFilePath))
            {
                throw new FileNotFoundException("ファイルが存在しません、E", aFilePath);
            }

            byte[] lHashedValue;
            using (FileStream lFileStream = new FileStream(aFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                MD5CryptoServiceProvider lMD5 = new MD5CryptoServiceProvider();
                lHashedValue = lMD5.ComputeHash(lFileStream);
            }

            // MD5 produces 16 bytes, so the result is 32 hex characters.
            string result = BitConverter.ToString(lHashedValue);
            return result.Replace("-", "");
        }

        ///<summary>
        ///   URIからファイルを取得してMD5ハッシュ値を計算します。
        ///</summary>
        ///<param name="aTargetUri">取得先のUriです。</param>
        ///<returns>計算したMD5ハッシュ値です。</returns>
        public static string GetMD5Hash(Uri aTargetUri)
        {
            byte[] lHashedValue;
            // The whole response body is hashed as it is read; any scheme that WebRequest supports
            // can be used, and errors from GetResponse propagate to the caller.
            WebRequest request = WebRequest.Create(aTargetUri);
            using (WebResponse response = request.GetResponse())
            {
                MD5CryptoServiceProvider lMD5 = new MD5CryptoServiceProvider();
                lHashedValue = lMD5.ComputeHash(response.GetResponseStream());
            }

            string result = BitConverter.ToString(lHashedValue);
            return result.Replace("-", "");
        }
    }
}
