/*
 * Shows a dialog that reports an unhandled exception. The constructor sets the title, the icon and
 * a message naming the contact address. InitializeBy must be called afterwards to fill the
 * read-only text box with the application name and version, the OS version and the exception, and
 * calling it again replaces that text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services
{
	/// <summary>
	/// 例外の報告画面。処理されなかった例外の内容を表示し、連絡先のメールアドレスを伝えます。
	/// </summary>
	public class ExceptionMessageForm : Form
	{
		System.ComponentModel.IContainer components = null;
		PictureBox myApplicationPictureBox;
		Label myMessageLabel;
		TextBox myExceptionTextBox;
		Button myOKButton;
		/// <summary>
		/// Kept for InitializeBy, which runs after the constructor.
		/// </summary>
		readonly string _applicationName;
		readonly string _version;

		public ExceptionMessageForm(string anApplicationName, string aVersion, string aMailAddress, Bitmap anApplicationBitmap)
		{
			InitializeComponent();
			_applicationName = anApplicationName;
			_version = aVersion;
			this.Text = anApplicationName + " - エラー";
			this.myApplicationPictureBox.Image = anApplicationBitmap;
			this.myMessageLabel.Text = anApplicationName + " で予期しないエラーが発生しました。" + Environment.NewLine
				+ "お手数ですが、下の内容を " + aMailAddress + " までお知らせください。";
		}

		/// <summary>
		/// 表示する例外を設定します。
		/// </summary>
		public void InitializeBy(Exception anException)
		{
			// Appending the exception uses its ToString, which includes its type, message and
			// stack trace.
			this.myExceptionTextBox.Text = _applicationName + " " + _version + Environment.NewLine
				+ Environment.OSVersion + Environment.NewLine + Environment.NewLine
				+ anException;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.myApplicationPictureBox = new PictureBox();
			this.myMessageLabel = new Label();
			this.myExceptionTextBox = new TextBox();
			this.myOKButton = new Button();
			((System.ComponentModel.ISupportInitialize)(this.myApplicationPictureBox)).BeginInit();
			this.SuspendLayout();
			this.myApplicationPictureBox.Location = new Point(12, 12);
			this.myApplicationPictureBox.Name = "myApplicationPictureBox";
			this.myApplicationPictureBox.Size = new Size(48, 48);
			this.myApplicationPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			this.myMessageLabel.Location = new Point(72, 12);
			this.myMessageLabel.Name = "myMessageLabel";
			this.myMessageLabel.Size = new Size(400, 48);
			this.myExceptionTextBox.Location = new Point(12, 68);
			this.myExceptionTextBox.Multiline = true;
			this.myExceptionTextBox.Name = "myExceptionTextBox";
			this.myExceptionTextBox.ReadOnly = true;
			this.myExceptionTextBox.ScrollBars = ScrollBars.Both;
			this.myExceptionTextBox.Size = new Size(460, 200);
			this.myExceptionTextBox.WordWrap = false;
			this.myOKButton.DialogResult = DialogResult.OK;
			this.myOKButton.Location = new Point(397, 276);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new Size(75, 23);
			this.myOKButton.TabIndex = 0;
			this.myOKButton.Text = "閉じる(&C)";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.myOKButton;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(484, 311);
			this.Controls.Add(this.myApplicationPictureBox);
			this.Controls.Add(this.myMessageLabel);
			this.Controls.Add(this.myExceptionTextBox);
			this.Controls.Add(this.myOKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionMessageForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.myApplicationPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
