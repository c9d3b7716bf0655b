namespace Velvotec.Libraries.Media
{
    using System.IO;
    using System.Threading;
    using Windows.APIs.Winmm;

    ///<summary>
    /// サウンドを扱います。
    ///</summary>
    public class Sound
    {
        /// <summary>
        /// Either the file given to the constructor or the temporary copy made from a stream.
        /// </summary>
        private readonly FileInfo _fileInfo;
        private Thread _soundThread;

        ///<summary>
        /// 初期化します。
        ///</summary>
        ///<param name="aSourceFileInfo">再生対象ファイル情報です。(拡張子が wav のデータに限る)</param>
        public Sound(FileInfo aSourceFileInfo)
        {
            this._fileInfo = aSourceFileInfo;
        }

        ///<summary>
        /// 初期化します。
        ///</summary>
        ///<param name="aSourceStream">ストリームです。(拡張子が wav のデータに限る)</param>
        public Sound(Stream aSourceStream)
        {
            // Reads the whole stream in one Read call and closes it, so the caller's stream cannot
            // be used afterwards.
            byte[] lBytes = new byte[aSourceStream.Length];
            aSourceStream.Read(lBytes, 0, lBytes.Length);
            aSourceStream.Close();

            // The temporary file is not deleted by this class.
            FileInfo lTemporaryFileInfo = (FileInfo) Velvotec.Libraries.IO.File.CreateTemporaryFile();
            FileStream lFileStream = new FileStream(lTemporaryFileInfo.FullName, FileMode.Create);
            lFileStream.Write(lBytes, 0, lBytes.Length);
            lFileStream.Close();
            this._fileInfo = lTemporaryFileInfo;
        }

        ///<summary>
        /// ファイル情報を取得します。
        ///</summary>
        public FileInfo FileInfo
        {
            get { return _fileInfo; }
        }

        ///<summary>
        /// 再生します。(拡張子が wav のデータのみ再生可能です)
        ///</summary>
        public void Play()
        {
            Play(this.FileInfo);
        }

        ///<summary>
        /// 再生します。(拡張子が wav のデータのみ再生可能です)
        ///</summary>
        public static void Play(FileInfo aSourceFileInfo)
        {
            // Blocks until playback ends because of the synchronous flag.
            WinmmApi.PlaySound(aSourceFileInfo.FullName, 0, SoundPlayKind.SndSync);
        }

        ///<summary>
        /// 再生を非同期に開始します。(拡張子が wav のデータのみ再生可能です)
        ///</summary>
        public void PlayAsynchronous()
        {
            // Each call replaces the stored thread, so Stop only affects the most recent playback.
            // A sound that cannot be played ends only its thread: an exception left on a thread
            // of its own would end the process.
            this._soundThread = new Thread(() => { try { this.Play(); } catch (System.Exception) { } });
            this._soundThread.Start();
        }

        ///<summary>
        /// 再生を非同期に開始します。(拡張子が wav のデータのみ再生可能です)
        ///</summary>
        public static void PlayAsynchronous(FileInfo aSourceFileInfo)
        {
            Sound lSound = new Sound(aSourceFileInfo);
            lSound.PlayAsynchronous();
        }

        ///<summary>
        /// 非同期な再生中ならば中止処理を行います。
        ///</summary>
        public void Stop()
        {
            if (this._soundThread != null)
            {
                // The thread is aborted and the current waveform is stopped so that the blocking
                // native call returns.
                this._soundThread.Abort();
                WinmmApi.PlaySound(null, 0, SoundPlayKind.SndSync);
            }
        }
    }
}
