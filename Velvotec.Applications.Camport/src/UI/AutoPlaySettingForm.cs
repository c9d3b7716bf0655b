/*
 * Lets the user register or remove the application as a Windows AutoPlay handler and choose
 * whether its command is launched with /auto. Toggling either check box while the form is visible
 * writes or deletes registry entries at once, under the HKEY_LOCAL_MACHINE AutoplayHandlers keys
 * and HKEY_CLASSES_ROOT\CamportAutoPlay. OK only saves the check box states to Manager.Settings
 * and Cancel just closes, so Cancel does not undo registry changes. The starting states come from
 * the settings getters, which read those same registry keys back.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;

namespace Velvotec.Applications.Camport.UI {
	public class AutoPlaySettingForm : Form {
		System.ComponentModel.IContainer components = null;
		Button myOKButton;
		Button myCancelButton;
		CheckBox myEnabledRegistCheckBox;
		CheckBox myEnabledAutoCheckBox;
		RegistryKey _camportAutoPlayRegistryKey;
		RegistryKey _playVideoFilesOnArrivalRegistryKey;
		RegistryKey _showPicturesOnArrivalRegistryKey;
		RegistryKey _mixedContentOnArrivalRegistryKey;

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			this.myOKButton = new Button();
			this.myCancelButton = new Button();
			this.myEnabledRegistCheckBox = new CheckBox();
			this.myEnabledAutoCheckBox = new CheckBox();
			this.SuspendLayout();
			// 
			// myOKButton
			// 
			this.myOKButton.Location = new System.Drawing.Point(189, 96);
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Size = new System.Drawing.Size(95, 23);
			this.myOKButton.TabIndex = 0;
			this.myOKButton.Text = "OK(&O)";
			this.myOKButton.UseVisualStyleBackColor = true;
			this.myOKButton.Click += new EventHandler(myOKButton_Click);
			// 
			// myCancelButton
			// 
			this.myCancelButton.Location = new System.Drawing.Point(88, 96);
			this.myCancelButton.Name = "myCancelButton";
			this.myCancelButton.Size = new System.Drawing.Size(95, 23);
			this.myCancelButton.TabIndex = 1;
			this.myCancelButton.Text = "キャンセル(&C)";
			this.myCancelButton.UseVisualStyleBackColor = true;
			this.myCancelButton.Click += new EventHandler(myCancelButton_Click);
			// 
			// myEnabledRegistCheckBox
			// 
			this.myEnabledRegistCheckBox.AutoSize = true;
			this.myEnabledRegistCheckBox.Location = new System.Drawing.Point(23, 24);
			this.myEnabledRegistCheckBox.Name = "myEnabledRegistCheckBox";
			this.myEnabledRegistCheckBox.Size = new System.Drawing.Size(176, 16);
			this.myEnabledRegistCheckBox.TabIndex = 2;
			this.myEnabledRegistCheckBox.Text = "Camportを自動再生に登録する";
			this.myEnabledRegistCheckBox.UseVisualStyleBackColor = true;
			// 
			// myEnabledAutoCheckBox
			// 
			this.myEnabledAutoCheckBox.AutoSize = true;
			this.myEnabledAutoCheckBox.Enabled = false;
			this.myEnabledAutoCheckBox.Location = new System.Drawing.Point(23, 56);
			this.myEnabledAutoCheckBox.Name = "myEnabledAutoCheckBox";
			this.myEnabledAutoCheckBox.Size = new System.Drawing.Size(183, 16);
			this.myEnabledAutoCheckBox.TabIndex = 3;
			this.myEnabledAutoCheckBox.Text = "選択と同時に振り分け処理を行う";
			this.myEnabledAutoCheckBox.UseVisualStyleBackColor = true;
			// 
			// AutoPlaySettingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(294, 129);
			this.ControlBox = false;
			this.Controls.Add(this.myEnabledAutoCheckBox);
			this.Controls.Add(this.myEnabledRegistCheckBox);
			this.Controls.Add(this.myCancelButton);
			this.Controls.Add(this.myOKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AutoPlaySettingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "自動再生の設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public AutoPlaySettingForm() {
			this.InitializeComponent();
			// Hooked up before the starting states are assigned below. While the form is not yet
			// visible, this handler only enables the automatic check box and leaves the registry
			// alone.
			this.myEnabledRegistCheckBox.CheckedChanged += delegate(object sender, EventArgs e) {
				if (this.myEnabledRegistCheckBox.Checked) {
					this.myEnabledAutoCheckBox.Enabled = true;
				}
				if (this.Visible == false) return;
				if (this.myEnabledRegistCheckBox.Checked) {
					this.registAutoPlay();
					this.myEnabledAutoCheckBox.Enabled = true;
				} else {
					this.unregistAutoPlay();
					this.myEnabledAutoCheckBox.Enabled = false;
				}
			};
			this.myEnabledAutoCheckBox.CheckedChanged += delegate(object sender, EventArgs e) {
				if (this.Visible == false) return;
				// Both branches that keep the registration rewrite the command through
				// registAutoPlay, adding or dropping /auto; the handler is removed only when both
				// boxes are clear.
				if (this.myEnabledAutoCheckBox.Checked) {
					this.registAutoPlay();
				} else {
					if (this.myEnabledRegistCheckBox.Checked) {
						this.registAutoPlay();
					} else {
						this.unregistAutoPlay();
					}
				}
			};
			// Setting Checked here fires the handlers above, but Visible is still false, so no
			// registry write happens.
			this.myEnabledRegistCheckBox.Checked = Manager.Settings.EnabledRegistAutoPlay;
			this.myEnabledAutoCheckBox.Checked = Manager.Settings.EnabledAutomaticAutoPlay;
		}

		RegistryKey MixedContentOnArrivalRegistryKey {
			get {
				if (_mixedContentOnArrivalRegistryKey == null) {
					// CreateSubKey opens the key or creates it if absent, so just reading one of
					// these properties, even from unregistAutoPlay, creates the key. Each key
					// stays open and cached for the form's lifetime.
					_mixedContentOnArrivalRegistryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\AutoplayHandlers\\EventHandlers\\MixedContentOnArrival");
				}
				return _mixedContentOnArrivalRegistryKey;
			}
		}
		RegistryKey ShowPicturesOnArrivalRegistryKey {
			get {
				if (_showPicturesOnArrivalRegistryKey == null) {
					_showPicturesOnArrivalRegistryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\AutoplayHandlers\\EventHandlers\\ShowPicturesOnArrival");
				}
				return _showPicturesOnArrivalRegistryKey;
			}
		}
		RegistryKey PlayVideoFilesOnArrivalRegistryKey {
			get {
				if (_playVideoFilesOnArrivalRegistryKey == null) {
					_playVideoFilesOnArrivalRegistryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\AutoplayHandlers\\EventHandlers\\PlayVideoFilesOnArrival");
				}
				return _playVideoFilesOnArrivalRegistryKey;
			}
		}
		RegistryKey CamportAutoPlayRegistryKey {
			get {
				if (_camportAutoPlayRegistryKey == null) {
					_camportAutoPlayRegistryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\AutoplayHandlers\\Handlers\\CamportAutoPlay");
				}
				return _camportAutoPlayRegistryKey;
			}
		}
		void registAutoPlay() {
			try {
				// Adds an empty named value under each of the three arrival events, which lists
				// the handler for mixed, picture and video content.
				MixedContentOnArrivalRegistryKey.SetValue("CamportAutoPlay", "");

				ShowPicturesOnArrivalRegistryKey.SetValue("CamportAutoPlay", "");

				PlayVideoFilesOnArrivalRegistryKey.SetValue("CamportAutoPlay", "");

				CamportAutoPlayRegistryKey.SetValue("Action", "写真や動画を取り込む");
				CamportAutoPlayRegistryKey.SetValue("Provider", "Camport");
				CamportAutoPlayRegistryKey.SetValue("InvokeProgID", "CamportAutoPlay");
				CamportAutoPlayRegistryKey.SetValue("InvokeVerb", "open");
				// Backslashes are doubled and icon index 0 is appended: C:\App\c.exe becomes
				// C:\\App\\c.exe,0.
				CamportAutoPlayRegistryKey.SetValue("DefaultIcon", Manager.FilePath.Replace("\\", "\\\\") + ",0");
				RegistryKey shellOpenKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("CamportAutoPlay\\shell\\open");
				shellOpenKey.SetValue("", "写真や動画を取り込む");
				shellOpenKey.Close();
				RegistryKey commandKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("CamportAutoPlay\\shell\\open\\command");
				// The /auto suffix is what Settings.EnabledAutomaticAutoPlay looks for when it
				// reads the setting back.
				if (this.myEnabledAutoCheckBox.Checked) {
					commandKey.SetValue("", Manager.FilePath + " %L /auto");
				} else {
					commandKey.SetValue("", Manager.FilePath + " %L");
				}
				commandKey.Close();
				System.Windows.Forms.Application.DoEvents();
			} catch (Exception e) {
				try {
					// Unchecking fires the check box handler while the form is visible, which runs
					// unregistAutoPlay with its own three-second pause before this method
					// continues. The nested try discards any failure from that call.
					this.myEnabledRegistCheckBox.Checked = false;
				} catch { }
				this.myEnabledAutoCheckBox.Enabled = false;
				Manager.ShowExceptionMessage(e);
			}
			// Runs after success and failure alike, keeping the form disabled with a wait cursor
			// while the UI thread sleeps for three seconds.
			this.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			Thread.Sleep(3000);
			this.Cursor = Cursors.Default;
			this.Enabled = true;
		}
		void unregistAutoPlay() {
			// Passing false to DeleteValue, and later to DeleteSubKey, makes a missing entry a
			// no-op instead of an exception.
			MixedContentOnArrivalRegistryKey.DeleteValue("CamportAutoPlay", false);

			ShowPicturesOnArrivalRegistryKey.DeleteValue("CamportAutoPlay", false);

			PlayVideoFilesOnArrivalRegistryKey.DeleteValue("CamportAutoPlay", false);

			// The cached handler key is closed and cleared before deletion, so the next
			// registration reopens a fresh key through CreateSubKey.
			if (_camportAutoPlayRegistryKey != null) {
				_camportAutoPlayRegistryKey.Close();
				_camportAutoPlayRegistryKey = null;
			}
			Microsoft.Win32.Registry.LocalMachine.DeleteSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\AutoplayHandlers\\Handlers\\CamportAutoPlay", false);

			try {
				// Any exception from removing the HKEY_CLASSES_ROOT tree, such as when it does not
				// exist, is discarded.
				Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(@"CamportAutoPlay");
			} catch { }

			System.Windows.Forms.Application.DoEvents();
			this.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			Thread.Sleep(3000);
			this.Cursor = Cursors.Default;
			this.Enabled = true;
		}
		private void myOKButton_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.OK;
			// The EnabledRegistAutoPlay setter stores the flag, but its getter reports the
			// registry state instead.
			Manager.Settings.EnabledRegistAutoPlay = this.myEnabledRegistCheckBox.Checked;
			Manager.Settings.EnabledAutomaticAutoPlay = this.myEnabledAutoCheckBox.Checked;
			this.Close();
		}

		private void myCancelButton_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

	}
}
