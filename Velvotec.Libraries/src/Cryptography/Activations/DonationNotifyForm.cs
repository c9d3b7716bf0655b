/*
 * Builds a fixed-size dialog that asks for a donation and states how many whole days have passed
 * since the given first-use time. The constructor writes the message text, and ShowDialog skips
 * the dialog once Activator reports an activation.
 */
using System;
using System.Windows.Forms;

namespace Velvotec.Libraries.Cryptography.Activations
{
	/// <summary>
	/// 寄付のお願い画面。プログラムを使い始めてからの日数を伝えます。ユーザ登録済み (Activator) なら表示しません。
	/// </summary>
	public class DonationNotifyForm : Form
	{
		System.ComponentModel.IContainer components = null;
		Label myMessageLabel;
		Button myOKButton;

		public DonationNotifyForm(string anApplicationName, DateTime aFirstUsingDateTime)
		{
			InitializeComponent();
			// The cast truncates toward zero: 2.9 days shows as 2, and a first-use time less than
			// a day in the future also gives 0.
			int aDays = (int)(DateTime.Now - aFirstUsingDateTime).TotalDays;
			this.Text = anApplicationName;
			this.myMessageLabel.Text = anApplicationName + " をお使いいただいてから " + aDays + " 日が経ちました。" + Environment.NewLine
				+ "ご利用ありがとうございます。" + Environment.NewLine + Environment.NewLine
				+ anApplicationName + " がお役に立っていましたら、寄付をご検討ください。" + Environment.NewLine
				+ "寄付の後にユーザ登録をすると、この画面は表示されなくなります。";
		}

		/// <summary>
		/// ユーザ登録済みなら表示せずに DialogResult.None を返します。
		/// </summary>
		public new DialogResult ShowDialog()
		{
			// This check runs only when the call goes through a DonationNotifyForm reference,
			// because `new` hides Form.ShowDialog rather than overriding it; a call through a Form
			// reference shows the dialog anyway.
			if (Activator.IsActivated) return DialogResult.None;
			return base.ShowDialog();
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
			this.myMessageLabel.Size = new System.Drawing.Size(380, 84);
			this.myOKButton.DialogResult = DialogResult.OK;
			this.myOKButton.Location = new System.Drawing.Point(317, 104);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new System.Drawing.Size(75, 23);
			this.myOKButton.TabIndex = 0;
			this.myOKButton.Text = "OK(&O)";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.myOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(404, 139);
			this.Controls.Add(this.myMessageLabel);
			this.Controls.Add(this.myOKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DonationNotifyForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
