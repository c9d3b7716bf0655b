/*
 * Collects a mail address and a registration key and checks the pair with
 * ActivateCryptor.IsRegular. Only a passing pair is written to Activate.dat, a relative path that
 * resolves against the current working directory, and then Activator is refreshed from that file.
 * IsActivated reads Activator directly, so it reflects the last check of the file.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Velvotec.Libraries.Cryptography.Activations
{
	/// <summary>
	/// ユーザ登録画面。メールアドレスと登録キーを ActivateCryptor で確かめ、正しいときだけ
	/// Activate.dat に保存します。登録済みかどうかは Activate.dat の確認 (Activator) だけで決まります。
	/// </summary>
	public class RegistForm : Form
	{
		System.ComponentModel.IContainer components = null;
		Label myMailAddressLabel;
		TextBox myMailAddressTextBox;
		Label myKeyLabel;
		TextBox myKeyTextBox;
		Label myMessageLabel;
		Button myOKButton;
		Button myCancelButton;

		public RegistForm()
		{
			InitializeComponent();
			// Refreshes Activator from Activate.dat when the form is created, so IsActivated is
			// current before the form is shown.
			Activator.CheckActivateDatFile();
		}

		/// <summary>
		/// Activate.dat が正しい登録情報を持つとき true。
		/// </summary>
		public bool IsActivated
		{
			get { return Activator.IsActivated; }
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
			this.myMailAddressLabel = new Label();
			this.myMailAddressTextBox = new TextBox();
			this.myKeyLabel = new Label();
			this.myKeyTextBox = new TextBox();
			this.myMessageLabel = new Label();
			this.myOKButton = new Button();
			this.myCancelButton = new Button();
			this.SuspendLayout();
			this.myMailAddressLabel.AutoSize = true;
			this.myMailAddressLabel.Location = new System.Drawing.Point(12, 15);
			this.myMailAddressLabel.Name = "myMailAddressLabel";
			this.myMailAddressLabel.Text = "メールアドレス";
			this.myMailAddressTextBox.Location = new System.Drawing.Point(12, 31);
			this.myMailAddressTextBox.Name = "myMailAddressTextBox";
			this.myMailAddressTextBox.Size = new System.Drawing.Size(360, 19);
			this.myMailAddressTextBox.TabIndex = 0;
			this.myKeyLabel.AutoSize = true;
			this.myKeyLabel.Location = new System.Drawing.Point(12, 60);
			this.myKeyLabel.Name = "myKeyLabel";
			this.myKeyLabel.Text = "登録キー";
			this.myKeyTextBox.Location = new System.Drawing.Point(12, 76);
			this.myKeyTextBox.Name = "myKeyTextBox";
			this.myKeyTextBox.Size = new System.Drawing.Size(360, 19);
			this.myKeyTextBox.TabIndex = 1;
			this.myMessageLabel.ForeColor = System.Drawing.Color.Red;
			this.myMessageLabel.Location = new System.Drawing.Point(12, 104);
			this.myMessageLabel.Name = "myMessageLabel";
			this.myMessageLabel.Size = new System.Drawing.Size(360, 24);
			this.myOKButton.Location = new System.Drawing.Point(204, 134);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new System.Drawing.Size(75, 23);
			this.myOKButton.TabIndex = 2;
			this.myOKButton.Text = "登録(&R)";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.myOKButton.Click += new EventHandler(this.myOKButton_Click);
			this.myCancelButton.DialogResult = DialogResult.Cancel;
			this.myCancelButton.Location = new System.Drawing.Point(285, 134);
			this.myCancelButton.Name = "myCancelButton";
			this.myCancelButton.Size = new System.Drawing.Size(87, 23);
			this.myCancelButton.TabIndex = 3;
			this.myCancelButton.Text = "キャンセル(&C)";
			this.myCancelButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.myOKButton;
			this.CancelButton = this.myCancelButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 169);
			this.Controls.Add(this.myMailAddressLabel);
			this.Controls.Add(this.myMailAddressTextBox);
			this.Controls.Add(this.myKeyLabel);
			this.Controls.Add(this.myKeyTextBox);
			this.Controls.Add(this.myMessageLabel);
			this.Controls.Add(this.myOKButton);
			this.Controls.Add(this.myCancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ユーザ登録";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 登録ボタンクリック時。正しくない入力はメッセージを出して画面に残ります。
		/// </summary>
		private void myOKButton_Click(object sender, EventArgs e)
		{
			// Both inputs are trimmed, so surrounding spaces never reach the check or the file,
			// and whitespace-only input counts as empty.
			string aMailAddress = this.myMailAddressTextBox.Text.Trim();
			string aKeyText = this.myKeyTextBox.Text.Trim();
			if (aMailAddress == "" || aKeyText == "")
			{
				this.myMessageLabel.Text = "メールアドレスと登録キーを入力してください。";
				return;
			}
			if (!ActivateCryptor.IsRegular(aMailAddress, aKeyText))
			{
				this.myMessageLabel.Text = "メールアドレスまたは登録キーが正しくありません。";
				return;
			}
			// Activator reads the same file: the mail address on the first line, the key on the second.
			System.IO.File.WriteAllText("Activate.dat", aMailAddress + Environment.NewLine + aKeyText, Encoding.UTF8);
			// Rereads the file that was just written, so Activator.IsActivated is already true
			// when the caller sees DialogResult.OK.
			Activator.CheckActivateDatFile();
			// Only a passing registration sets OK; every failure path returns early, leaving the
			// form open with its message.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
