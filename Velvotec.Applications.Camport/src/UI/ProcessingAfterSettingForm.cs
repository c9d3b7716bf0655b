/*
 * Lets the user edit what happens after files are sorted, reading and writing the shared
 * Manager.Settings object. The constructor labels the open-folder check box as copy or move,
 * depending on the current FileProcessingKind; any kind other than Copy gets the move label. The
 * Load handler copies five settings into the controls. Only the OK handler writes them back, all
 * five together, before closing with DialogResult.OK. Cancel closes with DialogResult.Cancel and
 * leaves the settings as they were. The select button opens a file dialog starting in the user's
 * Music folder and fills the path box only when that dialog returns OK.
 */
using System;
using System.Windows.Forms;
using Velvotec.Libraries;
using System.IO;

namespace Velvotec.Applications.Camport.UI
{
    /// <summary>
    /// 振り分け後の処理設定画面
    /// </summary>
    public partial class ProcessingAfterSettingForm : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProcessingAfterSettingForm()
        {
            // 画面デザイン初期化
            InitializeComponent();

            // ファイル処理区分
            if (Manager.Settings.FileProcessingKind == FileProcessingKind.Copy)
            {
                // コピー先フォルダを開く
                this.myEnabledOpenFolderCheckBox.Text = "コピー先フォルダを開く";
            }
            else
            {
                // 移動先フォルダを開く
                this.myEnabledOpenFolderCheckBox.Text = "移動先フォルダを開く";
            }
        }

        /// <summary>
        /// Form が読み込まれる時。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProcessingAfterSettingForm_Load(object sender, EventArgs e)
        {
            // 選択したフォルダを開くを取得
            this.myEnabledOpenFolderCheckBox.Checked = Manager.Settings.EnabledOpenFolderAfterDone;
            // 空フォルダを削除するを取得
            this.myEnabledDeleteEmptyFolderCheckBox.Checked = Manager.Settings.EnabledDeleteEmptyFolderAfterDone;

            // サウンドを鳴らすを取得
            this.myEnabledPlaySoundCheckBox.Checked = Manager.Settings.EnabledPlayCompleteSound;
            // 鳴らすサウンドのファイルのパスを取得
            this.mySoundFilePathTextBox.Text = Manager.Settings.CompleteSoundFilePath;

            // 自動終了するを取得
            this.myEnabledAutoCloseCheckBox.Checked = Manager.Settings.EnabledAutoClose;
        }

        /// <summary>
        /// キャンセルボタンクリック時。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myCancelButton_Click(object sender, EventArgs e)
        {
            // ダイアログ返り値を取消す
            this.DialogResult = DialogResult.Cancel;
            // 画面を閉じる
            this.Close();
        }

        /// <summary>
        /// 保存ボタンクリック時。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mySaveButton_Click(object sender, EventArgs e)
        {
            // ダイアログ返り値をOK
            this.DialogResult = DialogResult.OK;

            // 選択したフォルダを開くをセット
            Manager.Settings.EnabledOpenFolderAfterDone = this.myEnabledOpenFolderCheckBox.Checked;
            // 空フォルダを削除するをセット
            Manager.Settings.EnabledDeleteEmptyFolderAfterDone = this.myEnabledDeleteEmptyFolderCheckBox.Checked;
            
            // サウンドを鳴らすをセット
            Manager.Settings.EnabledPlayCompleteSound = this.myEnabledPlaySoundCheckBox.Checked;
            // 鳴らすサウンドのファイルのパスをセット
            Manager.Settings.CompleteSoundFilePath = this.mySoundFilePathTextBox.Text;

            // 自動終了するをセット
            Manager.Settings.EnabledAutoClose = this.myEnabledAutoCloseCheckBox.Checked;

            // 画面を閉じる
            this.Close();
        }

        /// <summary>
        /// 再生ボタンクリック時。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myPlaySoundButton_Click(object sender, EventArgs e)
        {
            // The path played is whatever is in the text box right now, even if it has not been
            // saved. This lets the user test a sound before pressing OK. Building the FileInfo,
            // creating the Sound or starting playback can throw, for example on a malformed path.
            // Any such exception is caught and ignored, so the button then does nothing and shows
            // no message. PlayAsynchronous is not awaited, so the handler returns at once and the
            // dialog stays usable during playback. Pressing the button again creates a new Sound
            // object each time.
            try
            {
                // テスト用サウンドを取得
                Velvotec.Libraries.Media.Sound aSound = new Libraries.Media.Sound(new FileInfo(this.mySoundFilePathTextBox.Text));

                // テスト用サウンドを再生（非同期）
                aSound.PlayAsynchronous();
            }
            catch
            {
                // ファイルがおかしかったら何もしない
            }
        }

        /// <summary>
        /// サウンドファイル選択ボタンクリック時。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mySoundFileSelectButton_Click(object sender, EventArgs e)
        {
            // ダイアログ生成
            var aOpenFileDialog = new OpenFileDialog();
            // パスを音楽から開くようにセット
            aOpenFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

            // ダイアログ表示
            DialogResult aDialogResult = aOpenFileDialog.ShowDialog();
            // OKだったら
            if (aDialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // 選択したファイルのパスをセット
                this.mySoundFilePathTextBox.Text = aOpenFileDialog.FileName;
            }
        }
    }
}
