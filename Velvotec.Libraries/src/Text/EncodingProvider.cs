/*
 * Supplies fixed Encoding instances looked up by code page number and detects the encoding of a
 * file or a byte buffer. Detection passes from FileInfo to the library File wrapper, then to the
 * file's bytes, then to a signed copy of those bytes. Finally the MLang COM detector runs, and the
 * code page of its first result becomes the returned Encoding. Empty input returns null instead of
 * an encoding.
 */
using System;
using System.IO;
using System.Text;
using Velvotec.Libraries.IO;
using Interop.MLang;
using File = Velvotec.Libraries.IO.File;

namespace Velvotec.Libraries.Text
{
    public static class EncodingProvider
    {
        /// <summary>
		/// �r�b�O�G���f�B�A�������g�p����UTF-16�̃}���`�o�C�g�G���R�[�f�B���O���\�����܂��B
		/// </summary>
		public static Encoding UnicodeBigEndian
        {
            get
            {
                // Each of these properties calls Encoding.GetEncoding with a code page number,
                // which throws when the runtime does not support that code page.
                return Encoding.GetEncoding(1201);
            }
        }

        /// <summary>
        /// OS �̌���R�[�h�y�[�W�ƒ�ʃA�v���P�[�V�������g�p����t�H���g�ɑΉ�����}���`�o�C�g�G���R�[�f�B���O���\�����܂��B
        /// </summary>
        public static Encoding DefaultEncoding
        {
            get
            {
                // Encoding.Default depends on the platform and runtime rather than on a fixed code
                // page.
                return Encoding.Default;
            }
        }

        /// <summary>
        /// EUC �R�[�h�y�[�W�Ɍ���}���`�o�C�g�G���R�[�f�B���O���\�����܂��B
        /// </summary>
        public static Encoding Euc
        {
            get
            {
                return Encoding.GetEncoding(51932);
            }
        }

        /// <summary>
        /// EUC-JP�pCP20932�B
        /// </summary>
        public static Encoding EucJP
        {
            get
            {
                return Encoding.GetEncoding(20932);
            }
        }
        /// <summary>
        /// �V�t�gJIS�R�[�h�y�[�W�Ɍ���}���`�o�C�g�G���R�[�f�B���O���\�����܂��B
        /// </summary>
        public static Encoding ShiftJis
        {
            get
            {
                return Encoding.GetEncoding(932);
            }
        }
        /// <summary>
        /// UTF-7 �R�[�h�y�[�W�Ɍ���A2�̃o�C�g������Ƃ��Ď�舵����3�̃o�C�g������Ƃ��Ď�舵���l�߂����������Ɍ����}���`�o�C�g�G���R�[�f�B���O���\�����܂��B
        /// </summary>
        public static Encoding Utf7
        {
            get
            {
                return Encoding.GetEncoding(65000);
            }
        }
        /// <summary>
        /// UTF-8 �R�[�h�y�[�W�Ɍ���}���`�o�C�g�G���R�[�f�B���O���\�����܂��B
        /// </summary>
        public static Encoding Utf8
        {
            get
            {
                return Encoding.GetEncoding(65001);
            }
        }
        /// <summary>
        /// �}���`�o�C�g�G���R�[�f�B���O(Windows, �G���f�B�A�������g�p����UTF-16)
        /// </summary>
        public static Encoding Utf16
        {
            get
            {
                return Encoding.GetEncoding(1200);
            }
        }
        /// <summary>
        /// �w�肳�ꂽfile�̒��̕����������I���܂��B
        /// </summary>
        /// <param name="aSourceFileInfo">�w�肳�ꂽfile</param>
        /// <returns>file�̒��ɂ��镶�����̃G���R�[�f�B���O</returns>
        public static Encoding GetEncoding(FileInfo aSourceFileInfo)
        {
            return GetEncoding(new File(aSourceFileInfo));
        }

        /// <summary>
        /// �w�肳�ꂽ�t�@�C���̒��̕����������ʂ��܂��B
        /// </summary>
        /// <param name="aSourceFile">��������������ׂ����t�@�C���B</param>
        /// <returns>�w�肳�ꂽ�t�@�C���̒��̕����̓��������G���R�[�f�B���O��Ԃ��܂��B</returns>
        public static Encoding GetEncoding(File aSourceFile)
        {
            // The file is opened read-only and disposed by the using block; a zero-length file
            // returns null before any buffer is allocated.
            using (FileStream aFileStream = new FileStream(aSourceFile.FullName, FileMode.Open, FileAccess.Read))
            {
                if (aFileStream.Length <= 0)
                    return null;
                // The buffer is sized to the whole file length, so the entire content is held in
                // memory and passed to the byte overload.
                byte[] aBytes = new byte[aFileStream.Length];
                aFileStream.Read(aBytes, 0, aBytes.Length);
                return GetEncoding(aBytes);
            }
        }

        /// <summary>
		/// someBytes�̓��e�����ɓ���̕�����G���R�[�f�B���O��Ԃ��܂��B
		/// </summary>
		/// <param name="someBytes">���_���m��</param>
		/// <returns>someBytes�̓����̕�����G���R�[�f�B���O��Ԃ��܂�</returns>
		public static Encoding GetEncoding(byte[] someBytes)
        {
            // BlockCopy copies the raw bits, so a byte 0xFF becomes sbyte -1; the sbyte form is
            // what the interop call takes by reference.
            var sbytes = new sbyte[someBytes.Length];
			Buffer.BlockCopy(someBytes, 0, sbytes, 0, someBytes.Length);
			return GetEncoding(sbytes);
		}

        /// <summary>
        /// someBytes�̓��e�����ɓ���̕�����G���R�[�f�B���O��Ԃ��܂��B
        /// </summary>
        /// <param name="someBytes">���_���m��</param>
        /// <returns>someBytes�̓����̕�����G���R�[�f�B���O��Ԃ��܂�</returns>
        public static Encoding GetEncoding(sbyte[] someBytes)
        {
            if (someBytes.Length == 0)
                return null;
            // count goes in as the capacity of infos (10) and size as the number of bytes to scan;
            // DetectInputCodepage fills infos, and only the first entry's code page is used.
            IMultiLanguage2 ml = new CMultiLanguageClass();
            int count = 10;
            tagDetectEncodingInfo[] infos = new tagDetectEncodingInfo[count];
            int size = someBytes.Length;
            // Passing someBytes[0] and infos[0] by ref hands the COM call the start of each array,
            // which needs at least one element; the empty case returns null above.
            ml.DetectInputCodepage(0, 0, ref someBytes[0], ref size, ref infos[0], ref count);
            return Encoding.GetEncoding((int)infos[0].nCodePage);
        }
    }
}
