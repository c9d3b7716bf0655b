namespace Velvotec.Applications.Camport.UI
{
    partial class ProcessingAfterSettingForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.myEnabledOpenFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.myEnabledDeleteEmptyFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.myOKButton = new System.Windows.Forms.Button();
            this.myCancelButton = new System.Windows.Forms.Button();
            this.myEnabledPlaySoundCheckBox = new System.Windows.Forms.CheckBox();
            this.mySoundFilePathTextBox = new System.Windows.Forms.TextBox();
            this.mySoundFileSelectButton = new System.Windows.Forms.Button();
            this.myPlaySoundButton = new System.Windows.Forms.Button();
            this.myEnabledAutoCloseCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // myEnabledOpenFolderCheckBox
            // 
            this.myEnabledOpenFolderCheckBox.AutoSize = true;
            this.myEnabledOpenFolderCheckBox.Location = new System.Drawing.Point(12, 25);
            this.myEnabledOpenFolderCheckBox.Name = "myEnabledOpenFolderCheckBox";
            this.myEnabledOpenFolderCheckBox.Size = new System.Drawing.Size(145, 16);
            this.myEnabledOpenFolderCheckBox.TabIndex = 0;
            this.myEnabledOpenFolderCheckBox.Text = "コピー、移動フォルダを開く";
            this.myEnabledOpenFolderCheckBox.UseVisualStyleBackColor = true;
            // 
            // myEnabledDeleteEmptyFolderCheckBox
            // 
            this.myEnabledDeleteEmptyFolderCheckBox.AutoSize = true;
            this.myEnabledDeleteEmptyFolderCheckBox.Enabled = false;
            this.myEnabledDeleteEmptyFolderCheckBox.Location = new System.Drawing.Point(12, 47);
            this.myEnabledDeleteEmptyFolderCheckBox.Name = "myEnabledDeleteEmptyFolderCheckBox";
            this.myEnabledDeleteEmptyFolderCheckBox.Size = new System.Drawing.Size(180, 16);
            this.myEnabledDeleteEmptyFolderCheckBox.TabIndex = 1;
            this.myEnabledDeleteEmptyFolderCheckBox.Text = "元フォルダの空フォルダを削除する";
            this.myEnabledDeleteEmptyFolderCheckBox.UseVisualStyleBackColor = true;
            // 
            // myOKButton
            // 
            this.myOKButton.Location = new System.Drawing.Point(303, 144);
            this.myOKButton.Name = "myOKButton";
            this.myOKButton.Size = new System.Drawing.Size(75, 23);
            this.myOKButton.TabIndex = 3;
            this.myOKButton.Text = "OK(&O)";
            this.myOKButton.UseVisualStyleBackColor = true;
            this.myOKButton.Click += new System.EventHandler(this.mySaveButton_Click);
            // 
            // myCancelButton
            // 
            this.myCancelButton.Location = new System.Drawing.Point(207, 144);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(87, 23);
            this.myCancelButton.TabIndex = 4;
            this.myCancelButton.Text = "キャンセル(&C)";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.myCancelButton_Click);
            // 
            // myEnabledPlaySoundCheckBox
            // 
            this.myEnabledPlaySoundCheckBox.AutoSize = true;
            this.myEnabledPlaySoundCheckBox.Location = new System.Drawing.Point(12, 69);
            this.myEnabledPlaySoundCheckBox.Name = "myEnabledPlaySoundCheckBox";
            this.myEnabledPlaySoundCheckBox.Size = new System.Drawing.Size(100, 16);
            this.myEnabledPlaySoundCheckBox.TabIndex = 5;
            this.myEnabledPlaySoundCheckBox.Text = "サウンドを鳴らす";
            this.myEnabledPlaySoundCheckBox.UseVisualStyleBackColor = true;
            // 
            // mySoundFilePathTextBox
            // 
            this.mySoundFilePathTextBox.Location = new System.Drawing.Point(12, 91);
            this.mySoundFilePathTextBox.Name = "mySoundFilePathTextBox";
            this.mySoundFilePathTextBox.Size = new System.Drawing.Size(201, 19);
            this.mySoundFilePathTextBox.TabIndex = 6;
            // 
            // mySoundFileSelectButton
            // 
            this.mySoundFileSelectButton.Location = new System.Drawing.Point(300, 87);
            this.mySoundFileSelectButton.Name = "mySoundFileSelectButton";
            this.mySoundFileSelectButton.Size = new System.Drawing.Size(75, 23);
            this.mySoundFileSelectButton.TabIndex = 7;
            this.mySoundFileSelectButton.Text = "選択";
            this.mySoundFileSelectButton.UseVisualStyleBackColor = true;
            this.mySoundFileSelectButton.Click += new System.EventHandler(this.mySoundFileSelectButton_Click);
            // 
            // myPlaySoundButton
            // 
            this.myPlaySoundButton.Location = new System.Drawing.Point(219, 87);
            this.myPlaySoundButton.Name = "myPlaySoundButton";
            this.myPlaySoundButton.Size = new System.Drawing.Size(75, 23);
            this.myPlaySoundButton.TabIndex = 8;
            this.myPlaySoundButton.Text = "再生";
            this.myPlaySoundButton.UseVisualStyleBackColor = true;
            this.myPlaySoundButton.Click += new System.EventHandler(this.myPlaySoundButton_Click);
            // 
            // myEnabledAutoCloseCheckBox
            // 
            this.myEnabledAutoCloseCheckBox.AutoSize = true;
            this.myEnabledAutoCloseCheckBox.Location = new System.Drawing.Point(12, 116);
            this.myEnabledAutoCloseCheckBox.Name = "myEnabledAutoCloseCheckBox";
            this.myEnabledAutoCloseCheckBox.Size = new System.Drawing.Size(91, 16);
            this.myEnabledAutoCloseCheckBox.TabIndex = 9;
            this.myEnabledAutoCloseCheckBox.Text = "自動終了する";
            this.myEnabledAutoCloseCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProcessingAfterSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 173);
            this.ControlBox = false;
            this.Controls.Add(this.myEnabledAutoCloseCheckBox);
            this.Controls.Add(this.myPlaySoundButton);
            this.Controls.Add(this.mySoundFileSelectButton);
            this.Controls.Add(this.mySoundFilePathTextBox);
            this.Controls.Add(this.myEnabledPlaySoundCheckBox);
            this.Controls.Add(this.myCancelButton);
            this.Controls.Add(this.myOKButton);
            this.Controls.Add(this.myEnabledDeleteEmptyFolderCheckBox);
            this.Controls.Add(this.myEnabledOpenFolderCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ProcessingAfterSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "振り分け後の処理設定";
            this.Load += new System.EventHandler(this.ProcessingAfterSettingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox myEnabledOpenFolderCheckBox;
        private System.Windows.Forms.CheckBox myEnabledDeleteEmptyFolderCheckBox;
        private System.Windows.Forms.Button myOKButton;
        private System.Windows.Forms.Button myCancelButton;
        private System.Windows.Forms.CheckBox myEnabledPlaySoundCheckBox;
        private System.Windows.Forms.TextBox mySoundFilePathTextBox;
        private System.Windows.Forms.Button mySoundFileSelectButton;
        private System.Windows.Forms.Button myPlaySoundButton;
        private System.Windows.Forms.CheckBox myEnabledAutoCloseCheckBox;
    }
}
