/*
 * Holds an order's inputs and shows the computed share count, purchase amount and three price
 * levels, plus a memo, a countdown alarm and four daily session alarms. Every edit to the six
 * inputs flows through one handler into SettingData and Calculate and then out to the result
 * labels. A one-second timer calls RingAlarms, which fires the countdown and checks the session
 * alarms once per minute. SettingData is the shared state: the constructor loads it, input edits
 * and the alarm dialog write to it, and it is saved when the dialog is accepted and when the form
 * closes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using Velvotec.Libraries.Media;
using Velvotec.Libraries.UI.Windows;
using Velvotec.Applications.OrderCalculator.Data;

namespace Velvotec.Applications.OrderCalculator
{
	/// <summary>
	/// 注文の入力と計算結果、メモ、アラームのメインウィンドウです。設定は SettingData に保持し、閉じる時に保存します。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox myToushigakuTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox myTanikabuTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox myKaineTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox myHantenritsuTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox mySashineWariaiTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox myGyakusashineWariaiTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label myKabusuLabel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label myKingakuLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label mySashineLabel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label myGyakusashineLabel;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label myHantenLabel;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox myMemoTextBox;
		private System.Windows.Forms.Button myAlarmStartButton;
		private System.Windows.Forms.Label myRemainingTimeLabel;
		private System.Windows.Forms.Button myAlarmSettingButton;
		private System.Windows.Forms.Timer myTimer;
		private System.ComponentModel.IContainer components = null;

		private SettingData mySettingData;
		/// <summary>タイマーアラームを鳴らす時刻です。止まっている時は DateTime.MinValue です。</summary>
		private DateTime myAlarmTime = DateTime.MinValue;
		/// <summary>寄付き・引けのアラームを最後に調べた時刻 (分まで) です。同じ分に二度鳴らしません。</summary>
		private DateTime mySessionAlarmMinute = DateTime.MinValue;

		public MainForm()
		{
			InitializeComponent();

			// Each Text assignment below raises TextChanged, which is already hooked. Nothing is
			// written back until the last box is filled and all six parse.
			mySettingData = new SettingData(Assembly.GetExecutingAssembly());
			mySettingData.Load();
			Location = mySettingData.Location;
			myToushigakuTextBox.Text = mySettingData.Toushigaku.ToString();
			myTanikabuTextBox.Text = mySettingData.Tanikabu.ToString();
			myKaineTextBox.Text = mySettingData.Kaine.ToString();
			myHantenritsuTextBox.Text = mySettingData.Hantenritsu.ToString();
			mySashineWariaiTextBox.Text = mySettingData.SashineWariai.ToString();
			myGyakusashineWariaiTextBox.Text = mySettingData.GyakusashineWariai.ToString();
			myMemoTextBox.Text = mySettingData.Memo;
			// Called once here so the remaining-time label is filled and the current minute is
			// recorded before the first tick.
			RingAlarms(DateTime.Now);
		}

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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.myToushigakuTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.myTanikabuTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.myKaineTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.myHantenritsuTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.mySashineWariaiTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.myGyakusashineWariaiTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.myKabusuLabel = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.myKingakuLabel = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.mySashineLabel = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.myGyakusashineLabel = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.myHantenLabel = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.myMemoTextBox = new System.Windows.Forms.TextBox();
			this.myAlarmStartButton = new System.Windows.Forms.Button();
			this.myRemainingTimeLabel = new System.Windows.Forms.Label();
			this.myAlarmSettingButton = new System.Windows.Forms.Button();
			this.myTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// 入力 (label1-6, my*TextBox): 値が変わる度に SettingData へ入れて計算し直します。
			// 
			AddControl(this.label1, "label1", "投資額", 12, 15, 90);
			AddControl(this.myToushigakuTextBox, "myToushigakuTextBox", "", 110, 12, 100);
			AddControl(this.label2, "label2", "単位株", 12, 40, 90);
			AddControl(this.myTanikabuTextBox, "myTanikabuTextBox", "", 110, 37, 100);
			AddControl(this.label3, "label3", "買値", 12, 65, 90);
			AddControl(this.myKaineTextBox, "myKaineTextBox", "", 110, 62, 100);
			AddControl(this.label4, "label4", "反転率[%]", 12, 90, 90);
			AddControl(this.myHantenritsuTextBox, "myHantenritsuTextBox", "", 110, 87, 100);
			AddControl(this.label5, "label5", "指値割合", 12, 115, 90);
			AddControl(this.mySashineWariaiTextBox, "mySashineWariaiTextBox", "", 110, 112, 100);
			AddControl(this.label6, "label6", "逆指値割合", 12, 140, 90);
			AddControl(this.myGyakusashineWariaiTextBox, "myGyakusashineWariaiTextBox", "", 110, 137, 100);
			foreach (TextBox aTextBox in new TextBox[] { this.myToushigakuTextBox, this.myTanikabuTextBox, this.myKaineTextBox, this.myHantenritsuTextBox, this.mySashineWariaiTextBox, this.myGyakusashineWariaiTextBox })
			{
				aTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				aTextBox.TextChanged += new System.EventHandler(this.myInputTextBox_TextChanged);
			}
			// 
			// 計算結果 (label7-11, my*Label)
			// 
			AddControl(this.label7, "label7", "株数", 12, 175, 90);
			AddControl(this.myKabusuLabel, "myKabusuLabel", "", 110, 175, 100);
			AddControl(this.label8, "label8", "購入金額", 12, 195, 90);
			AddControl(this.myKingakuLabel, "myKingakuLabel", "", 110, 195, 100);
			AddControl(this.label9, "label9", "指値", 12, 215, 90);
			AddControl(this.mySashineLabel, "mySashineLabel", "", 110, 215, 100);
			AddControl(this.label10, "label10", "逆指値", 12, 235, 90);
			AddControl(this.myGyakusashineLabel, "myGyakusashineLabel", "", 110, 235, 100);
			AddControl(this.label11, "label11", "反転値", 12, 255, 90);
			AddControl(this.myHantenLabel, "myHantenLabel", "", 110, 255, 100);
			foreach (Label aLabel in new Label[] { this.myKabusuLabel, this.myKingakuLabel, this.mySashineLabel, this.myGyakusashineLabel, this.myHantenLabel })
			{
				aLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			}
			// 
			// myMemoTextBox
			// 
			AddControl(this.label12, "label12", "メモ", 12, 285, 90);
			AddControl(this.myMemoTextBox, "myMemoTextBox", "", 12, 300, 198);
			this.myMemoTextBox.Multiline = true;
			this.myMemoTextBox.Height = 60;
			// 
			// アラーム
			// 
			AddControl(this.myAlarmStartButton, "myAlarmStartButton", "アラーム開始", 12, 372, 90);
			this.myAlarmStartButton.Click += new System.EventHandler(this.myAlarmStartButton_Click);
			AddControl(this.myRemainingTimeLabel, "myRemainingTimeLabel", "", 110, 377, 100);
			this.myRemainingTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			AddControl(this.myAlarmSettingButton, "myAlarmSettingButton", "アラーム設定...", 12, 401, 198);
			this.myAlarmSettingButton.Click += new System.EventHandler(this.myAlarmSettingButton_Click);
			this.myTimer.Enabled = true;
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(222, 436);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "OrderCalculator";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>コントロールを名前、文字列、位置、幅で配置してフォームに加えます。</summary>
		private void AddControl(Control aControl, string aName, string aText, int anX, int aY, int aWidth)
		{
			aControl.Name = aName;
			aControl.Text = aText;
			// Labels get height 15 and other controls 23. TabIndex follows the order of adding, so
			// tab order matches the calls in InitializeComponent.
			aControl.SetBounds(anX, aY, aWidth, aControl is Label ? 15 : 23);
			aControl.TabIndex = this.Controls.Count;
			this.Controls.Add(aControl);
		}
		#endregion

		/// <summary>
		/// 株数 floor(投資額 / (買値 × 単位株)) × 単位株、購入金額、指値、逆指値、反転値をこの順に返します。
		/// 買値か単位株が 0 の時は計算できないので null を返します。
		/// </summary>
		private static double[] Calculate(SettingData aData)
		{
			// Guards the divisor on the next line against zero.
			if (aData.Kaine == 0 || aData.Tanikabu == 0) { return null; }

			// Integer division rounds down to whole lots, and the long cast keeps Kaine × Tanikabu
			// from overflowing int. For example, 1,000,000 / (1,500 × 100) = 6 lots, which is 600
			// shares and a purchase amount of 900,000.
			long lKabusu = aData.Toushigaku / ((long)aData.Kaine * aData.Tanikabu) * aData.Tanikabu;
			// The three ratios are percentages of the buy price. With Kaine 1,500, SashineWariai
			// 10, GyakusashineWariai 5 and Hantenritsu 3, the results are 1,650, 1,425 and 1,455.
			return new double[] {
				lKabusu,
				lKabusu * aData.Kaine,
				aData.Kaine * (1 + aData.SashineWariai / 100),
				aData.Kaine * (1 - aData.GyakusashineWariai / 100),
				aData.Kaine * (1 - aData.Hantenritsu / 100) };
		}

		/// <summary>
		/// 入力が全て数値ならば SettingData に入れて計算し直します。空や数値でない入力があれば結果は空です。
		/// </summary>
		private void myInputTextBox_TextChanged(object sender, EventArgs e)
		{
			int lToushigaku, lTanikabu, lKaine;
			double lHantenritsu, lSashineWariai, lGyakusashineWariai;
			double[] lResults = null;
			// The short-circuit && means SettingData is updated only when all six values parse, so
			// a half-typed value never overwrites a stored one.
			if (int.TryParse(myToushigakuTextBox.Text, out lToushigaku) && int.TryParse(myTanikabuTextBox.Text, out lTanikabu)
				&& int.TryParse(myKaineTextBox.Text, out lKaine) && double.TryParse(myHantenritsuTextBox.Text, out lHantenritsu)
				&& double.TryParse(mySashineWariaiTextBox.Text, out lSashineWariai) && double.TryParse(myGyakusashineWariaiTextBox.Text, out lGyakusashineWariai))
			{
				mySettingData.Toushigaku = lToushigaku;
				mySettingData.Tanikabu = lTanikabu;
				mySettingData.Kaine = lKaine;
				mySettingData.Hantenritsu = lHantenritsu;
				mySettingData.SashineWariai = lSashineWariai;
				mySettingData.GyakusashineWariai = lGyakusashineWariai;
				lResults = Calculate(mySettingData);
			}

			Label[] lLabels = { myKabusuLabel, myKingakuLabel, mySashineLabel, myGyakusashineLabel, myHantenLabel };
			for (int i = 0; i < lLabels.Length; i++)
			{
				// The label order must match the array order from Calculate. "#,0.##" adds group
				// separators and at most two decimals, so 1425.5 becomes "1,425.5".
				lLabels[i].Text = lResults == null ? "" : lResults[i].ToString("#,0.##");
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Saved so the constructor can restore the position, which takes effect because
			// StartPosition is Manual.
			mySettingData.Location = Location;
			mySettingData.Memo = myMemoTextBox.Text;
			mySettingData.Save();
		}

		private void myAlarmSettingButton_Click(object sender, EventArgs e)
		{
			using (AlarmSettingForm lForm = new AlarmSettingForm())
			{
				lForm.InitializeBy(mySettingData);
				if (lForm.ShowDialog(this) == DialogResult.OK)
				{
					lForm.BuildData(mySettingData);
					mySettingData.Save();
					// The minute that began while the dialog was open was checked with the old settings.
					mySessionAlarmMinute = DateTime.MinValue;
				}
			}
		}

		private void myAlarmStartButton_Click(object sender, EventArgs e)
		{
			// Pressing again while the alarm runs replaces the target time, restarting the
			// countdown.
			myAlarmTime = DateTime.Now + mySettingData.AlarmTimeSpan;
		}

		private void myTimer_Tick(object sender, EventArgs e)
		{
			RingAlarms(DateTime.Now);
		}

		/// <summary>
		/// aNow の時点で、時間になったタイマーアラームと、その時分の寄付き・引けのアラームを鳴らし、残り時間を表示します。
		/// </summary>
		private void RingAlarms(DateTime aNow)
		{
			// DateTime.MinValue marks a stopped alarm.
			if (myAlarmTime != DateTime.MinValue && myAlarmTime <= aNow)
			{
				// Cleared before the sound plays, so the alarm fires once and the label falls back
				// to the configured span.
				myAlarmTime = DateTime.MinValue;
				// Brought to the front before the sound's thread starts: under Mono, two threads loading
				// Windows.APIs at once can miss its dllmap (DllNotFoundException).
				if (mySettingData.EnabledWindowMoveToFrontByAlarm) { this.SetForegroundWindow(); this.Active(); }
				Sound.PlayAsynchronous(mySettingData.AlarmFile);
			}
			// When stopped, the label shows the configured span; while running, it shows the time
			// left.
			myRemainingTimeLabel.Text = (myAlarmTime == DateTime.MinValue ? mySettingData.AlarmTimeSpan : myAlarmTime - aNow).ToString(@"hh\:mm\:ss");

			// Truncates to the minute for comparison with the last checked minute.
			DateTime lMinute = new DateTime(aNow.Year, aNow.Month, aNow.Day, aNow.Hour, aNow.Minute, 0);
			// The timer ticks every second, so without this a session alarm would play on every
			// tick of its matching minute.
			if (lMinute == mySessionAlarmMinute) { return; }
			mySessionAlarmMinute = lMinute;
			// The four session alarms are checked independently, so two set to the same hour and
			// minute both play.
			RingSessionAlarm(aNow, mySettingData.EnabledZenbaYoritsukiAlarm, mySettingData.ZenbaYoritsukiAlarmHour, mySettingData.ZenbaYoritsukiMinutes, mySettingData.ZenbaYoritsukiAlarmFile);
			RingSessionAlarm(aNow, mySettingData.EnabledZenbikeAlarm, mySettingData.ZenbikeAlarmHour, mySettingData.ZenbikeAlarmMinutes, mySettingData.ZenbikeAlarmFile);
			RingSessionAlarm(aNow, mySettingData.EnabledGobaYoritsukiAlarm, mySettingData.GobaYoritsukiAlarmHour, mySettingData.GobaYoritsukiMinutes, mySettingData.GobaYoritsukiAlarmFile);
			RingSessionAlarm(aNow, mySettingData.EnabledOobikeAlarm, mySettingData.OobikeAlarmHour, mySettingData.OobikeAlarmMinutes, mySettingData.OobikeAlarmFile);
		}

		private static void RingSessionAlarm(DateTime aNow, bool anEnabled, int anHour, int aMinute, Velvotec.Libraries.IO.File aFile)
		{
			if (anEnabled && aNow.Hour == anHour && aNow.Minute == aMinute) { Sound.PlayAsynchronous(aFile); }
		}
	}
}
