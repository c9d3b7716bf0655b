/*
 * Shows a dialog for editing alarm settings held in a SettingData: a countdown alarm (minutes,
 * sound file, whether to bring the window forward) and four time-of-day alarms, each with an
 * enable flag, hour, minute and sound file. The caller fills the controls with InitializeBy, shows
 * the dialog, and on OK calls BuildData to write the edited values back into a SettingData. Every
 * "..." button goes through SelectFilePath, which changes its target text box only when a .wav
 * file is picked. OK and Cancel set DialogResult and close, so the caller can tell which one ended
 * the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velvotec.Libraries;
using Velvotec.Libraries.IO;
using Velvotec.Libraries.Data;

namespace Velvotec.Applications.OrderCalculator.Data
{
	public class AlarmSettingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Minimum is 1 and no Maximum is set, so the NumericUpDown default upper bound of 100
		/// applies; the code reads and writes it through Text rather than Value.
		/// </summary>
		private System.Windows.Forms.NumericUpDown myMinutesNumericUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox myTimerAlarmSoundFilePathTextBox;
		private System.Windows.Forms.Button myTimerAlarmFileSelectDialogButton;
		private System.Windows.Forms.Button myOKButton;
		private System.Windows.Forms.Button myCancelButton;
		private System.Windows.Forms.CheckBox myEnabledToFrontCheckBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown myZenbaYoritsukiMinuteNumericUpDown;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Hour boxes range 0–23 and minute boxes 0–59, and their Value settings are only defaults
		/// until InitializeBy runs.
		/// </summary>
		private System.Windows.Forms.NumericUpDown myZenbaYoritsukiHourNumericUpDown;
		private System.Windows.Forms.Button myZenbaYoritsukiFileSelectButton;
		private System.Windows.Forms.TextBox myZenbaYoritsukiSoundFilePathTextBox;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.NumericUpDown myGobaYoritsukiMinuteNumericUpDown;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown myGobaYoritsukiHourNumericUpDown;
		private System.Windows.Forms.Button myGobaYoritsukiSoundFilePathSelectButton;
		private System.Windows.Forms.TextBox myGobaYoritsukiAlarmFilePathTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown myZenBikeMinuteNumericUpDown;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown myZenBikeHourNumericUpDown;
		private System.Windows.Forms.Button myZenBikeSoundFilePathSelectButton;
		private System.Windows.Forms.TextBox myZenBikeSoundFilePathTextBox;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown myOoBikeMinuteNumericUpDown;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown myOoBikeHourNumericUpDown;
		private System.Windows.Forms.Button myOoBikeSoundFilePathSelectButton;
		private System.Windows.Forms.TextBox myOoBikeSoundFilePathTextBox;
		private System.Windows.Forms.CheckBox myOobikeCheckBox;
		private System.Windows.Forms.CheckBox myGobaYoritsukiCheckBox;
		private System.Windows.Forms.CheckBox myZenbikeCheckBox;
		private System.Windows.Forms.CheckBox myZenbaYoritsukiCheckBox;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Until InitializeBy is called, the controls hold the designer defaults set in
		/// InitializeComponent.
		/// </summary>
		public AlarmSettingForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmSettingForm));
			this.label1 = new System.Windows.Forms.Label();
			this.myMinutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.myTimerAlarmSoundFilePathTextBox = new System.Windows.Forms.TextBox();
			this.myTimerAlarmFileSelectDialogButton = new System.Windows.Forms.Button();
			this.myOKButton = new System.Windows.Forms.Button();
			this.myCancelButton = new System.Windows.Forms.Button();
			this.myEnabledToFrontCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label13 = new System.Windows.Forms.Label();
			this.myOoBikeMinuteNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.myOoBikeHourNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.myOoBikeSoundFilePathSelectButton = new System.Windows.Forms.Button();
			this.myOoBikeSoundFilePathTextBox = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.myGobaYoritsukiMinuteNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.myGobaYoritsukiHourNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.myGobaYoritsukiSoundFilePathSelectButton = new System.Windows.Forms.Button();
			this.myGobaYoritsukiAlarmFilePathTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.myZenBikeMinuteNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.myZenBikeHourNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.myZenBikeSoundFilePathSelectButton = new System.Windows.Forms.Button();
			this.myZenBikeSoundFilePathTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.myZenbaYoritsukiMinuteNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.myZenbaYoritsukiHourNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.myZenbaYoritsukiFileSelectButton = new System.Windows.Forms.Button();
			this.myZenbaYoritsukiSoundFilePathTextBox = new System.Windows.Forms.TextBox();
			this.myZenbaYoritsukiCheckBox = new System.Windows.Forms.CheckBox();
			this.myZenbikeCheckBox = new System.Windows.Forms.CheckBox();
			this.myGobaYoritsukiCheckBox = new System.Windows.Forms.CheckBox();
			this.myOobikeCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.myMinutesNumericUpDown)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myOoBikeMinuteNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myOoBikeHourNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myGobaYoritsukiMinuteNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myGobaYoritsukiHourNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenBikeMinuteNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenBikeHourNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenbaYoritsukiMinuteNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenbaYoritsukiHourNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(122, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "タイマーアラーム残り時間";
			// 
			// myMinutesNumericUpDown
			// 
			this.myMinutesNumericUpDown.Location = new System.Drawing.Point(15, 29);
			this.myMinutesNumericUpDown.Minimum = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			this.myMinutesNumericUpDown.Name = "myMinutesNumericUpDown";
			this.myMinutesNumericUpDown.Size = new System.Drawing.Size(61, 19);
			this.myMinutesNumericUpDown.TabIndex = 1;
			this.myMinutesNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.myMinutesNumericUpDown.Value = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(82, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "分";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 55);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(143, 12);
			this.label3.TabIndex = 3;
			this.label3.Text = "タイマーアラーム音ファイルパス";
			// 
			// myTimerAlarmSoundFilePathTextBox
			// 
			this.myTimerAlarmSoundFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.myTimerAlarmSoundFilePathTextBox.Location = new System.Drawing.Point(18, 71);
			this.myTimerAlarmSoundFilePathTextBox.Name = "myTimerAlarmSoundFilePathTextBox";
			this.myTimerAlarmSoundFilePathTextBox.Size = new System.Drawing.Size(343, 19);
			this.myTimerAlarmSoundFilePathTextBox.TabIndex = 2;
			// 
			// myTimerAlarmFileSelectDialogButton
			// 
			this.myTimerAlarmFileSelectDialogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.myTimerAlarmFileSelectDialogButton.Location = new System.Drawing.Point(367, 71);
			this.myTimerAlarmFileSelectDialogButton.Name = "myTimerAlarmFileSelectDialogButton";
			this.myTimerAlarmFileSelectDialogButton.Size = new System.Drawing.Size(30, 23);
			this.myTimerAlarmFileSelectDialogButton.TabIndex = 3;
			this.myTimerAlarmFileSelectDialogButton.Text = "...";
			this.myTimerAlarmFileSelectDialogButton.UseVisualStyleBackColor = true;
			this.myTimerAlarmFileSelectDialogButton.Click += new System.EventHandler(this.myFileSelectDialogButton_Click);
			// 
			// myOKButton
			// 
			this.myOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.myOKButton.Location = new System.Drawing.Point(307, 384);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new System.Drawing.Size(75, 23);
			this.myOKButton.TabIndex = 27;
			this.myOKButton.Text = "&OK";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.myOKButton.Click += new System.EventHandler(this.myOKButton_Click);
			// 
			// myCancelButton
			// 
			this.myCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.myCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.myCancelButton.Location = new System.Drawing.Point(226, 384);
			this.myCancelButton.Name = "myCancelButton";
			this.myCancelButton.Size = new System.Drawing.Size(75, 23);
			this.myCancelButton.TabIndex = 26;
			this.myCancelButton.Text = "&Cancel";
			this.myCancelButton.UseVisualStyleBackColor = true;
			this.myCancelButton.Click += new System.EventHandler(this.myCancelButton_Click);
			// 
			// myEnabledToFrontCheckBox
			// 
			this.myEnabledToFrontCheckBox.AutoSize = true;
			this.myEnabledToFrontCheckBox.Location = new System.Drawing.Point(18, 97);
			this.myEnabledToFrontCheckBox.Name = "myEnabledToFrontCheckBox";
			this.myEnabledToFrontCheckBox.Size = new System.Drawing.Size(220, 16);
			this.myEnabledToFrontCheckBox.TabIndex = 4;
			this.myEnabledToFrontCheckBox.Text = "時間になったらウィンドウを前面に表示する";
			this.myEnabledToFrontCheckBox.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.myOobikeCheckBox);
			this.groupBox1.Controls.Add(this.myGobaYoritsukiCheckBox);
			this.groupBox1.Controls.Add(this.myZenbikeCheckBox);
			this.groupBox1.Controls.Add(this.myZenbaYoritsukiCheckBox);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.myOoBikeMinuteNumericUpDown);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.myOoBikeHourNumericUpDown);
			this.groupBox1.Controls.Add(this.myOoBikeSoundFilePathSelectButton);
			this.groupBox1.Controls.Add(this.myOoBikeSoundFilePathTextBox);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.myGobaYoritsukiMinuteNumericUpDown);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.myGobaYoritsukiHourNumericUpDown);
			this.groupBox1.Controls.Add(this.myGobaYoritsukiSoundFilePathSelectButton);
			this.groupBox1.Controls.Add(this.myGobaYoritsukiAlarmFilePathTextBox);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.myZenBikeMinuteNumericUpDown);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.myZenBikeHourNumericUpDown);
			this.groupBox1.Controls.Add(this.myZenBikeSoundFilePathSelectButton);
			this.groupBox1.Controls.Add(this.myZenBikeSoundFilePathTextBox);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.myZenbaYoritsukiMinuteNumericUpDown);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.myZenbaYoritsukiHourNumericUpDown);
			this.groupBox1.Controls.Add(this.myZenbaYoritsukiFileSelectButton);
			this.groupBox1.Controls.Add(this.myZenbaYoritsukiSoundFilePathTextBox);
			this.groupBox1.Location = new System.Drawing.Point(4, 130);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(403, 247);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "寄りつき・引け";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(243, 185);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(17, 12);
			this.label13.TabIndex = 33;
			this.label13.Text = "分";
			// 
			// myOoBikeMinuteNumericUpDown
			// 
			this.myOoBikeMinuteNumericUpDown.Location = new System.Drawing.Point(187, 183);
			this.myOoBikeMinuteNumericUpDown.Maximum = new System.Decimal(new int[] {
            59,
            0,
            0,
            0});
			this.myOoBikeMinuteNumericUpDown.Name = "myOoBikeMinuteNumericUpDown";
			this.myOoBikeMinuteNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myOoBikeMinuteNumericUpDown.TabIndex = 23;
			this.myOoBikeMinuteNumericUpDown.Value = new System.Decimal(new int[] {
            55,
            0,
            0,
            0});
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(164, 185);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(17, 12);
			this.label14.TabIndex = 31;
			this.label14.Text = "時";
			// 
			// myOoBikeHourNumericUpDown
			// 
			this.myOoBikeHourNumericUpDown.Location = new System.Drawing.Point(108, 183);
			this.myOoBikeHourNumericUpDown.Maximum = new System.Decimal(new int[] {
            23,
            0,
            0,
            0});
			this.myOoBikeHourNumericUpDown.Name = "myOoBikeHourNumericUpDown";
			this.myOoBikeHourNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myOoBikeHourNumericUpDown.TabIndex = 22;
			this.myOoBikeHourNumericUpDown.Value = new System.Decimal(new int[] {
            14,
            0,
            0,
            0});
			// 
			// myOoBikeSoundFilePathSelectButton
			// 
			this.myOoBikeSoundFilePathSelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.myOoBikeSoundFilePathSelectButton.Location = new System.Drawing.Point(365, 206);
			this.myOoBikeSoundFilePathSelectButton.Name = "myOoBikeSoundFilePathSelectButton";
			this.myOoBikeSoundFilePathSelectButton.Size = new System.Drawing.Size(30, 23);
			this.myOoBikeSoundFilePathSelectButton.TabIndex = 25;
			this.myOoBikeSoundFilePathSelectButton.Text = "...";
			this.myOoBikeSoundFilePathSelectButton.UseVisualStyleBackColor = true;
			this.myOoBikeSoundFilePathSelectButton.Click += new System.EventHandler(this.myOoBikeSoundFilePathSelectButton_Click);
			// 
			// myOoBikeSoundFilePathTextBox
			// 
			this.myOoBikeSoundFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.myOoBikeSoundFilePathTextBox.Location = new System.Drawing.Point(14, 208);
			this.myOoBikeSoundFilePathTextBox.Name = "myOoBikeSoundFilePathTextBox";
			this.myOoBikeSoundFilePathTextBox.Size = new System.Drawing.Size(345, 19);
			this.myOoBikeSoundFilePathTextBox.TabIndex = 24;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(243, 131);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(17, 12);
			this.label10.TabIndex = 26;
			this.label10.Text = "分";
			// 
			// myGobaYoritsukiMinuteNumericUpDown
			// 
			this.myGobaYoritsukiMinuteNumericUpDown.Location = new System.Drawing.Point(187, 129);
			this.myGobaYoritsukiMinuteNumericUpDown.Maximum = new System.Decimal(new int[] {
            59,
            0,
            0,
            0});
			this.myGobaYoritsukiMinuteNumericUpDown.Name = "myGobaYoritsukiMinuteNumericUpDown";
			this.myGobaYoritsukiMinuteNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myGobaYoritsukiMinuteNumericUpDown.TabIndex = 18;
			this.myGobaYoritsukiMinuteNumericUpDown.Value = new System.Decimal(new int[] {
            25,
            0,
            0,
            0});
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(164, 131);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(17, 12);
			this.label11.TabIndex = 24;
			this.label11.Text = "時";
			// 
			// myGobaYoritsukiHourNumericUpDown
			// 
			this.myGobaYoritsukiHourNumericUpDown.Location = new System.Drawing.Point(108, 129);
			this.myGobaYoritsukiHourNumericUpDown.Maximum = new System.Decimal(new int[] {
            23,
            0,
            0,
            0});
			this.myGobaYoritsukiHourNumericUpDown.Name = "myGobaYoritsukiHourNumericUpDown";
			this.myGobaYoritsukiHourNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myGobaYoritsukiHourNumericUpDown.TabIndex = 17;
			this.myGobaYoritsukiHourNumericUpDown.Value = new System.Decimal(new int[] {
            12,
            0,
            0,
            0});
			// 
			// myGobaYoritsukiSoundFilePathSelectButton
			// 
			this.myGobaYoritsukiSoundFilePathSelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.myGobaYoritsukiSoundFilePathSelectButton.Location = new System.Drawing.Point(363, 152);
			this.myGobaYoritsukiSoundFilePathSelectButton.Name = "myGobaYoritsukiSoundFilePathSelectButton";
			this.myGobaYoritsukiSoundFilePathSelectButton.Size = new System.Drawing.Size(30, 23);
			this.myGobaYoritsukiSoundFilePathSelectButton.TabIndex = 20;
			this.myGobaYoritsukiSoundFilePathSelectButton.Text = "...";
			this.myGobaYoritsukiSoundFilePathSelectButton.UseVisualStyleBackColor = true;
			this.myGobaYoritsukiSoundFilePathSelectButton.Click += new System.EventHandler(this.myGobaYoritsukiSoundFilePathSelectButton_Click);
			// 
			// myGobaYoritsukiAlarmFilePathTextBox
			// 
			this.myGobaYoritsukiAlarmFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.myGobaYoritsukiAlarmFilePathTextBox.Location = new System.Drawing.Point(14, 154);
			this.myGobaYoritsukiAlarmFilePathTextBox.Name = "myGobaYoritsukiAlarmFilePathTextBox";
			this.myGobaYoritsukiAlarmFilePathTextBox.Size = new System.Drawing.Size(345, 19);
			this.myGobaYoritsukiAlarmFilePathTextBox.TabIndex = 19;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(243, 82);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(17, 12);
			this.label7.TabIndex = 19;
			this.label7.Text = "分";
			// 
			// myZenBikeMinuteNumericUpDown
			// 
			this.myZenBikeMinuteNumericUpDown.Location = new System.Drawing.Point(187, 80);
			this.myZenBikeMinuteNumericUpDown.Maximum = new System.Decimal(new int[] {
            59,
            0,
            0,
            0});
			this.myZenBikeMinuteNumericUpDown.Name = "myZenBikeMinuteNumericUpDown";
			this.myZenBikeMinuteNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myZenBikeMinuteNumericUpDown.TabIndex = 13;
			this.myZenBikeMinuteNumericUpDown.Value = new System.Decimal(new int[] {
            55,
            0,
            0,
            0});
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(164, 82);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(17, 12);
			this.label8.TabIndex = 17;
			this.label8.Text = "時";
			// 
			// myZenBikeHourNumericUpDown
			// 
			this.myZenBikeHourNumericUpDown.Location = new System.Drawing.Point(108, 80);
			this.myZenBikeHourNumericUpDown.Maximum = new System.Decimal(new int[] {
            23,
            0,
            0,
            0});
			this.myZenBikeHourNumericUpDown.Name = "myZenBikeHourNumericUpDown";
			this.myZenBikeHourNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myZenBikeHourNumericUpDown.TabIndex = 12;
			this.myZenBikeHourNumericUpDown.Value = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// myZenBikeSoundFilePathSelectButton
			// 
			this.myZenBikeSoundFilePathSelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.myZenBikeSoundFilePathSelectButton.Location = new System.Drawing.Point(365, 103);
			this.myZenBikeSoundFilePathSelectButton.Name = "myZenBikeSoundFilePathSelectButton";
			this.myZenBikeSoundFilePathSelectButton.Size = new System.Drawing.Size(30, 23);
			this.myZenBikeSoundFilePathSelectButton.TabIndex = 15;
			this.myZenBikeSoundFilePathSelectButton.Text = "...";
			this.myZenBikeSoundFilePathSelectButton.UseVisualStyleBackColor = true;
			this.myZenBikeSoundFilePathSelectButton.Click += new System.EventHandler(this.myZenBikeSoundFilePathSelectButton_Click);
			// 
			// myZenBikeSoundFilePathTextBox
			// 
			this.myZenBikeSoundFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.myZenBikeSoundFilePathTextBox.Location = new System.Drawing.Point(15, 103);
			this.myZenBikeSoundFilePathTextBox.Name = "myZenBikeSoundFilePathTextBox";
			this.myZenBikeSoundFilePathTextBox.Size = new System.Drawing.Size(345, 19);
			this.myZenBikeSoundFilePathTextBox.TabIndex = 14;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(243, 29);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(17, 12);
			this.label6.TabIndex = 12;
			this.label6.Text = "分";
			// 
			// myZenbaYoritsukiMinuteNumericUpDown
			// 
			this.myZenbaYoritsukiMinuteNumericUpDown.Location = new System.Drawing.Point(187, 27);
			this.myZenbaYoritsukiMinuteNumericUpDown.Maximum = new System.Decimal(new int[] {
            59,
            0,
            0,
            0});
			this.myZenbaYoritsukiMinuteNumericUpDown.Name = "myZenbaYoritsukiMinuteNumericUpDown";
			this.myZenbaYoritsukiMinuteNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myZenbaYoritsukiMinuteNumericUpDown.TabIndex = 8;
			this.myZenbaYoritsukiMinuteNumericUpDown.Value = new System.Decimal(new int[] {
            55,
            0,
            0,
            0});
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(164, 29);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17, 12);
			this.label5.TabIndex = 10;
			this.label5.Text = "時";
			// 
			// myZenbaYoritsukiHourNumericUpDown
			// 
			this.myZenbaYoritsukiHourNumericUpDown.Location = new System.Drawing.Point(108, 27);
			this.myZenbaYoritsukiHourNumericUpDown.Maximum = new System.Decimal(new int[] {
            23,
            0,
            0,
            0});
			this.myZenbaYoritsukiHourNumericUpDown.Name = "myZenbaYoritsukiHourNumericUpDown";
			this.myZenbaYoritsukiHourNumericUpDown.Size = new System.Drawing.Size(50, 19);
			this.myZenbaYoritsukiHourNumericUpDown.TabIndex = 7;
			this.myZenbaYoritsukiHourNumericUpDown.Value = new System.Decimal(new int[] {
            8,
            0,
            0,
            0});
			// 
			// myZenbaYoritsukiFileSelectButton
			// 
			this.myZenbaYoritsukiFileSelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.myZenbaYoritsukiFileSelectButton.Location = new System.Drawing.Point(365, 52);
			this.myZenbaYoritsukiFileSelectButton.Name = "myZenbaYoritsukiFileSelectButton";
			this.myZenbaYoritsukiFileSelectButton.Size = new System.Drawing.Size(30, 23);
			this.myZenbaYoritsukiFileSelectButton.TabIndex = 10;
			this.myZenbaYoritsukiFileSelectButton.Text = "...";
			this.myZenbaYoritsukiFileSelectButton.UseVisualStyleBackColor = true;
			this.myZenbaYoritsukiFileSelectButton.Click += new System.EventHandler(this.button1_Click);
			// 
			// myZenbaYoritsukiSoundFilePathTextBox
			// 
			this.myZenbaYoritsukiSoundFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.myZenbaYoritsukiSoundFilePathTextBox.Location = new System.Drawing.Point(14, 52);
			this.myZenbaYoritsukiSoundFilePathTextBox.Name = "myZenbaYoritsukiSoundFilePathTextBox";
			this.myZenbaYoritsukiSoundFilePathTextBox.Size = new System.Drawing.Size(345, 19);
			this.myZenbaYoritsukiSoundFilePathTextBox.TabIndex = 9;
			// 
			// myZenbaYoritsukiCheckBox
			// 
			this.myZenbaYoritsukiCheckBox.AutoSize = true;
			this.myZenbaYoritsukiCheckBox.Location = new System.Drawing.Point(15, 30);
			this.myZenbaYoritsukiCheckBox.Name = "myZenbaYoritsukiCheckBox";
			this.myZenbaYoritsukiCheckBox.Size = new System.Drawing.Size(81, 16);
			this.myZenbaYoritsukiCheckBox.TabIndex = 6;
			this.myZenbaYoritsukiCheckBox.Text = "前場寄付き";
			this.myZenbaYoritsukiCheckBox.UseVisualStyleBackColor = true;
			// 
			// myZenbikeCheckBox
			// 
			this.myZenbikeCheckBox.AutoSize = true;
			this.myZenbikeCheckBox.Location = new System.Drawing.Point(15, 82);
			this.myZenbikeCheckBox.Name = "myZenbikeCheckBox";
			this.myZenbikeCheckBox.Size = new System.Drawing.Size(58, 16);
			this.myZenbikeCheckBox.TabIndex = 11;
			this.myZenbikeCheckBox.Text = "前引け";
			this.myZenbikeCheckBox.UseVisualStyleBackColor = true;
			// 
			// myGobaYoritsukiCheckBox
			// 
			this.myGobaYoritsukiCheckBox.AutoSize = true;
			this.myGobaYoritsukiCheckBox.Location = new System.Drawing.Point(15, 131);
			this.myGobaYoritsukiCheckBox.Name = "myGobaYoritsukiCheckBox";
			this.myGobaYoritsukiCheckBox.Size = new System.Drawing.Size(81, 16);
			this.myGobaYoritsukiCheckBox.TabIndex = 16;
			this.myGobaYoritsukiCheckBox.Text = "後場寄付き";
			this.myGobaYoritsukiCheckBox.UseVisualStyleBackColor = true;
			// 
			// myOobikeCheckBox
			// 
			this.myOobikeCheckBox.AutoSize = true;
			this.myOobikeCheckBox.Location = new System.Drawing.Point(15, 185);
			this.myOobikeCheckBox.Name = "myOobikeCheckBox";
			this.myOobikeCheckBox.Size = new System.Drawing.Size(58, 16);
			this.myOobikeCheckBox.TabIndex = 21;
			this.myOobikeCheckBox.Text = "大引け";
			this.myOobikeCheckBox.UseVisualStyleBackColor = true;
			// 
			// AlarmSettingForm
			// 
			this.AcceptButton = this.myOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.myCancelButton;
			this.ClientSize = new System.Drawing.Size(410, 419);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.myEnabledToFrontCheckBox);
			this.Controls.Add(this.myCancelButton);
			this.Controls.Add(this.myOKButton);
			this.Controls.Add(this.myTimerAlarmFileSelectDialogButton);
			this.Controls.Add(this.myTimerAlarmSoundFilePathTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.myMinutesNumericUpDown);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(300, 195);
			this.Name = "AlarmSettingForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "アラーム設定";
			((System.ComponentModel.ISupportInitialize)(this.myMinutesNumericUpDown)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myOoBikeMinuteNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myOoBikeHourNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myGobaYoritsukiMinuteNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myGobaYoritsukiHourNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenBikeMinuteNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenBikeHourNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenbaYoritsukiMinuteNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myZenbaYoritsukiHourNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Copies every field of aData into its control; nothing here validates the data.
		/// </summary>
		public void InitializeBy(SettingData aData)
		{
			// The int cast truncates, so a 90.5-minute span shows as "90".
			myMinutesNumericUpDown.Text = ((int)aData.AlarmTimeSpan.TotalMinutes).ToString();
			myTimerAlarmSoundFilePathTextBox.Text = (string)aData.AlarmFile;
			myEnabledToFrontCheckBox.Checked = aData.EnabledWindowMoveToFrontByAlarm;

			myZenbaYoritsukiCheckBox.Checked = aData.EnabledZenbaYoritsukiAlarm;
			// Assigning Value throws ArgumentOutOfRangeException when a stored hour is outside
			// 0–23 or a minute is outside 0–59, because the Maximum values are set in
			// InitializeComponent.
			myZenbaYoritsukiHourNumericUpDown.Value = aData.ZenbaYoritsukiAlarmHour;
			myZenbaYoritsukiMinuteNumericUpDown.Value = aData.ZenbaYoritsukiMinutes;
			// Reads FullName, so each of the four alarm file properties must be non-null here.
			myZenbaYoritsukiSoundFilePathTextBox.Text = aData.ZenbaYoritsukiAlarmFile.FullName;

			myZenbikeCheckBox.Checked = aData.EnabledZenbikeAlarm;
			myZenBikeHourNumericUpDown.Value = aData.ZenbikeAlarmHour;
			myZenBikeMinuteNumericUpDown.Value = aData.ZenbikeAlarmMinutes;
			myZenBikeSoundFilePathTextBox.Text = aData.ZenbikeAlarmFile.FullName;

			myGobaYoritsukiCheckBox.Checked = aData.EnabledGobaYoritsukiAlarm;
			myGobaYoritsukiHourNumericUpDown.Value = aData.GobaYoritsukiAlarmHour;
			myGobaYoritsukiMinuteNumericUpDown.Value = aData.GobaYoritsukiMinutes;
			myGobaYoritsukiAlarmFilePathTextBox.Text = aData.GobaYoritsukiAlarmFile.FullName;

			myOobikeCheckBox.Checked = aData.EnabledOobikeAlarm;
			myOoBikeHourNumericUpDown.Value = aData.OobikeAlarmHour;
			myOoBikeMinuteNumericUpDown.Value = aData.OobikeAlarmMinutes;
			myOoBikeSoundFilePathTextBox.Text = aData.OobikeAlarmFile.FullName;
		}

		/// <summary>
		/// Writes into the same SettingData instance it is given and returns that instance, so the
		/// caller's object is changed even if the return value is ignored.
		/// </summary>
		public SettingData BuildData(SettingData aData)
		{
			// Parses the box's Text, so "15" becomes a 15-minute TimeSpan; text that is not a
			// number makes Convert.ToInt32 throw FormatException.
			aData.AlarmTimeSpan = TimeSpan.FromMinutes(Convert.ToInt32(myMinutesNumericUpDown.Text));
			// The countdown alarm file comes from an explicit cast on the path string, while the
			// four timed alarms below build File objects with the constructor.
			aData.AlarmFile = (Velvotec.Libraries.IO.File)myTimerAlarmSoundFilePathTextBox.Text;
			aData.EnabledWindowMoveToFrontByAlarm = myEnabledToFrontCheckBox.Checked;

			aData.EnabledZenbaYoritsukiAlarm	= myZenbaYoritsukiCheckBox.Checked;
			// The decimal-to-int cast is exact here because these boxes keep the default of zero
			// decimal places.
			aData.ZenbaYoritsukiAlarmHour		= (int)myZenbaYoritsukiHourNumericUpDown.Value;
			aData.ZenbaYoritsukiMinutes			= (int)myZenbaYoritsukiMinuteNumericUpDown.Value;
			aData.ZenbaYoritsukiAlarmFile		= new Velvotec.Libraries.IO.File(myZenbaYoritsukiSoundFilePathTextBox.Text);

			aData.EnabledZenbikeAlarm			= myZenbikeCheckBox.Checked;
			aData.ZenbikeAlarmHour				= (int)myZenBikeHourNumericUpDown.Value;
			aData.ZenbikeAlarmMinutes			= (int)myZenBikeMinuteNumericUpDown.Value;
			aData.ZenbikeAlarmFile				= new Velvotec.Libraries.IO.File(myZenBikeSoundFilePathTextBox.Text);

			aData.EnabledGobaYoritsukiAlarm		= myGobaYoritsukiCheckBox.Checked;
			aData.GobaYoritsukiAlarmHour		= (int)myGobaYoritsukiHourNumericUpDown.Value;
			aData.GobaYoritsukiMinutes			= (int)myGobaYoritsukiMinuteNumericUpDown.Value;
			aData.GobaYoritsukiAlarmFile		= new Velvotec.Libraries.IO.File(myGobaYoritsukiAlarmFilePathTextBox.Text);

			aData.EnabledOobikeAlarm			= myOobikeCheckBox.Checked;
			aData.OobikeAlarmHour				= (int)myOoBikeHourNumericUpDown.Value;
			aData.OobikeAlarmMinutes			= (int)myOoBikeMinuteNumericUpDown.Value;
			aData.OobikeAlarmFile				= new Velvotec.Libraries.IO.File(myOoBikeSoundFilePathTextBox.Text);

			return aData;
		}

		private void myCancelButton_Click(object sender, System.EventArgs e)
		{
			// The designer already gives this button DialogResult.Cancel and makes it the form's
			// CancelButton, so Esc ends the dialog the same way.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void myOKButton_Click(object sender, System.EventArgs e)
		{
			// ShowDialog returns OK to the caller, which then decides whether to call BuildData;
			// no input is checked before closing.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void myFileSelectDialogButton_Click(object sender, System.EventArgs e)
		{
			SelectFilePath(myTimerAlarmSoundFilePathTextBox);
		}

		/// <summary>
		/// Wired to myZenbaYoritsukiFileSelectButton in InitializeComponent.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			SelectFilePath(myZenbaYoritsukiSoundFilePathTextBox);
		}

		/// <summary>
		/// Opens a fresh OpenFileDialog limited to *.wav with an empty FileName, so the current
		/// path is not pre-filled.
		/// </summary>
		private void SelectFilePath(TextBox aTargetTextBox)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.FileName = "";
			openFileDialog.Filter = "音声ファイル(*.wav)|*.wav";

			DialogResult openFileDialogResult = openFileDialog.ShowDialog();
			// On Cancel the target text box keeps its previous path.
			if (openFileDialogResult == DialogResult.OK)
			{
				aTargetTextBox.Text = openFileDialog.FileName;
			}
		}

		private void myZenBikeSoundFilePathSelectButton_Click(object sender, System.EventArgs e)
		{
			SelectFilePath(myZenBikeSoundFilePathTextBox);
		}

		private void myGobaYoritsukiSoundFilePathSelectButton_Click(object sender, System.EventArgs e)
		{
			SelectFilePath(myGobaYoritsukiAlarmFilePathTextBox);
		}

		private void myOoBikeSoundFilePathSelectButton_Click(object sender, System.EventArgs e)
		{
			SelectFilePath(myOoBikeSoundFilePathTextBox);
		}
	}
}
