// Stand-in for Interop.MLang, the type-library import of Windows' MLang COM component
// (mlang.dll, CMultiLanguage), which Mono lacks. It holds only what EncodingProvider calls:
// IMultiLanguage2.DetectInputCodepage, CMultiLanguageClass and tagDetectEncodingInfo.nCodePage.
// The detection itself is handed to the NuGet package UTF.Unknown.
using System.Runtime.InteropServices;
using UtfUnknown;

namespace Interop.MLang
{
    public struct tagDetectEncodingInfo
    {
        public uint nLangID;
        public uint nCodePage;
        public int nDocPercent;
        public int nConfidence;
    }

    public interface IMultiLanguage2
    {
        void DetectInputCodepage(uint dwFlag, uint dwPrefWinCodePage, ref sbyte pSrcStr, ref int pcSrcSize, ref tagDetectEncodingInfo lpEncoding, ref int pnScores);
    }

    public class CMultiLanguageClass : IMultiLanguage2
    {
        /// <summary>
        /// Detects the code page of pcSrcSize bytes starting at pSrcStr and writes the best
        /// candidate to lpEncoding, with pnScores 1. When nothing is detected, as MLang's S_FALSE,
        /// lpEncoding is left as it is and pnScores is 0.
        /// </summary>
        public unsafe void DetectInputCodepage(uint dwFlag, uint dwPrefWinCodePage, ref sbyte pSrcStr, ref int pcSrcSize, ref tagDetectEncodingInfo lpEncoding, ref int pnScores)
        {
            byte[] bytes = new byte[pcSrcSize];
            fixed (sbyte* source = &pSrcStr)
            {
                Marshal.Copy((System.IntPtr)source, bytes, 0, pcSrcSize);
            }

            DetectionDetail detected = CharsetDetector.DetectFromBytes(bytes).Detected;
            if (detected == null || detected.Encoding == null)
            {
                pnScores = 0;
                return;
            }
            lpEncoding.nCodePage = (uint)detected.Encoding.CodePage;
            lpEncoding.nConfidence = (int)(detected.Confidence * 100);
            lpEncoding.nDocPercent = 100;
            pnScores = 1;
        }
    }
}
