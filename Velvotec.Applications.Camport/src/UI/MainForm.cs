/*
 * Main window of a tool that collects files with chosen extensions from a source folder tree and
 * copies or moves them into a destination folder, under names and subfolders built from format
 * strings. The constructor loads the shared settings into the controls and then wires change
 * handlers that write each edit straight back to those settings. Execute runs the whole job on the
 * UI thread. It pumps messages with Application.DoEvents so that the cancel button can set a flag,
 * which the search and copy loops check between steps. FindCard and removable-drive events point
 * the source box at a DCIM folder on a card and briefly highlight it from a worker.
 */
#region
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velvotec.Applications.Camport;
using Velvotec.Applications.Camport.Data;
using Velvotec.Libraries;
using Velvotec.Libraries.IO;
using Velvotec.Libraries.Media;
using Velvotec.Libraries.Runtimes;
using Velvotec.Libraries.Threading;
using Velvotec.Libraries.UI;
using Velvotec.Libraries.UI.Windows;
using Velvotec.Libraries.UI.Images;
using Velvotec.Libraries.Collections;
using FileAttributes=System.IO.FileAttributes;
using DriveInfo=System.IO.DriveInfo;
using Directory=Velvotec.Libraries.IO.Directory;
using File=Velvotec.Libraries.IO.File;
#endregion

namespace Velvotec.Applications.Camport.UI
{
	/// <summary>
	///     MainForm の概要の説明です。
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Designer component container; Dispose releases it only when it is non-null.
		/// </summary>
		private IContainer components;
		private Label label1;
		private TextBox mySourceFolderPathTextBox;
		private Button mySourceFolderPathSelectButton;
		private CheckBox myEnabledAutoFindFolderPathCheckBox;
		private Label label2;
		private TextBox myTargetFileTextBox;
		private Label myFileNameFormatLabel;
		private Label label3;
		private Label label4;
		private TextBox myFileNameFormatTextBox;
		private Button myFileNameFormatButton;
		private Button myFolderSortingFormatButton;
		private TextBox myFolderSortingFormatTextBox;
		private Label label5;
		private Label label6;
		private Label myFolderSortingFormatLabel;
		private Button myDestinationFolderSelectButton;
		private TextBox myDestinationFolderPathTextBox;
		private Label myDestinationTextLabel;
		private Label label8;
		private ComboBox myFileProcessingKindComboBox;
		private Button myProcessingButton;
		private Button myCloseButton;
		private Button myDonationButton;
		private Button myRegistUserButton;
		private Button myProcessingAfterSettingButton;
		private PictureBox myPhotoPictureBox;
		private ProgressBar myProgressBar;
		private Label myMessageLabel;
		private PictureBox mySourceFolderPathBorderPictureBox;
		private ListBox myFileListBox;
		private Button myAboutButton;
		private Button myAutoPlaySettingButton;
		private Button myCancelButton;
		/// <summary>
		/// Cancel flag set by the cancel button and read through hasRequestCancel. Execute clears
		/// it when it stops for a cancel, so the next run starts uncancelled.
		/// </summary>
		private bool _hasRequestCancel;

		/// <summary>
		///     使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on explicit disposal, not from a finalizer
			// call.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		///     デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///     コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof (MainForm));
			label1 = new Label();
			mySourceFolderPathTextBox = new TextBox();
			mySourceFolderPathSelectButton = new Button();
			myEnabledAutoFindFolderPathCheckBox = new CheckBox();
			label2 = new Label();
			myTargetFileTextBox = new TextBox();
			myFileNameFormatLabel = new Label();
			label3 = new Label();
			label4 = new Label();
			myFileNameFormatTextBox = new TextBox();
			myFileNameFormatButton = new Button();
			myFolderSortingFormatButton = new Button();
			myFolderSortingFormatTextBox = new TextBox();
			label5 = new Label();
			label6 = new Label();
			myFolderSortingFormatLabel = new Label();
			myDestinationFolderSelectButton = new Button();
			myDestinationFolderPathTextBox = new TextBox();
			myDestinationTextLabel = new Label();
			label8 = new Label();
			myFileProcessingKindComboBox = new ComboBox();
			myProcessingButton = new Button();
			myCloseButton = new Button();
			myDonationButton = new Button();
			myRegistUserButton = new Button();
			myProcessingAfterSettingButton = new Button();
			myPhotoPictureBox = new PictureBox();
			myProgressBar = new ProgressBar();
			myMessageLabel = new Label();
			mySourceFolderPathBorderPictureBox = new PictureBox();
			myFileListBox = new ListBox();
			myAboutButton = new Button();
			myAutoPlaySettingButton = new Button();
			myCancelButton = new Button();
			((ISupportInitialize) (myPhotoPictureBox)).BeginInit();
			((ISupportInitialize) (mySourceFolderPathBorderPictureBox)).BeginInit();
			SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(25, 19);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(52, 12);
			label1.TabIndex = 0;
			label1.Text = "元フォルダ";
			// 
			// mySourceFolderPathTextBox
			// 
			mySourceFolderPathTextBox.Location = new System.Drawing.Point(27, 34);
			mySourceFolderPathTextBox.Name = "mySourceFolderPathTextBox";
			mySourceFolderPathTextBox.Size = new System.Drawing.Size(269, 19);
			mySourceFolderPathTextBox.TabIndex = 2;
			mySourceFolderPathTextBox.Text = @"c:\";
			// 
			// mySourceFolderPathSelectButton
			// 
			mySourceFolderPathSelectButton.Location = new System.Drawing.Point(302, 32);
			mySourceFolderPathSelectButton.Name = "mySourceFolderPathSelectButton";
			mySourceFolderPathSelectButton.Size = new System.Drawing.Size(75, 23);
			mySourceFolderPathSelectButton.TabIndex = 3;
			mySourceFolderPathSelectButton.Text = "選択";
			mySourceFolderPathSelectButton.UseVisualStyleBackColor = true;
			mySourceFolderPathSelectButton.Click += mySourceFolderPathSelectButton_Click;
			// 
			// myEnabledAutoFindFolderPathCheckBox
			// 
			myEnabledAutoFindFolderPathCheckBox.AutoSize = true;
			myEnabledAutoFindFolderPathCheckBox.Location = new System.Drawing.Point(108, 18);
			myEnabledAutoFindFolderPathCheckBox.Name = "myEnabledAutoFindFolderPathCheckBox";
			myEnabledAutoFindFolderPathCheckBox.Size = new System.Drawing.Size(134, 16);
			myEnabledAutoFindFolderPathCheckBox.TabIndex = 1;
			myEnabledAutoFindFolderPathCheckBox.Text = "カード挿入の自動認識";
			myEnabledAutoFindFolderPathCheckBox.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(25, 63);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(63, 12);
			label2.TabIndex = 4;
			label2.Text = "対象ファイル";
			// 
			// myTargetFileTextBox
			// 
			myTargetFileTextBox.Location = new System.Drawing.Point(27, 78);
			myTargetFileTextBox.Name = "myTargetFileTextBox";
			myTargetFileTextBox.Size = new System.Drawing.Size(270, 19);
			myTargetFileTextBox.TabIndex = 4;
			myTargetFileTextBox.Text = "avi, jpg, mp4, wmv";
			// 
			// myFileNameFormatLabel
			// 
			myFileNameFormatLabel.AutoSize = true;
			myFileNameFormatLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold,
			                                                     System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			myFileNameFormatLabel.Location = new System.Drawing.Point(147, 109);
			myFileNameFormatLabel.Name = "myFileNameFormatLabel";
			myFileNameFormatLabel.Size = new System.Drawing.Size(143, 12);
			myFileNameFormatLabel.TabIndex = 6;
			myFileNameFormatLabel.Text = "2014-04-14 080910.jpg";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular,
			                                     System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			label3.Location = new System.Drawing.Point(108, 111);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(40, 11);
			label3.TabIndex = 7;
			label3.Text = "書式例:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(26, 109);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(75, 12);
			label4.TabIndex = 8;
			label4.Text = "ファイル名変更";
			// 
			// myFileNameFormatTextBox
			// 
			myFileNameFormatTextBox.Location = new System.Drawing.Point(28, 124);
			myFileNameFormatTextBox.Name = "myFileNameFormatTextBox";
			myFileNameFormatTextBox.Size = new System.Drawing.Size(269, 19);
			myFileNameFormatTextBox.TabIndex = 5;
			myFileNameFormatTextBox.Text = "yyyy-MM-DD HHmmss";
			// 
			// myFileNameFormatButton
			// 
			myFileNameFormatButton.Location = new System.Drawing.Point(303, 122);
			myFileNameFormatButton.Name = "myFileNameFormatButton";
			myFileNameFormatButton.Size = new System.Drawing.Size(74, 23);
			myFileNameFormatButton.TabIndex = 6;
			myFileNameFormatButton.Text = "書式設定";
			myFileNameFormatButton.UseVisualStyleBackColor = true;
			myFileNameFormatButton.Click += myFileNameFormatButton_Click;
			// 
			// myFolderSortingFormatButton
			// 
			myFolderSortingFormatButton.Location = new System.Drawing.Point(302, 244);
			myFolderSortingFormatButton.Name = "myFolderSortingFormatButton";
			myFolderSortingFormatButton.Size = new System.Drawing.Size(75, 23);
			myFolderSortingFormatButton.TabIndex = 11;
			myFolderSortingFormatButton.Text = "書式設定";
			myFolderSortingFormatButton.UseVisualStyleBackColor = true;
			myFolderSortingFormatButton.Click += myFolderSortingFormatButton_Click;
			// 
			// myFolderSortingFormatTextBox
			// 
			myFolderSortingFormatTextBox.Location = new System.Drawing.Point(27, 246);
			myFolderSortingFormatTextBox.Name = "myFolderSortingFormatTextBox";
			myFolderSortingFormatTextBox.Size = new System.Drawing.Size(269, 19);
			myFolderSortingFormatTextBox.TabIndex = 10;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(26, 231);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(82, 12);
			label5.TabIndex = 13;
			label5.Text = "フォルダ振り分け";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular,
			                                     System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			label6.Location = new System.Drawing.Point(108, 233);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(40, 11);
			label6.TabIndex = 12;
			label6.Text = "書式例:";
			// 
			// myFolderSortingFormatLabel
			// 
			myFolderSortingFormatLabel.AutoSize = true;
			myFolderSortingFormatLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold,
			                                                          System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			myFolderSortingFormatLabel.Location = new System.Drawing.Point(147, 231);
			myFolderSortingFormatLabel.Name = "myFolderSortingFormatLabel";
			myFolderSortingFormatLabel.Size = new System.Drawing.Size(26, 12);
			myFolderSortingFormatLabel.TabIndex = 11;
			myFolderSortingFormatLabel.Text = "なし";
			// 
			// myDestinationFolderSelectButton
			// 
			myDestinationFolderSelectButton.Location = new System.Drawing.Point(303, 169);
			myDestinationFolderSelectButton.Name = "myDestinationFolderSelectButton";
			myDestinationFolderSelectButton.Size = new System.Drawing.Size(75, 23);
			myDestinationFolderSelectButton.TabIndex = 8;
			myDestinationFolderSelectButton.Text = "選択";
			myDestinationFolderSelectButton.UseVisualStyleBackColor = true;
			myDestinationFolderSelectButton.Click += myDestinationFolderSelectButton_Click;
			// 
			// myDestinationFolderPathTextBox
			// 
			myDestinationFolderPathTextBox.Location = new System.Drawing.Point(28, 171);
			myDestinationFolderPathTextBox.Name = "myDestinationFolderPathTextBox";
			myDestinationFolderPathTextBox.Size = new System.Drawing.Size(269, 19);
			myDestinationFolderPathTextBox.TabIndex = 7;
			myDestinationFolderPathTextBox.Text = @"d:\Documents\Pictures";
			// 
			// myDestinationTextLabel
			// 
			myDestinationTextLabel.AutoSize = true;
			myDestinationTextLabel.Location = new System.Drawing.Point(26, 156);
			myDestinationTextLabel.Name = "myDestinationTextLabel";
			myDestinationTextLabel.Size = new System.Drawing.Size(131, 12);
			myDestinationTextLabel.TabIndex = 16;
			myDestinationTextLabel.Text = "コピーまたは移動先フォルダ";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(42, 202);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(63, 12);
			label8.TabIndex = 19;
			label8.Text = "ファイル処理";
			// 
			// myFileProcessingKindComboBox
			// 
			myFileProcessingKindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			myFileProcessingKindComboBox.Items.AddRange(new object[] {"コピー", "移動"});
			myFileProcessingKindComboBox.Location = new System.Drawing.Point(108, 199);
			myFileProcessingKindComboBox.Name = "myFileProcessingKindComboBox";
			myFileProcessingKindComboBox.Size = new System.Drawing.Size(121, 20);
			myFileProcessingKindComboBox.TabIndex = 9;
			// 
			// myProcessingButton
			// 
			myProcessingButton.Location = new System.Drawing.Point(303, 354);
			myProcessingButton.Name = "myProcessingButton";
			myProcessingButton.Size = new System.Drawing.Size(75, 23);
			myProcessingButton.TabIndex = 18;
			myProcessingButton.Text = "実行(&R)";
			myProcessingButton.UseVisualStyleBackColor = true;
			myProcessingButton.Click += myProcessingButton_Click;
			// 
			// myCloseButton
			// 
			myCloseButton.Location = new System.Drawing.Point(221, 354);
			myCloseButton.Name = "myCloseButton";
			myCloseButton.Size = new System.Drawing.Size(75, 23);
			myCloseButton.TabIndex = 17;
			myCloseButton.Text = "閉じる(&C)";
			myCloseButton.UseVisualStyleBackColor = true;
			myCloseButton.Click += myCloseButton_Click;
			// 
			// myDonationButton
			// 
			myDonationButton.Location = new System.Drawing.Point(108, 325);
			myDonationButton.Name = "myDonationButton";
			myDonationButton.Size = new System.Drawing.Size(51, 23);
			myDonationButton.TabIndex = 15;
			myDonationButton.Text = "寄付";
			myDonationButton.UseVisualStyleBackColor = true;
			myDonationButton.Click += myDonationButton_Click;
			// 
			// myRegistUserButton
			// 
			myRegistUserButton.Location = new System.Drawing.Point(27, 325);
			myRegistUserButton.Name = "myRegistUserButton";
			myRegistUserButton.Size = new System.Drawing.Size(75, 23);
			myRegistUserButton.TabIndex = 14;
			myRegistUserButton.Text = "ユーザ登録";
			myRegistUserButton.UseVisualStyleBackColor = true;
			myRegistUserButton.Click += myRegistUserButton_Click;
			// 
			// myProcessingAfterSettingButton
			// 
			myProcessingAfterSettingButton.Location = new System.Drawing.Point(85, 282);
			myProcessingAfterSettingButton.Name = "myProcessingAfterSettingButton";
			myProcessingAfterSettingButton.Size = new System.Drawing.Size(156, 23);
			myProcessingAfterSettingButton.TabIndex = 12;
			myProcessingAfterSettingButton.Text = "振り分け後の処理設定";
			myProcessingAfterSettingButton.UseVisualStyleBackColor = true;
			myProcessingAfterSettingButton.Click += myProcessingAfterSettingButton_Click;
			// 
			// myPhotoPictureBox
			// 
			myPhotoPictureBox.BackColor = System.Drawing.Color.White;
			myPhotoPictureBox.BorderStyle = BorderStyle.FixedSingle;
			myPhotoPictureBox.ErrorImage = ((System.Drawing.Image) (resources.GetObject("myPhotoPictureBox.ErrorImage")));
			myPhotoPictureBox.InitialImage = null;
			myPhotoPictureBox.Location = new System.Drawing.Point(384, 332);
			myPhotoPictureBox.Name = "myPhotoPictureBox";
			myPhotoPictureBox.Size = new System.Drawing.Size(60, 45);
			myPhotoPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			myPhotoPictureBox.TabIndex = 21;
			myPhotoPictureBox.TabStop = false;
			myPhotoPictureBox.Click += myPhotoPictureBox_Click;
			// 
			// myProgressBar
			// 
			myProgressBar.Location = new System.Drawing.Point(450, 354);
			myProgressBar.Name = "myProgressBar";
			myProgressBar.Size = new System.Drawing.Size(253, 23);
			myProgressBar.TabIndex = 22;
			// 
			// myMessageLabel
			// 
			myMessageLabel.AutoSize = true;
			myMessageLabel.Location = new System.Drawing.Point(450, 337);
			myMessageLabel.Name = "myMessageLabel";
			myMessageLabel.Size = new System.Drawing.Size(0, 12);
			myMessageLabel.TabIndex = 23;
			// 
			// mySourceFolderPathBorderPictureBox
			// 
			mySourceFolderPathBorderPictureBox.BackColor = SystemColors.Control;
			mySourceFolderPathBorderPictureBox.Location = new System.Drawing.Point(25, 32);
			mySourceFolderPathBorderPictureBox.Name = "mySourceFolderPathBorderPictureBox";
			mySourceFolderPathBorderPictureBox.Size = new System.Drawing.Size(273, 23);
			mySourceFolderPathBorderPictureBox.TabIndex = 24;
			mySourceFolderPathBorderPictureBox.TabStop = false;
			// 
			// myFileListBox
			// 
			myFileListBox.FormattingEnabled = true;
			myFileListBox.ItemHeight = 12;
			myFileListBox.Location = new System.Drawing.Point(383, 5);
			myFileListBox.Name = "myFileListBox";
			myFileListBox.SelectionMode = SelectionMode.None;
			myFileListBox.Size = new System.Drawing.Size(409, 316);
			myFileListBox.TabIndex = 18;
			myFileListBox.TabStop = false;
			myFileListBox.SelectedIndexChanged += myFileListBox_SelectedIndexChanged;
			// 
			// myAboutButton
			// 
			myAboutButton.Location = new System.Drawing.Point(26, 354);
			myAboutButton.Name = "myAboutButton";
			myAboutButton.Size = new System.Drawing.Size(134, 23);
			myAboutButton.TabIndex = 16;
			myAboutButton.Text = "Camportについて(&A)";
			myAboutButton.UseVisualStyleBackColor = true;
			myAboutButton.Click += myAboutButton_Click;
			// 
			// myAutoPlaySettingButton
			// 
			myAutoPlaySettingButton.Location = new System.Drawing.Point(247, 282);
			myAutoPlaySettingButton.Name = "myAutoPlaySettingButton";
			myAutoPlaySettingButton.Size = new System.Drawing.Size(130, 23);
			myAutoPlaySettingButton.TabIndex = 13;
			myAutoPlaySettingButton.Text = "自動再生の設定";
			myAutoPlaySettingButton.UseVisualStyleBackColor = true;
			myAutoPlaySettingButton.Click += myAutoPlaySettingButton_Click;
			// 
			// myCancelButton
			// 
			myCancelButton.Enabled = false;
			myCancelButton.Location = new System.Drawing.Point(709, 354);
			myCancelButton.Name = "myCancelButton";
			myCancelButton.Size = new System.Drawing.Size(73, 23);
			myCancelButton.TabIndex = 25;
			myCancelButton.Text = "キャンセル";
			myCancelButton.UseVisualStyleBackColor = true;
			myCancelButton.Click += myCancelButton_Click;
			// 
			// MainForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(794, 389);
			Controls.Add(myCancelButton);
			Controls.Add(myAutoPlaySettingButton);
			Controls.Add(myAboutButton);
			Controls.Add(myFileListBox);
			Controls.Add(mySourceFolderPathTextBox);
			Controls.Add(mySourceFolderPathBorderPictureBox);
			Controls.Add(myMessageLabel);
			Controls.Add(myProgressBar);
			Controls.Add(myPhotoPictureBox);
			Controls.Add(myProcessingAfterSettingButton);
			Controls.Add(myRegistUserButton);
			Controls.Add(myDonationButton);
			Controls.Add(myCloseButton);
			Controls.Add(myProcessingButton);
			Controls.Add(myFileProcessingKindComboBox);
			Controls.Add(label8);
			Controls.Add(myDestinationFolderSelectButton);
			Controls.Add(myDestinationFolderPathTextBox);
			Controls.Add(myDestinationTextLabel);
			Controls.Add(myFolderSortingFormatButton);
			Controls.Add(myFolderSortingFormatTextBox);
			Controls.Add(label5);
			Controls.Add(label6);
			Controls.Add(myFolderSortingFormatLabel);
			Controls.Add(myFileNameFormatButton);
			Controls.Add(myFileNameFormatTextBox);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(myFileNameFormatLabel);
			Controls.Add(myTargetFileTextBox);
			Controls.Add(label2);
			Controls.Add(myEnabledAutoFindFolderPathCheckBox);
			Controls.Add(mySourceFolderPathSelectButton);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			Name = "MainForm";
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.Manual;
			Text = "Camport";
			Load += MainForm_Load;
			((ISupportInitialize) (myPhotoPictureBox)).EndInit();
			((ISupportInitialize) (mySourceFolderPathBorderPictureBox)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		/// <summary>
		///     プロパティを取得します。
		/// </summary>
		private CamportSettingData Settings
		{
			// Reads through to Manager.Settings on every access, so this form keeps no settings
			// copy of its own. Settings and Manager.Settings are used interchangeably in this
			// class.
			get { return Manager.Settings; }
		}

		/// <summary>
		///     コンストラクタ
		/// </summary>
		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// When registration is already activated, the donation and registration buttons are
			// hidden from the start.
			if (Manager.RegistForm.IsActivated)
			{
				HideDonationButtons();
			}
			// Exif data is cached across a run; Execute clears the cache when a run ends or is
			// cancelled.
			Velvotec.Libraries.UI.Images.Exif.EnabledCache = true;
			// Shown runs once the window is visible, so the position, card search and automatic
			// run all act on a real window handle, which Execute needs for SetForegroundWindow.
			Shown += (e, aa) =>
			{
				Location = Settings.WindowStartLocation;
				// Switching TopMost on and straight off brings the window to the front without
				// leaving it always on top.
				TopMost = true;
				TopMost = false;
				// Order matters: a source path requested through Manager overrides whatever
				// FindCard put in the box. Execute then reads the final value from the settings
				// that the TextChanged handler has just updated.
				FindCard();
				if (Manager.RequestSourceDirectoryPath != "")
				{
					mySourceFolderPathTextBox.Text = Manager.RequestSourceDirectoryPath;
				}
				if (Manager.EnabledAutomation)
				{
					Execute();
				}
			};
			// Closing saves the window position and, on first use only, stamps the first-use time
			// before saving, so DonationNotifyForm receives a real date. The notice dialog is
			// shown on each close.
			FormClosing += (e, aa) =>
			{
				Settings.WindowStartLocation = this.Location;
				if (Manager.Settings.FirstUsingDateTime == DateTime.MinValue)
				{
					Settings.FirstUsingDateTime = DateTime.Now;
				}
				Settings.Save();
				var aNotifyForm = new Velvotec.Libraries.Cryptography.Activations.DonationNotifyForm(Manager.ApplicationName, this.Settings.FirstUsingDateTime);
				aNotifyForm.ShowDialog();
			};
			// Initial values are pushed into the controls before any change handler below is
			// attached, so loading them does not write back into the settings.
			myFileProcessingKindComboBox.SelectedIndex = 0;
			myEnabledAutoFindFolderPathCheckBox.Checked = Settings.EnabledAutoFindFolderPath;
			mySourceFolderPathTextBox.Text = Settings.SourceFolderPath;
			myTargetFileTextBox.Text = "";
			// Builds a comma list; for example, avi and jpg give "avi, jpg, " before the trailing
			// separator is trimmed.
			foreach (var anExtension in Settings.TargetFileExtensions)
			{
				myTargetFileTextBox.Text += anExtension + ", ";
			}
			// With no extensions the text stays empty and the trim is skipped.
			if (myTargetFileTextBox.Text.LastIndexOf(", ") != -1)
			{
				myTargetFileTextBox.Text = myTargetFileTextBox.Text.GetInnerFromBack("", ", ");
			}
			myFileNameFormatLabel.Text = TextFormatUtility.FormatTextForSample(Settings.FileNameFormatString, true);
			myFileNameFormatTextBox.Text = Settings.FileNameFormatString;
			myDestinationFolderPathTextBox.Text = Settings.DestinationFolderPath;
			// Index 0 of the combo is コピー and index 1 is 移動; any kind other than Copy selects
			// index 1.
			if (Settings.FileProcessingKind == FileProcessingKind.Copy)
			{
				myFileProcessingKindComboBox.SelectedIndex = 0;
			}
			else
			{
				myFileProcessingKindComboBox.SelectedIndex = 1;
			}
			// Builds the label from the selected item text, for example コピー先のフォルダパス.
			myDestinationTextLabel.Text = myFileProcessingKindComboBox.Items[myFileProcessingKindComboBox.SelectedIndex] + "先のフォルダパス";
			myFolderSortingFormatLabel.Text = TextFormatUtility.FormatTextForSample(Settings.FolderSortingFormatString, false);
			myFolderSortingFormatTextBox.Text = Settings.FolderSortingFormatString;

			// From here on, each control edit updates the shared settings at once; the settings
			// are written out by Save in FormClosing or in the close button.
			myEnabledAutoFindFolderPathCheckBox.CheckedChanged += (e, aa) =>
			{
				Manager.Settings.EnabledAutoFindFolderPath = myEnabledAutoFindFolderPathCheckBox.Checked;
			};
			mySourceFolderPathTextBox.TextChanged += (e, aa) =>
			{
				Manager.Settings.SourceFolderPath = mySourceFolderPathTextBox.Text;
			};
			myTargetFileTextBox.TextChanged += (e, aa) =>
			{
				// The list is rebuilt on every text change. For example, "JPG , mp4,," yields jpg
				// and mp4, with blank entries dropped.
				Manager.Settings.TargetFileExtensions.Clear();
				foreach (var anExtension in myTargetFileTextBox.Text.Split(","))
				{
					if (anExtension.ToLower().Trim() != "")
					{
						Manager.Settings.TargetFileExtensions.Add(anExtension.ToLower().Trim());
					}
				}
			};
			myFileNameFormatTextBox.TextChanged += (e, aa) =>
			{
				Manager.Settings.FileNameFormatString = myFileNameFormatTextBox.Text;
				// The sample label is refreshed together with the stored format; the same call
				// takes true for the file-name format and false for the folder format.
				myFileNameFormatLabel.Text = TextFormatUtility.FormatTextForSample(myFileNameFormatTextBox.Text, true);
			};
			myDestinationFolderPathTextBox.TextChanged += (e, aa) =>
			{
				Manager.Settings.DestinationFolderPath = myDestinationFolderPathTextBox.Text;
			};
			myFileProcessingKindComboBox.SelectedIndexChanged += (e, aa) =>
			{
				if (myFileProcessingKindComboBox.SelectedIndex == 0)
				{
					Manager.Settings.FileProcessingKind = FileProcessingKind.Copy;
				}
				else
				{
					Manager.Settings.FileProcessingKind = FileProcessingKind.Move;
				}
				myDestinationTextLabel.Text = myFileProcessingKindComboBox.Items[myFileProcessingKindComboBox.SelectedIndex] + "先のフォルダパス";
			};
			myFolderSortingFormatTextBox.TextChanged += (e, aa) =>
			{
				Manager.Settings.FolderSortingFormatString = myFolderSortingFormatTextBox.Text;
				myFolderSortingFormatLabel.Text = TextFormatUtility.FormatTextForSample(myFolderSortingFormatTextBox.Text, false);
			};
           
			// Starts watching for inserted drives, so that a card can fill the source box while
			// the form is open.
			registRemovableChangeEvent();
		}

		/// <summary>
		///     カードを検索する処理
		/// </summary>
        internal void FindCard()
        {
            Directory aPhotoDirectory;
            String aBeforeSourceDirectoryPath;
            // Does nothing unless auto-detection is on. Every drive is checked, so when several
            // have a DCIM folder, the last one in GetDrives order ends up in the source box.
            if (Settings.EnabledAutoFindFolderPath)
            {
                foreach (var aDrive in DriveInfo.GetDrives())
                {
                    if(aDrive.RootDirectory.FullName.ToLower().StartsWith("a")) continue; // A ドライブは発見しない
                    aPhotoDirectory = new Directory(aDrive.RootDirectory.FullName.TrimEnd('\\', '/') + @"\DCIM\"); // a root ends with its separator ("C:\", "/")
                    // The previous path is read before the box changes, so the highlight runs only
                    // when the path really changes.
                    aBeforeSourceDirectoryPath = mySourceFolderPathTextBox.Text;

                    if (aPhotoDirectory.IsExists)
                    {
                        // Setting the text fires the TextChanged handler, which stores the path in
                        // Settings.SourceFolderPath.
                        mySourceFolderPathTextBox.Text = aPhotoDirectory.FullName;
                        if (aBeforeSourceDirectoryPath != aPhotoDirectory.FullName)
                        {
                            // The highlight waits five seconds, so it runs through
                            // AsynchronousProcessor rather than in this method's flow; the
                            // controls are changed on the UI thread, the wait stays on the worker.
                            var aProcessor = new AsynchronousProcessor();
                            aProcessor.Action += e => {
                                                         Invoke((MethodInvoker)delegate {
                                                         myMessageLabel.Text = "写真フォルダが見つかり、振り分け元フォルダに設定しました。";

                                                         // The border picture box sits behind the text box:
                                                         // 25,32 at 273x23 around 27,34 at 269x19. A coloured
                                                         // back therefore shows as a two-pixel frame.
                                                         mySourceFolderPathBorderPictureBox.BackColor = Color.Blue;
                                                         this.mySourceFolderPathBorderPictureBox.Update();
                                                         Application.DoEvents();
                                                         });
                                                         System.Threading.Thread.Sleep(5000);
                                                         Invoke((MethodInvoker)delegate {
                                                         mySourceFolderPathBorderPictureBox.BackColor = SystemColors.Control;
                                                         this.mySourceFolderPathBorderPictureBox.Update();
                                                         Application.DoEvents();
                                                         });
                                                     };
                            aProcessor.Start();
                        }
                    }
                }
            }
        }

		private void registRemovableChangeEvent()
		{
			var aMonitor = new RemovableStorageMonitor();
			aMonitor.DriveInserted += (sender, args) =>
			{
				// Follows the same DCIM rule as FindCard, but only for the inserted drive and
				// without skipping A. A drive without DCIM leaves the box and the label untouched.
				if (Settings.EnabledAutoFindFolderPath)
				{
					var aDriveInfo = args.Drive;
					var aPhotoDirectory = new Directory(aDriveInfo.RootDirectory.FullName.TrimEnd('\\', '/') + @"\DCIM\");
					var aBeforeSourceDirectoryPath = mySourceFolderPathTextBox.Text;
					if (aPhotoDirectory.IsExists)
					{
						// Unlike FindCard, the label is set directly in the handler, for each
						// found folder, even when the path is unchanged.
						myMessageLabel.Text = "写真フォルダが見つかり、振り分け元フォルダに設定しました。";
						mySourceFolderPathTextBox.Text = aPhotoDirectory.FullName;
					}
					else
					{
						return;
					}
					// As in FindCard, the blue frame is shown only when the source path actually
					// changed.
					if (aBeforeSourceDirectoryPath != aPhotoDirectory.FullName)
					{
						var aProcessor = new AsynchronousProcessor();
						aProcessor.Action += e =>
						{
							Invoke((MethodInvoker)delegate { // as in FindCard: controls on the UI thread
							mySourceFolderPathBorderPictureBox.BackColor = Color.Blue;
							this.mySourceFolderPathBorderPictureBox.Update();
							});

							System.Threading.Thread.Sleep(5000);
							Invoke((MethodInvoker)delegate {
							mySourceFolderPathBorderPictureBox.BackColor = SystemColors.Control;
							this.mySourceFolderPathBorderPictureBox.Update();
							});
						};
						aProcessor.Start();
					}
				}
			};
		}

		#region イベントハンドラ・イベントメソッド

		private void mySourceFolderPathSelectButton_Click(object sender, EventArgs e)
		{
			// The dialog starts at the stored source path; on OK the text box is set, and its
			// handler saves the path.
			var aDialog = new FolderBrowserDialog();
			aDialog.SelectedPath = Settings.SourceFolderPath;
			aDialog.ShowNewFolderButton = true;
			var aDialogResult = aDialog.ShowDialog();
			if (aDialogResult == DialogResult.OK)
			{
				mySourceFolderPathTextBox.Text = aDialog.SelectedPath;
			}
		}

		private void myProcessingAfterSettingButton_Click(object sender, EventArgs e)
		{
			var aForm = new ProcessingAfterSettingForm();
			aForm.ShowDialog();
		}

		private void myDestinationFolderSelectButton_Click(object sender, EventArgs e)
		{
			// Starts at the stored destination path; on OK the box's TextChanged handler updates
			// Settings.DestinationFolderPath.
			var aDialog = new FolderBrowserDialog();
			aDialog.SelectedPath = Settings.DestinationFolderPath;
			aDialog.ShowNewFolderButton = true;
			var aDialogResult = aDialog.ShowDialog();
			if (aDialogResult == DialogResult.OK)
			{
				myDestinationFolderPathTextBox.Text = aDialog.SelectedPath;
			}
		}

		private void myDonationButton_Click(object sender, EventArgs e)
		{
			Manager.DonationInfoForm.ShowDialog();
		}

		private void myRegistUserButton_Click(object sender, EventArgs e)
		{
			// The buttons are hidden only if the dialog left registration activated.
			Manager.RegistForm.ShowDialog();
			if (Manager.RegistForm.IsActivated)
			{
				HideDonationButtons();
			}
		}

		/// <summary>
		///     寄付のボタンを隠します
		/// </summary>
		private void HideDonationButtons()
		{
			myDonationButton.Visible = false;
			myRegistUserButton.Visible = false;
		}

		private void myCloseButton_Click(object sender, EventArgs e)
		{
			// Saves explicitly before Close; the FormClosing handler then saves again and shows
			// the donation notice.
			Manager.Settings.Save();
			Close();
		}

		#endregion

		/// <summary>
		///     元フォルダテキストボックスを取得します。
		/// </summary>
		public TextBox SourceFolderTextBox
		{
			// Exposes the source box to other code; setting its Text goes through the same handler
			// that saves the path.
			get { return mySourceFolderPathTextBox; }
		}

		/// <summary>
		///     ビットマップで写真を更新します。
		/// </summary>
		private void updatePhoto(Bitmap aBitmap)
		{
			// A failed assignment leaves the preview empty. DoEvents repaints at once, because
			// Execute keeps the UI thread busy.
			try
			{
				myPhotoPictureBox.Image = aBitmap;
			}
			catch (Exception)
			{
				myPhotoPictureBox.Image = null;
			}
			Application.DoEvents();
		}

		/// <summary>
		///     画像ファイルのパスで写真を更新します。
		/// </summary>
		private void updatePhoto(string aSourceFilePath)
		{
			// An empty path clears the preview; Execute uses this at its early exits.
			if (aSourceFilePath == "")
			{
				myPhotoPictureBox.Image = null;
				return;
			}
			try
			{
				// LoadAsync returns before the image is read, so processing continues while the
				// preview loads.
				myPhotoPictureBox.LoadAsync(aSourceFilePath);
			}
			catch (Exception)
			{
				myPhotoPictureBox.Image = null;
			}
			Application.DoEvents();
		}

        public void Execute()
		{
			// Validation uses the stored settings, not the text boxes. A forbidden character in
			// the file format, the folder format or the destination path stops the run before any
			// control changes.
			WindowUtility.SetForegroundWindow(Handle);
			if (TextFormatUtility.HasProhibitionCharactor(Settings.FileNameFormatString))
			{
				MessageBox.Show("ファイル名に文字列 " + TextFormatUtility.FilePathProhibitionCharactorsByText + " は使用できません。", "確認", MessageBoxButtons.OK);
				return;
			}
			if (TextFormatUtility.HasProhibitionCharactor(Settings.FolderSortingFormatString))
			{
				MessageBox.Show("フォルダ書式に文字列 " + TextFormatUtility.FilePathProhibitionCharactorsByText + " は使用できません。", "確認", MessageBoxButtons.OK);
				return;
			}
			if (TextFormatUtility.HasProhibitionCharactor(Settings.DestinationFolderPath))
			{
				MessageBox.Show("振り分け先フォルダ名に文字列 " + TextFormatUtility.FilePathProhibitionCharactorsByText + " は使用できません。", "確認", MessageBoxButtons.OK);
				return;
			}

			// Reset: a Maximum of 1 with Value 0 shows an empty bar during the search, and the
			// early exits set Value to 1 to show it full.
			myFileListBox.Items.Clear();
			myPhotoPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			updatePhoto(Manager.Resources.WaitingBitmap);
			myProcessingButton.Enabled = false;
			myCancelButton.Enabled = true;
			myMessageLabel.Text = "";
			myProgressBar.Value = 0;
			myProgressBar.Maximum = 1;
			Application.DoEvents();
			var aSourceDirectory = new Directory(Manager.Settings.SourceFolderPath);
			if (!aSourceDirectory.IsExists)
			{
				myMessageLabel.Text = "元ディレクトリは存在しません";
				myProgressBar.Value = 1;
				updatePhoto("");
				myProcessingButton.Enabled = true;
				myCancelButton.Enabled = false;
				Application.DoEvents();
				return;
			}
			myMessageLabel.Text = "フォルダを検索しています...";
			Application.DoEvents();
			// The search pumps messages and checks for cancel, so it can return a partial list;
			// the check below discards such a list.
			var aSourceFiles = searchAllFIles(aSourceDirectory);

			if (hasRequestCancel)
			{
				myMessageLabel.Text = "処理はキャンセルされました。";
				_hasRequestCancel = false;
				myProgressBar.Value = 1;
				updatePhoto("");
				myProcessingButton.Enabled = true;
				myCancelButton.Enabled = false;
				Velvotec.Libraries.UI.Images.Exif.ClearCache();
				Application.DoEvents();
				return;
			}

			if (aSourceFiles.IsEmpty)
			{
				myMessageLabel.Text = @"フォルダ内に処理対象のファイルが存在しません。";
				myMessageLabel.Refresh();
				myProgressBar.Value = 1;
				updatePhoto("");
				myProcessingButton.Enabled = true;
				myCancelButton.Enabled = false;
				Application.DoEvents();
				return;
			}
			// The first pass only lists the names with progress and copies nothing; the list is
			// cleared afterwards for the real work.
			myProgressBar.Maximum = aSourceFiles.Count;
			for (int i = 0; i < aSourceFiles.Count; i++)
			{
				Application.DoEvents();

				try
				{
					myProgressBar.Value = i + 1;
					if ((i + 1) == aSourceFiles.Count)
					{
						myMessageLabel.Text = aSourceFiles.Count + "個のファイルの読み込みを完了しました。";
					}
					else
					{
						myMessageLabel.Text = aSourceFiles.Count + "個中 " + (i + 1) + "個のファイルを読み込んでいます...";
					}
					var aCurrentFile = aSourceFiles[i];
					myFileListBox.Items.Add(aCurrentFile.Name);
					Application.DoEvents();
				}
				catch
				{
				}
			}
			myFileListBox.Items.Clear();
			Application.DoEvents();
			myProgressBar.Maximum = aSourceFiles.Count;
			myProgressBar.Value = 0;
			myPhotoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			for (int i = 0; i < aSourceFiles.Count; i++)
			{
				Application.DoEvents();

				// Cancel is checked once per file, so the file in hand is finished before a cancel
				// takes effect.
				if (hasRequestCancel)
				{
					myProgressBar.Value = myProgressBar.Maximum;
					myMessageLabel.Text = "処理はキャンセルされました。";
					this.Text = Manager.ApplicationName;
					updatePhoto("");
					_hasRequestCancel = false;
					myProcessingButton.Enabled = true;
					Velvotec.Libraries.UI.Images.Exif.ClearCache();
					Application.DoEvents();
					return;
				}
				var aCurrentFile = aSourceFiles[i];
				string aCurrentFileMD5Hash = "";
				try
				{
					aCurrentFileMD5Hash = aCurrentFile.GetMD5();
				}
				catch
				{
				}
				// TargetFile builds the destination from the name and folder formats;
				// FormattedFile is the unnumbered destination path.
				var aTargetFile = new TargetFile(aCurrentFile);
				string aNewFileNamePath = aTargetFile.FormattedFile.FullName;
				// Template for numbered names: "$N$" is later replaced by a three-digit counter,
				// so "photo.jpg" becomes "photo_$N$.jpg" and then "photo_001.jpg". Only the
				// extension at the end is replaced, not the same text earlier in the path.
				string aNewFileNumberNamePath = System.IO.Path.ChangeExtension(aTargetFile.FormattedFile.FullName, null) + "_$N$." + aTargetFile.Extension;
				string aNewSortingFolderName = "";
				string aNewFileName = "";
				int aConnection = 0;
				myProgressBar.Value += 1;
				myMessageLabel.Text = aSourceFiles.Count + "個中 " + (i + 1) + "個 のファイルを処理しています...";
				// The title shows total/current, for example "( 10/3 )" for the third of ten
				// files.
				this.Text = Manager.ApplicationName + "( " + aSourceFiles.Count + "/" + (i + 1) + " )";
				Application.DoEvents();

				// The destination name is taken, so the code looks for an identical copy before
				// choosing a numbered name.
				if (aTargetFile.FormattedFile.IsExists)
				{
					aConnection = 0;
					bool aHasSameFile = false;
					// Each pass compares the source hash with the unnumbered file and then with
					// the next numbered name. The loop ends on a match or at the first numbered
					// name that does not exist. Example: photo.jpg and photo_001.jpg exist with
					// other content and photo_002.jpg does not, so aConnection ends at 2.
					do
					{
						Application.DoEvents();

						if (aCurrentFileMD5Hash == new File(aNewFileNamePath).GetMD5())
						{
							try
							{
								// A file with identical content is not copied again. For Move the
								// source is deleted, while for Copy it is left in place.
								if (Settings.FileProcessingKind == FileProcessingKind.Move)
								{
									myMessageLabel.Text = aSourceFiles.Count + "個中 " + (i + 1) + "個 ファイルが既に存在するため、削除しています...";
									System.IO.File.Delete(aCurrentFile.FullName);
								}
							}
							catch
							{
								// 何も対処しない
							}
							updatePhoto(aNewFileNamePath);
							aHasSameFile = true;
							break;
						}
						myMessageLabel.Text = aSourceFiles.Count + "個中 " + (i + 1) + "個 ファイルが既に存在するため、連番を追加しています...";
						aConnection++;
						string aConnectionFileMD5Hash = "";
						if (System.IO.File.Exists(aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3))))
						{
							aConnectionFileMD5Hash = new File(aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3))).GetMD5();
						}
						if (System.IO.File.Exists(aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3))) && aCurrentFileMD5Hash == aConnectionFileMD5Hash)
						{
							try
							{
								if (Settings.FileProcessingKind == FileProcessingKind.Move)
								{
									myMessageLabel.Text = aSourceFiles.Count + "個中 " + (i + 1) + "個 ファイルが既に存在するため、削除しています...";
									System.IO.File.Delete(aCurrentFile.FullName);
								}
							}
							catch
							{
								// 何も対処しない
							}
							updatePhoto(aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3)));
							aHasSameFile = true;
							break;
						}
					}
					while (System.IO.File.Exists(aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3))));

					if (!aHasSameFile)
					{
						System.IO.Directory.CreateDirectory((string) aTargetFile.FormattedFile.ParentDirectory);
						if (aConnection == 0)
						{
							aNewFileName = aNewFileNamePath;
						}
						else
						{
							aNewFileName = aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3));
						}
						aNewSortingFolderName = aTargetFile.formattedSortingFolderName();
						// Without a match, the loop has increased aConnection at least once, so
						// this is the first free numbered name, such as photo_002.jpg.
						aNewFileNamePath = aNewFileNumberNamePath.Replace("$N$", aConnection.DigitString(3));

						sortingFile(aCurrentFile.FullName, aNewFileNamePath, i + 1, aSourceFiles.Count);
						updatePhoto(aNewFileNamePath);
					}
					// The list entry shows the name actually used: the plain formatted name when
					// the unnumbered file matched, otherwise the numbered name.
					aNewSortingFolderName = aTargetFile.formattedSortingFolderName();
					if (aConnection == 0)
					{
						aNewFileName = aTargetFile.formattedFileName();
					}
					else
					{
						aNewFileName = System.IO.Path.ChangeExtension(aTargetFile.formattedFileName(), null) + "_" + aConnection.DigitString(3) + "." + aTargetFile.FormattedFile.Extension;
					}
				}
				else
				{
					// The name is free: create the destination folder and copy or move the file
					// straight to it.
					System.IO.Directory.CreateDirectory((string) aTargetFile.FormattedFile.ParentDirectory);
					aNewSortingFolderName = aTargetFile.formattedSortingFolderName();
					aNewFileName = aTargetFile.formattedFileName();
					aNewFileNamePath = aTargetFile.FormattedFile.FullName;
					sortingFile(aCurrentFile.FullName, aNewFileNamePath, i + 1, aSourceFiles.Count);
					updatePhoto(aNewFileNamePath);
				}
				// Entries include the sorting folder only when a folder format is set; inserting
				// at 0 keeps the newest entry on top.
				if (Settings.FolderSortingFormatString.Trim() != "")
				{
					myFileListBox.Items.Insert(0, aNewSortingFolderName + @"\" + aNewFileName);
				}
				else
				{
					myFileListBox.Items.Insert(0, aNewFileName);
				}
				Application.DoEvents();
			}
			myMessageLabel.Text = aSourceFiles.Count + "個のファイルの処理が完了しました。";
			this.Text = Manager.ApplicationName;
			// 終了時に音を鳴らす
			if (Settings.EnabledPlayCompleteSound)
			{
				try
				{
					// Sound errors, such as a missing file, are ignored so the run still ends
					// normally.
					var aSound = new Sound(new System.IO.FileInfo(Settings.CompleteSoundFilePath));
					aSound.PlayAsynchronous();
				}
				catch
				{
					// 何も対処しない。
				}
			}
			// 振り分け先フォルダの表示
			if (Settings.EnabledOpenFolderAfterDone)
			{
				// Opens the destination folder of the first source file whose computed folder
				// exists, and only that one folder.
				foreach (File aSourceFile in aSourceFiles)
				{
					var aTargetFile = new TargetFile(aSourceFile);
					var aDestinationFolder = new File(aTargetFile.FormattedFile.FullName).ParentDirectory;
					if (aDestinationFolder.IsExists)
					{
						try
						{
							ProcessUtility.ExecuteCommand(@"C:\WINDOWS\explorer.exe", aDestinationFolder.FullName);
						}
						catch
						{
							// 開けなくても処理は続ける (explorer.exe が無い場合など)。
						}
						break;
					}
				}
			}
			// 終了時,自動的に閉じる場合
			if (Settings.EnabledAutoClose)
			{
				Close();
			}
			myProcessingButton.Enabled = true;
			myCancelButton.Enabled = false;
			// Clearing the cache makes the next run read Exif data afresh.
			Velvotec.Libraries.UI.Images.Exif.ClearCache();
			Application.DoEvents();
		}

		/// <summary>
		///     重複したファイルを削除
		/// </summary>
		private void cleanupDestinationFiles(List<File> someSourceFiles)
		{
			// Collects numbered destination names in one pass and deletes them in a second pass.
			var aRemoveElements = new List<string>();
			myMessageLabel.Text = "重複しているファイルがないか確認しています...";
			myProgressBar.Value = 0;
			myProgressBar.Maximum = someSourceFiles.Count;
			for (int i = 0; i < someSourceFiles.Count; i++)
			{
				myProgressBar.Value += 1;
				Application.DoEvents();
				if (hasRequestCancel)
				{
					myProgressBar.Value = myProgressBar.Maximum;
					myMessageLabel.Text = "処理はキャンセルされました。";
					updatePhoto("");
					return;
				}
				var aCurrentFile = someSourceFiles[i];
				string aCurrentFileMD5Hash = "";
				try
				{
					aCurrentFileMD5Hash = aCurrentFile.GetMD5();
				}
				catch
				{
					// 何も対処しない
				}
				var aTargetFile = new TargetFile(aCurrentFile);
				// Numbered names here use a space and a plain number: C:\p\photo.jpg becomes
				// C:\p\photo $N$.jpg, then photo 1.jpg, photo 2.jpg.
				string aNewFileNumberName = aTargetFile.FormattedFile.FullName.Replace("." + aTargetFile.Extension, " $N$." + aTargetFile.Extension);
				if (aTargetFile.FormattedFile.IsExists)
				{
					var aConnectionNumber = 0;
					// Scans photo 1, photo 2 and so on. A name with the same hash is collected and
					// ends the scan, and a missing name also ends it. Any other existing name is
					// collected and the scan continues.
					while (true)
					{
						Application.DoEvents();
						aConnectionNumber++;
						var aConnectionFileMD5Hash = "";
						if (File.Exists(aNewFileNumberName.Replace("$N$", aConnectionNumber.ToString())))
						{
							try
							{
								aConnectionFileMD5Hash = new File(aNewFileNumberName.Replace("$N$", aConnectionNumber.ToString())).GetMD5();
							}
							catch
							{
								// 何も対処しない
							}
						}
						if (File.Exists(aNewFileNumberName.Replace("$N$", aConnectionNumber.ToString())) && aCurrentFileMD5Hash == aConnectionFileMD5Hash)
						{
							aRemoveElements.Add(aNewFileNumberName.Replace("$N$", aConnectionNumber.ToString()));
							break;
						}
						if (!File.Exists(aNewFileNumberName.Replace("$N$", aConnectionNumber.ToString())))
						{
							break;
						}
						aRemoveElements.Add(aNewFileNumberName.Replace("$N$", aConnectionNumber.ToString()));
					}
				}
			}
			myProgressBar.Value = 0;
			myProgressBar.Maximum = aRemoveElements.Count;
			// Deletions that throw are skipped; the bar is set to full at the end, not per file.
			foreach (string aRemoveElement in aRemoveElements)
			{
				myMessageLabel.Text = "新しいファイル名を適用しています...";
				Application.DoEvents();
				try
				{
					System.IO.File.Delete(aRemoveElement);
				}
				catch
				{
				}
			}
			myProgressBar.Value = myProgressBar.Maximum;
		}

		/// <summary>
		///     ファイルの整理。ソース先のファイルを削除するか、そのままにしておくかどうかの設定値にしたがって処理する。
		/// </summary>
		private void sortingFile(string aSourceFilePath, string aDestinationFilePath, int aCount, int anAllCount)
		{
			try
			{
				// Copy passes false for overwrite, so an existing destination makes it throw, and
				// the outer catch swallows that.
				if (Settings.FileProcessingKind == FileProcessingKind.Copy)
				{
					myMessageLabel.Text = anAllCount + "個中 " + aCount + "個 ファイルをコピーしています...";
					System.IO.File.Copy(aSourceFilePath, aDestinationFilePath, false);
				}
				else
				{
					try
					{
						myMessageLabel.Text = anAllCount + "個中 " + aCount + "個 ファイルを移動しています...";
						// If Move throws, the file is copied instead and the source stays where it
						// was.
						System.IO.File.Move(aSourceFilePath, aDestinationFilePath);
					}
					catch
					{
						// 移動に失敗した場合は、コピーで処理しておきます。
						System.IO.File.Copy(aSourceFilePath, aDestinationFilePath, false);
					}
				}
			}
			catch
			{
				// 何も対処しない。
			}
			Application.DoEvents();
		}

		/// <summary>
		///     条件に当てはまるファイルパス情報クラスのリストを取得する。
		/// </summary>
		private List<File> searchAllFIles(Directory aSourceDirectory)
		{
			// Walks the tree depth first in SubElements order. A file matches when its extension
			// equals one of the target extensions, ignoring case and surrounding spaces.
			var aSourceFiles = new List<File>();
			foreach (IFileSystemElement aFileObject in aSourceDirectory.SubElements)
			{
				myMessageLabel.Text = aSourceDirectory.FullName + " を読み込んでいます...";
				Application.DoEvents();
				// On cancel, the files found so far are returned, and Execute discards them.
				if (hasRequestCancel)
				{
					return aSourceFiles;
				}
				if (aFileObject.IsDirectory)
				{
					// Subfolders are read by searchSubAllFiles, whose own try limits an unreadable
					// folder to that folder. The top folder read here has no such guard.
					searchSubAllFiles((Directory) aFileObject, aSourceFiles);
				}
				else
				{
					var aFile = (IFileElement) aFileObject;
					foreach (var aTargetFileExtension in Manager.Settings.TargetFileExtensions)
					{
						if (aFile.Extension.ToLower().Trim() == aTargetFileExtension.ToString().ToLower().Trim())
						{
							aSourceFiles.Add((File) aFileObject);
							break; // once, even when the extension is listed twice
						}
					}
				}
			}
			return aSourceFiles;
		}

		/// <summary>
		///     一時的に使われるリストを順次追加しながらの再帰処理で取得する場合に使用する
		/// </summary>
		/// <param name="aSourceDirectory"></param>
		/// <param name="aFiles"></param>
		private void searchSubAllFiles(Directory aSourceDirectory, List<File> aFiles)
		{
			try // アクセスできないフォルダでのエラーを回避する
			{
				foreach (IFileSystemElement aFileObject in aSourceDirectory.SubElements)
				{
					myMessageLabel.Text = aSourceDirectory.FullName + " を読み込んでいます...";
					Application.DoEvents();
					if (hasRequestCancel)
					{
						return;
					}
					if (aFileObject.IsDirectory)
					{
						// Each level of recursion has its own try, so an error deep down stops
						// only that folder, and its parent goes on with its remaining entries.
						searchSubAllFiles((Directory) aFileObject, aFiles);
					}
					else
					{
						var aFile = (IFileElement) aFileObject;
						foreach (var aTargetFileExtension in Manager.Settings.TargetFileExtensions)
						{
							if (aFile.Extension.ToLower().Trim() == aTargetFileExtension.ToString().ToLower().Trim())
							{
								aFiles.Add((File) aFileObject);
								break;
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		///     写真プレビュー写真クリック
		/// </summary>
		private void myPhotoPictureBox_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		///     バージョン情報ハンドラ
		/// </summary>
		private void myAboutButton_Click(object sender, EventArgs e)
		{
			Manager.AboutForm.ShowDialog();
		}

		/// <summary>
		///     実行ボタンハンドラ
		/// </summary>
		private void myProcessingButton_Click(object sender, EventArgs e)
		{
			// Execute disables this button while it runs, so a run cannot be started twice from
			// here.
			Execute();
		}

		/// <summary>
		///     自動再生の設定ハンドラ
		/// </summary>
		private void myAutoPlaySettingButton_Click(object sender, EventArgs e)
		{
			var aForm = new AutoPlaySettingForm();
			aForm.ShowDialog();
		}

		/// <summary>
		///     ファイル名書式設定ボタンハンドラ
		/// </summary>
		private void myFileNameFormatButton_Click(object sender, EventArgs e)
		{
			var aFileNameForm = new FileElementNameFormatForm(true);
			DialogResult aResult = aFileNameForm.ShowDialog();
			if (aResult == DialogResult.OK)
			{
				// The format dialog writes the setting itself. On OK the box is refreshed from it,
				// which fires TextChanged and updates the sample label.
				myFileNameFormatTextBox.Text = Settings.FileNameFormatString;
			}
		}

		/// <summary>
		///     フォルダ書式設定ボタンハンドラ
		/// </summary>
		private void myFolderSortingFormatButton_Click(object sender, EventArgs e)
		{
			var aForm = new FileElementNameFormatForm(false);
			DialogResult aResult = aForm.ShowDialog();
			if (aResult == DialogResult.OK)
			{
				// Same as for the file-name format, with the folder-format sample refreshed by the
				// TextChanged handler.
				myFolderSortingFormatTextBox.Text = Settings.FolderSortingFormatString;
			}
		}

		/// <summary>
		///     キャンセルボタンハンドラ
		/// </summary>
		private void myCancelButton_Click(object sender, EventArgs e)
		{
			// The flag is only polled between steps, so the current copy finishes before the
			// cancel takes effect. It is reset, and 実行 enabled again, by the code that handles it.
			_hasRequestCancel = true;
			// Disabling the button stops repeated requests until the next run enables it again.
			myCancelButton.Enabled = false;
		}

		/// <summary>
		///     キャンセルリクエストをされているかどうかを取得する。
		/// </summary>
		private bool hasRequestCancel
		{
			get { return _hasRequestCancel; }
		}

		/// <summary>
		///     対象ファイルリスト表示のハンドラ
		/// </summary>
		private void myFileListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// StartPosition is Manual, so the saved location is honoured; the Shown handler sets
			// it again.
			Location = Settings.WindowStartLocation;
		}
	}
}
