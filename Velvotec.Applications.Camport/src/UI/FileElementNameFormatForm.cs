/*
 * Dialog for editing one format string: the file-name format when constructed with true, or the
 * folder-sorting format when constructed with false, together with the shared lower-case-extension
 * option. Each token button inserts, at the text box caret, a token that TargetFile.formatted
 * later replaces, and every edit refreshes a sample preview. OK writes the text and checkbox to
 * Manager.Settings and closes with DialogResult.OK. Cancel closes with DialogResult.Cancel and
 * leaves the settings as they were.
 */
namespace Velvotec.Applications.Camport.UI {
	public class FileElementNameFormatForm : System.Windows.Forms.Form {
		#region Constructor:
		public FileElementNameFormatForm(bool isTargetFile) : base() {
			_isTargetFile = isTargetFile;

			InitializeComponent();
            // This handler is attached before the text box is filled below, so loading the current
            // setting already shows a preview; the flag passed on follows the dialog's mode.
            myFormatFileNameTextBox.TextChanged += delegate(object _, System.EventArgs __) {
                if (isTargetFile) {
                    this.myFormatedNameLabel.Text = TextFormatUtility.FormatTextForSample(this.myFormatFileNameTextBox.Text,true);
                } else {
                    this.myFormatedNameLabel.Text = TextFormatUtility.FormatTextForSample(this.myFormatFileNameTextBox.Text,false);
                }
            };


            if (isTargetFile) {
                myFormatFileNameTextBox.Text = Manager.Settings.FileNameFormatString;
            } else {
                myFormatFileNameTextBox.Text = Manager.Settings.FolderSortingFormatString;
            }
            // The checkbox is filled in both modes because one setting serves both formats.
            myEnabledToLowerExtensionCheckBox.Checked = Manager.Settings.EnabledToLowerExtension;
		}
		#endregion

        #region Properties
        private bool IsTargetFile {
            get {
                return _isTargetFile;
            }
        }
        #endregion

        #region Events: Control
        private void myYear2DigitButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("yy");
        }
        private void appendTextToTextBox(string aText) {
            // Collapsing the selection first makes SelectedText insert at the caret instead of
            // replacing any selected text.
            myFormatFileNameTextBox.SelectionLength = 0;
            myFormatFileNameTextBox.SelectedText = aText;
        }
        private void myYear4DigitButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("yyyy");
        }
        private void myMonthButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("MM");
        }
        private void myDayButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("dd");
        }
        /// <summary>
        /// TargetFile replaces ddd before dd, so a weekday token is not mistaken for a day token.
        /// </summary>
        private void myWeekButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("ddd");
        }
        private void myHour24Button_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("HH");
        }
        private void myHour12Button_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("hh");
        }
        private void myMinuteButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("mm");
        }
        private void mySecondButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("ss");
        }
        private void myMakerButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("MAKER");
        }
        private void myModelButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("MODEL");
        }
        private void mySizeButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("SIZE");
        }
        private void myIsoButton_Click(object sender, System.EventArgs e) {
            appendTextToTextBox("ISO");
        }
        /// <summary>
        /// Writes only the format this dialog was opened for; the lower-case option is saved in
        /// either mode.
        /// </summary>
        private void myOKButton_Click(object sender, System.EventArgs e) {
            if (IsTargetFile) {
                Manager.Settings.FileNameFormatString = myFormatFileNameTextBox.Text;
            } else {
                Manager.Settings.FolderSortingFormatString = myFormatFileNameTextBox.Text;
            }
            Manager.Settings.EnabledToLowerExtension = myEnabledToLowerExtensionCheckBox.Checked;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Nothing is written to Manager.Settings, so any edits made in the dialog are discarded.
        /// </summary>
        private void myCancelButton_Click(object sender, System.EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        private void FileElementNameFormatForm_Load(object sender, System.EventArgs e) {

        }

        #endregion

        /// <summary>
        /// Clearing fires TextChanged, so the preview refreshes; an empty format keeps the original
        /// file name or skips the sorting folder.
        /// </summary>
        private void myClearButton_Click(object sender, System.EventArgs e) {
            myFormatFileNameTextBox.Clear();
        }

        #region Designer
        /// <summary>
        /// Releases the designer's component container, if one was created, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the preview label, the text box and two columns of token buttons, each wired to a
        /// handler that inserts its token. The control box is hidden, so OK and Cancel are the
        /// on-screen ways to close the dialog.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.myFormatedNameLabel = new System.Windows.Forms.Label();
            this.myFormatFileNameTextBox = new System.Windows.Forms.TextBox();
            this.myYear2DigitButton = new System.Windows.Forms.Button();
            this.myYear4DigitButton = new System.Windows.Forms.Button();
            this.myMonthButton = new System.Windows.Forms.Button();
            this.myHour24Button = new System.Windows.Forms.Button();
            this.myWeekButton = new System.Windows.Forms.Button();
            this.myDayButton = new System.Windows.Forms.Button();
            this.mySecondButton = new System.Windows.Forms.Button();
            this.myMinuteButton = new System.Windows.Forms.Button();
            this.myHour12Button = new System.Windows.Forms.Button();
            this.myIsoButton = new System.Windows.Forms.Button();
            this.mySizeButton = new System.Windows.Forms.Button();
            this.myModelButton = new System.Windows.Forms.Button();
            this.myMakerButton = new System.Windows.Forms.Button();
            this.myOKButton = new System.Windows.Forms.Button();
            this.myCancelButton = new System.Windows.Forms.Button();
            this.myClearButton = new System.Windows.Forms.Button();
            this.myEnabledToLowerExtensionCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(10, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 11);
            this.label1.TabIndex = 0;
            this.label1.Text = "変更後:";
            // 
            // myFormatedNameLabel
            // 
            this.myFormatedNameLabel.AutoSize = true;
            this.myFormatedNameLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myFormatedNameLabel.Location = new System.Drawing.Point(49, 19);
            this.myFormatedNameLabel.Name = "myFormatedNameLabel";
            this.myFormatedNameLabel.Size = new System.Drawing.Size(52, 12);
            this.myFormatedNameLabel.TabIndex = 1;
            this.myFormatedNameLabel.Text = "変更なし";
            // 
            // myFormatFileNameTextBox
            // 
            this.myFormatFileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.myFormatFileNameTextBox.Location = new System.Drawing.Point(12, 34);
            this.myFormatFileNameTextBox.Name = "myFormatFileNameTextBox";
            this.myFormatFileNameTextBox.Size = new System.Drawing.Size(306, 19);
            this.myFormatFileNameTextBox.TabIndex = 1;
            // 
            // myYear2DigitButton
            // 
            this.myYear2DigitButton.Location = new System.Drawing.Point(12, 59);
            this.myYear2DigitButton.Name = "myYear2DigitButton";
            this.myYear2DigitButton.Size = new System.Drawing.Size(150, 23);
            this.myYear2DigitButton.TabIndex = 2;
            this.myYear2DigitButton.Text = "年(2桁) - yy";
            this.myYear2DigitButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myYear2DigitButton.UseVisualStyleBackColor = true;
            this.myYear2DigitButton.Click += new System.EventHandler(this.myYear2DigitButton_Click);
            // 
            // myYear4DigitButton
            // 
            this.myYear4DigitButton.Location = new System.Drawing.Point(12, 88);
            this.myYear4DigitButton.Name = "myYear4DigitButton";
            this.myYear4DigitButton.Size = new System.Drawing.Size(150, 23);
            this.myYear4DigitButton.TabIndex = 3;
            this.myYear4DigitButton.Text = "年(4桁) - yyyy";
            this.myYear4DigitButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myYear4DigitButton.UseVisualStyleBackColor = true;
            this.myYear4DigitButton.Click += new System.EventHandler(this.myYear4DigitButton_Click);
            // 
            // myMonthButton
            // 
            this.myMonthButton.Location = new System.Drawing.Point(12, 117);
            this.myMonthButton.Name = "myMonthButton";
            this.myMonthButton.Size = new System.Drawing.Size(150, 23);
            this.myMonthButton.TabIndex = 4;
            this.myMonthButton.Text = "月 - MM";
            this.myMonthButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myMonthButton.UseVisualStyleBackColor = true;
            this.myMonthButton.Click += new System.EventHandler(this.myMonthButton_Click);
            // 
            // myHour24Button
            // 
            this.myHour24Button.Location = new System.Drawing.Point(12, 204);
            this.myHour24Button.Name = "myHour24Button";
            this.myHour24Button.Size = new System.Drawing.Size(150, 23);
            this.myHour24Button.TabIndex = 7;
            this.myHour24Button.Text = "時(24時間) - HH";
            this.myHour24Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myHour24Button.UseVisualStyleBackColor = true;
            this.myHour24Button.Click += new System.EventHandler(this.myHour24Button_Click);
            // 
            // myWeekButton
            // 
            this.myWeekButton.Location = new System.Drawing.Point(12, 175);
            this.myWeekButton.Name = "myWeekButton";
            this.myWeekButton.Size = new System.Drawing.Size(150, 23);
            this.myWeekButton.TabIndex = 6;
            this.myWeekButton.Text = "曜日 - ddd";
            this.myWeekButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myWeekButton.UseVisualStyleBackColor = true;
            this.myWeekButton.Click += new System.EventHandler(this.myWeekButton_Click);
            // 
            // myDayButton
            // 
            this.myDayButton.Location = new System.Drawing.Point(12, 146);
            this.myDayButton.Name = "myDayButton";
            this.myDayButton.Size = new System.Drawing.Size(150, 23);
            this.myDayButton.TabIndex = 5;
            this.myDayButton.Text = "日 - dd";
            this.myDayButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myDayButton.UseVisualStyleBackColor = true;
            this.myDayButton.Click += new System.EventHandler(this.myDayButton_Click);
            // 
            // mySecondButton
            // 
            this.mySecondButton.Location = new System.Drawing.Point(12, 291);
            this.mySecondButton.Name = "mySecondButton";
            this.mySecondButton.Size = new System.Drawing.Size(150, 23);
            this.mySecondButton.TabIndex = 10;
            this.mySecondButton.Text = "秒 - ss";
            this.mySecondButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mySecondButton.UseVisualStyleBackColor = true;
            this.mySecondButton.Click += new System.EventHandler(this.mySecondButton_Click);
            // 
            // myMinuteButton
            // 
            this.myMinuteButton.Location = new System.Drawing.Point(12, 262);
            this.myMinuteButton.Name = "myMinuteButton";
            this.myMinuteButton.Size = new System.Drawing.Size(150, 23);
            this.myMinuteButton.TabIndex = 9;
            this.myMinuteButton.Text = "分 - mm";
            this.myMinuteButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myMinuteButton.UseVisualStyleBackColor = true;
            this.myMinuteButton.Click += new System.EventHandler(this.myMinuteButton_Click);
            // 
            // myHour12Button
            // 
            this.myHour12Button.Location = new System.Drawing.Point(12, 233);
            this.myHour12Button.Name = "myHour12Button";
            this.myHour12Button.Size = new System.Drawing.Size(150, 23);
            this.myHour12Button.TabIndex = 8;
            this.myHour12Button.Text = "時(12時間) - hh";
            this.myHour12Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myHour12Button.UseVisualStyleBackColor = true;
            this.myHour12Button.Click += new System.EventHandler(this.myHour12Button_Click);
            // 
            // myIsoButton
            // 
            this.myIsoButton.Location = new System.Drawing.Point(168, 146);
            this.myIsoButton.Name = "myIsoButton";
            this.myIsoButton.Size = new System.Drawing.Size(150, 23);
            this.myIsoButton.TabIndex = 15;
            this.myIsoButton.Text = "ISO - ISO";
            this.myIsoButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myIsoButton.UseVisualStyleBackColor = true;
            this.myIsoButton.Click += new System.EventHandler(this.myIsoButton_Click);
            // 
            // mySizeButton
            // 
            this.mySizeButton.Location = new System.Drawing.Point(168, 117);
            this.mySizeButton.Name = "mySizeButton";
            this.mySizeButton.Size = new System.Drawing.Size(150, 23);
            this.mySizeButton.TabIndex = 14;
            this.mySizeButton.Text = "画像サイズ - SIZE";
            this.mySizeButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mySizeButton.UseVisualStyleBackColor = true;
            this.mySizeButton.Click += new System.EventHandler(this.mySizeButton_Click);
            // 
            // myModelButton
            // 
            this.myModelButton.Location = new System.Drawing.Point(168, 88);
            this.myModelButton.Name = "myModelButton";
            this.myModelButton.Size = new System.Drawing.Size(150, 23);
            this.myModelButton.TabIndex = 12;
            this.myModelButton.Text = "カメラ名 - MODEL";
            this.myModelButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myModelButton.UseVisualStyleBackColor = true;
            this.myModelButton.Click += new System.EventHandler(this.myModelButton_Click);
            // 
            // myMakerButton
            // 
            this.myMakerButton.Location = new System.Drawing.Point(168, 59);
            this.myMakerButton.Name = "myMakerButton";
            this.myMakerButton.Size = new System.Drawing.Size(150, 23);
            this.myMakerButton.TabIndex = 11;
            this.myMakerButton.Text = "カメラメーカ名 - MAKER";
            this.myMakerButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myMakerButton.UseVisualStyleBackColor = true;
            this.myMakerButton.Click += new System.EventHandler(this.myMakerButton_Click);
            // 
            // myOKButton
            // 
            this.myOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myOKButton.Location = new System.Drawing.Point(230, 358);
            this.myOKButton.Name = "myOKButton";
            this.myOKButton.Size = new System.Drawing.Size(88, 23);
            this.myOKButton.TabIndex = 19;
            this.myOKButton.Text = "OK(&O)";
            this.myOKButton.UseVisualStyleBackColor = true;
            this.myOKButton.Click += new System.EventHandler(this.myOKButton_Click);
            // 
            // myCancelButton
            // 
            this.myCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myCancelButton.Location = new System.Drawing.Point(136, 358);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(88, 23);
            this.myCancelButton.TabIndex = 18;
            this.myCancelButton.Text = "キャンセル(&C)";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.myCancelButton_Click);
            // 
            // myClearButton
            // 
            this.myClearButton.Location = new System.Drawing.Point(168, 291);
            this.myClearButton.Name = "myClearButton";
            this.myClearButton.Size = new System.Drawing.Size(150, 23);
            this.myClearButton.TabIndex = 16;
            this.myClearButton.Text = "クリア";
            this.myClearButton.UseVisualStyleBackColor = true;
            this.myClearButton.Click += new System.EventHandler(this.myClearButton_Click);
            // 
            // myEnabledToLowerExtensionCheckBox
            // 
            this.myEnabledToLowerExtensionCheckBox.AutoSize = true;
            this.myEnabledToLowerExtensionCheckBox.Location = new System.Drawing.Point(12, 329);
            this.myEnabledToLowerExtensionCheckBox.Name = "myEnabledToLowerExtensionCheckBox";
            this.myEnabledToLowerExtensionCheckBox.Size = new System.Drawing.Size(134, 16);
            this.myEnabledToLowerExtensionCheckBox.TabIndex = 20;
            this.myEnabledToLowerExtensionCheckBox.Text = "拡張子は小文字にする";
            this.myEnabledToLowerExtensionCheckBox.UseVisualStyleBackColor = true;
            // 
            // FileElementNameFormatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 396);
            this.ControlBox = false;
            this.Controls.Add(this.myEnabledToLowerExtensionCheckBox);
            this.Controls.Add(this.myClearButton);
            this.Controls.Add(this.myCancelButton);
            this.Controls.Add(this.myOKButton);
            this.Controls.Add(this.myIsoButton);
            this.Controls.Add(this.mySizeButton);
            this.Controls.Add(this.myModelButton);
            this.Controls.Add(this.myMakerButton);
            this.Controls.Add(this.mySecondButton);
            this.Controls.Add(this.myMinuteButton);
            this.Controls.Add(this.myHour12Button);
            this.Controls.Add(this.myHour24Button);
            this.Controls.Add(this.myWeekButton);
            this.Controls.Add(this.myDayButton);
            this.Controls.Add(this.myMonthButton);
            this.Controls.Add(this.myYear4DigitButton);
            this.Controls.Add(this.myYear2DigitButton);
            this.Controls.Add(this.myFormatFileNameTextBox);
            this.Controls.Add(this.myFormatedNameLabel);
            this.Controls.Add(this.label1);
            this.MaximumSize = new System.Drawing.Size(1200, 447);
            this.MinimumSize = new System.Drawing.Size(348, 51);
            this.Name = "FileElementNameFormatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "書式設定";
            this.Load += new System.EventHandler(this.FileElementNameFormatForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Internals
        /// <summary>
        /// Set once in the constructor; it chooses which format string the dialog loads and saves.
        /// </summary>
        private readonly bool _isTargetFile;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label myFormatedNameLabel;
        private System.Windows.Forms.TextBox myFormatFileNameTextBox;
        private System.Windows.Forms.Button myYear2DigitButton;
        private System.Windows.Forms.Button myYear4DigitButton;
        private System.Windows.Forms.Button myMonthButton;
        private System.Windows.Forms.Button myHour24Button;
        private System.Windows.Forms.Button myWeekButton;
        private System.Windows.Forms.Button myDayButton;
        private System.Windows.Forms.Button mySecondButton;
        private System.Windows.Forms.Button myMinuteButton;
        private System.Windows.Forms.Button myHour12Button;
        private System.Windows.Forms.Button myIsoButton;
        private System.Windows.Forms.Button mySizeButton;
        private System.Windows.Forms.Button myModelButton;
        private System.Windows.Forms.Button myMakerButton;
        private System.Windows.Forms.Button myOKButton;
        private System.Windows.Forms.Button myCancelButton;
        private System.Windows.Forms.Button myClearButton;
        private System.Windows.Forms.CheckBox myEnabledToLowerExtensionCheckBox;
        #endregion
    }
}
