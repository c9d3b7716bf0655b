using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services
{
	/// <summary>
	/// バージョン情報画面。プログラムの名前、バージョン、著作権、ホームページを表示します。
	/// </summary>
	public class AboutForm : Form
	{
		System.ComponentModel.IContainer components = null;
		PictureBox myApplicationPictureBox;
		Label myApplicationNameLabel;
		Label myVersionLabel;
		Label myCopyrightLabel;
		LinkLabel myUrlLinkLabel;
		Button myOKButton;

		public AboutForm(string anApplicationName, string aVersion, string anUrl, Assembly anAssembly, Bitmap anApplicationBitmap)
		{
			InitializeComponent();
			this.Text = anApplicationName + "について";
			this.myApplicationPictureBox.Image = anApplicationBitmap;
			this.myApplicationNameLabel.Text = anApplicationName;
			this.myVersionLabel.Text = "バージョン " + aVersion;
			this.myCopyrightLabel.Text = copyright(anAssembly);
			// The link label's text is also the address that the click handler starts.
			this.myUrlLinkLabel.Text = anUrl;
		}

		/// <summary>
		/// The assembly's copyright, or "Copyright (C) " and its company when it has none.
		/// </summary>
		private static string copyright(Assembly anAssembly)
		{
			var aCopyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(anAssembly, typeof(AssemblyCopyrightAttribute));
			if (aCopyright != null && aCopyright.Copyright != "") return aCopyright.Copyright;
			var aCompany = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(anAssembly, typeof(AssemblyCompanyAttribute));
			return aCompany == null ? "" : "Copyright (C) " + aCompany.Company;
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
			this.myApplicationNameLabel = new Label();
			this.myVersionLabel = new Label();
			this.myCopyrightLabel = new Label();
			this.myUrlLinkLabel = new LinkLabel();
			this.myOKButton = new Button();
			((System.ComponentModel.ISupportInitialize)(this.myApplicationPictureBox)).BeginInit();
			this.SuspendLayout();
			this.myApplicationPictureBox.Location = new Point(12, 12);
			this.myApplicationPictureBox.Name = "myApplicationPictureBox";
			this.myApplicationPictureBox.Size = new Size(48, 48);
			this.myApplicationPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			this.myApplicationNameLabel.AutoSize = true;
			this.myApplicationNameLabel.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
			this.myApplicationNameLabel.Location = new Point(72, 12);
			this.myApplicationNameLabel.Name = "myApplicationNameLabel";
			this.myVersionLabel.AutoSize = true;
			this.myVersionLabel.Location = new Point(74, 38);
			this.myVersionLabel.Name = "myVersionLabel";
			this.myCopyrightLabel.AutoSize = true;
			this.myCopyrightLabel.Location = new Point(74, 56);
			this.myCopyrightLabel.Name = "myCopyrightLabel";
			this.myUrlLinkLabel.AutoSize = true;
			this.myUrlLinkLabel.Location = new Point(74, 76);
			this.myUrlLinkLabel.Name = "myUrlLinkLabel";
			this.myUrlLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.myUrlLinkLabel_LinkClicked);
			this.myOKButton.DialogResult = DialogResult.OK;
			this.myOKButton.Location = new Point(277, 104);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new Size(75, 23);
			this.myOKButton.TabIndex = 0;
			this.myOKButton.Text = "OK(&O)";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.myOKButton;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(364, 139);
			this.Controls.Add(this.myApplicationPictureBox);
			this.Controls.Add(this.myApplicationNameLabel);
			this.Controls.Add(this.myVersionLabel);
			this.Controls.Add(this.myCopyrightLabel);
			this.Controls.Add(this.myUrlLinkLabel);
			this.Controls.Add(this.myOKButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.myApplicationPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// ホームページのリンククリック時。既定のブラウザで開きます。
		/// </summary>
		private void myUrlLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(this.myUrlLinkLabel.Text);
		}
	}
}
