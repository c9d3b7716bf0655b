using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using static Velvotec.Assertions.Expects;

namespace Velvotec.Libraries.Data
{
    public class Cryptor
    {
        #region Data members

        private static         string _keyString = "CHANGEME";

        #endregion

        #region Properties

        private static string KeyString
        {
            get { return               _keyString;  }
        }

        #endregion

        #region Methods

        public static void ChangeKeyString(string aKeyString)
        {
            ForArgument.That(aKeyString, "value").Length.Is(8);
            _keyString = aKeyString;
        }

        /// <summary>
        /// Chiffre une chaîne de caractère selon l'algorithme DES
        /// </summary>
        /// <param name="aText">La chaîne de caractères à chiffrer</param>
        /// <returns>La chaîne de caractères chiffré par l'algorithme DES</returns>
        public static string Encrypt(string aText)
        {
            ForArgument.That(aText, "aText").InstanceIsCreated();

            byte[] lBytesToCrypt = Encoding.UTF8.GetBytes(aText);

            // L'algorithme pour chiffrer les données.
            DESCryptoServiceProvider lObjDesAlgorithm = new DESCryptoServiceProvider();

            // Crée une clé de chiffrement et le vecteur d'initialisation (IV)
            byte[] rgbKey = Encoding.UTF8.GetBytes(KeyString);
            lObjDesAlgorithm.Key = ResizeBytesArray(rgbKey, lObjDesAlgorithm.Key.Length);
            lObjDesAlgorithm.IV = ResizeBytesArray(rgbKey, lObjDesAlgorithm.IV.Length);

            using(MemoryStream lObjCryptoStream = new MemoryStream())
            {
                using(CryptoStream lObjCryptoStreamWrite = new CryptoStream(lObjCryptoStream, lObjDesAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // On écrit les données à chiffrer dans le flux de cryptage
                    lObjCryptoStreamWrite.Write(lBytesToCrypt, 0, lBytesToCrypt.Length);
                    lObjCryptoStreamWrite.FlushFinalBlock();

                    // Récupération des données chiffrées
                    byte[] lBytesEncrypt = lObjCryptoStream.ToArray();
                    return Convert.ToBase64String(lBytesEncrypt);
                }
            }
        }
        
        /// <summary>
        /// Déchiffre une chaîne de caractère selon l'algorithme DES
        /// </summary>
        /// <param name="aText">La chaîne de caractères chiffrée à déchiffrer</param>
        /// <returns>La chaîne de caractères déchiffrée avec l'algorithme DES</returns>
        public static string Decrypt(string aText)
        {
            ForArgument.That(aText, "aText").InstanceIsCreated();

            // L'algorithme pour déchiffrer les données.
            DESCryptoServiceProvider lObjDesAlgorithm = new DESCryptoServiceProvider();

            // Crée une clé de chiffrement et le vecteur d'initialisation (IV)
            byte[] rgbKey = Encoding.UTF8.GetBytes(KeyString);
            lObjDesAlgorithm.Key = ResizeBytesArray(rgbKey, lObjDesAlgorithm.Key.Length);
            lObjDesAlgorithm.IV = ResizeBytesArray(rgbKey, lObjDesAlgorithm.IV.Length);

            byte[] lBytesToDecrypt = Convert.FromBase64String(aText);

            using(MemoryStream lObjCryptoStream = new MemoryStream(lBytesToDecrypt))
            {
                using(CryptoStream lObjCryptoStreamWrite = new CryptoStream(lObjCryptoStream, lObjDesAlgorithm.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    // On lit les données déchiffrées depuis le flux de décryptage
                    using(StreamReader lObjReader = new StreamReader(lObjCryptoStreamWrite, Encoding.UTF8))
                    {
                        return lObjReader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Redimensionne un tableau de byte
        /// </summary>
        /// <param name="aBytes">Le bytes array a redimensionner</param>
        /// <param name="aNewSize">La nouvelle taille du tableau</param>
        /// <returns>Le tableau redimensionné</returns>
        private static byte[] ResizeBytesArray(byte[] aBytes, int aNewSize)
        {
            byte[] lNewBytes = new byte[aNewSize];

            if(aBytes.Length <= aNewSize)
            {
                // Copie le tableau dans le nouveau, de taille égale ou plus grande
                for(int i = 0; i < aBytes.Length; i++)
                {
                    lNewBytes[i] = aBytes[i];
                }
            }
            else
            {
                // Op. XOR sur les chars pour les couper. 
                int lNewSizeCounter = 0;

                for(int i = 0; i < aBytes.Length; i++)
                {
                    lNewBytes[lNewSizeCounter++] ^= aBytes[i];

                    if(lNewSizeCounter >= lNewBytes.Length)
                    {
                        lNewSizeCounter = 0;
                    }
                }
            }

            return lNewBytes;
        }

        #endregion
    }
}
