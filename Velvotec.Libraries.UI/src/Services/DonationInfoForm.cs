/*
 * Shows a fixed-size dialog asking for a donation, built from the application name and fixed
 * Japanese text. The OK button closes it with DialogResult.OK and also answers the Enter key.
 */
using System;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services
{
	/// <summary>
	/// 寄付のご案内画面。プログラムへの寄付の方法を伝えます。
	/// </summary>
	public class DonationInfoForm : Form
	{
		System.ComponentModel.IContainer components = null;
		Label myMessageLabel;
		Button myOKButton;

		public DonationInfoForm(string anApplicationName)
		{
			InitializeComponent();
			this.Text = anApplicationName + "への寄付";
			// Lines are joined with Environment.NewLine, and the blank line separates the request
			// from the note on how to donate.
			this.myMessageLabel.Text = anApplicationName + " は無料でお使いいただけます。" + Environment.NewLine
				+ "気に入っていただけましたら、開発を続けるために寄付をお願いいたします。" + Environment.NewLine + Environment.NewLine
				+ "寄付の方法は " + anApplicationName + " のホームページでご案内しています。" + Environment.NewLine
				+ "ユーザ登録をすると、寄付のボタンとお願いの画面は表示されなくなります。";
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
			this.myMessageLabel = new Label();
			this.myOKButton = new Button();
			this.SuspendLayout();
			this.myMessageLabel.Location = new System.Drawing.Point(12, 12);
			this.myMessageLabel.Name = "myMessageLabel";
			this.myMessageLabel.Size = new System.Drawing.Size(420, 96);
			this.myOKButton.DialogResult = DialogResult.OK;
			this.myOKButton.Location = new System.Drawing.Point(357, 116);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new System.Drawing.Size(75, 23);
			this.myOKButton.TabIndex = 0;
			this.myOKButton.Text = "OK(&O)";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.myOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(444, 151);
			this.Controls.Add(this.myMessageLabel);
			this.Controls.Add(this.myOKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DonationInfoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
