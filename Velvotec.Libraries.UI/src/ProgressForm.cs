/*
 * Shows a borderless, topmost tool-window progress popup near the bottom-right corner of the
 * primary screen. Callers set the target count through Initialize or TargetProgressCount, then
 * advance CurrentProgressCount or call IncrementCounter. Each change recomputes the percentage,
 * which rewrites the percentage label and paints the bar. Reaching 100 % sets DialogResult to OK
 * and, when EnabledAutoClose is on, stops the timer and closes the form. The Show overloads start
 * TimeWatch and a one-second timer that extrapolates the remaining time. Cancel stops that timer,
 * raises Canceled, and closes the form.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Velvotec.Libraries.Diagnostics;
using Velvotec.Libraries.Mathematics;
using Velvotec.Libraries.UI.Windows;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// ProgressForm の概要の説明です。
	/// </summary>
	public class ProgressForm : ExtendableForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel myPanel;
		private System.Windows.Forms.Button myCancelButton;
		private System.Windows.Forms.Label myProgressLabel;
		private System.Windows.Forms.Label myTitleLabel;
		private System.Windows.Forms.Label myPercentageLabel;
		private System.Windows.Forms.Label myTimeLabel;
		private ProgressBarPanel myProgressPictureBox;

		/// <summary>
		/// This is the Win32 extended window style for a tool window, which keeps the form off the
		/// taskbar and the Alt+Tab list.
		/// </summary>
		private const int WS_EX_TOOLWINDOW = 0x80;

		public ProgressForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			LayoutEngine = new NullLayoutEngine();

			TopMost = true;

			Renderer = new ControlRenderer( new System.Drawing.Drawing2D.LinearGradientBrush( ClientRectangle, SystemColors.ControlDark, SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical ), SystemPens.ActiveBorder, 4 );

			Shown += delegate
				{ 
					BringToFront();
					FormExtender.Active( this );
				};

			StartPosition = FormStartPosition.Manual;
			
			// Uses the size set by InitializeComponent and keeps a 2 px margin. If the form is
			// 815×94 on a 1920×1080 primary screen, it lands at (1103, 984).
			Location = new Point( System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width  - Width  - 2, 
				System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - Height - 2 );
		}
		/// <summary>
		/// Returns the form's own cancel button so callers can change it. Accessed through
		/// ProgressForm, this replaces the inherited form property of the same name.
		/// </summary>
		public System.Windows.Forms.Button CancelButton
		{
			get
			{
				return myCancelButton;
			}
		}
		private bool     _enabledAutoClose = true;
		private bool     _enabledProgressInfomation = true;
		/// <summary>
		/// Shows or hides the time label, the percentage label and the bar together. The title,
		/// message and cancel button stay visible.
		/// </summary>
		public bool EnabledProgressInfomation
		{
			get
			{
				return _enabledProgressInfomation;
			}
			set
			{
				if( value == _enabledProgressInfomation )
				{ 
					return; 
				}

				_enabledProgressInfomation = value;

				if( _enabledProgressInfomation )
				{
					myTimeLabel.Show();
					myPercentageLabel.Show();
					myProgressPictureBox.Show();
				}
				else
				{
					myTimeLabel.Hide();
					myPercentageLabel.Hide();
					myProgressPictureBox.Hide();
				}
			}
		}
		private System.Windows.Forms.Timer _timeCountTimer;
		private System.Windows.Forms.Timer TimeCountTimer
		{
			get
			{
				// The timer is created on first use, and the Tick handler is attached only once.
				if( _timeCountTimer == null )
				{
					_timeCountTimer = new System.Windows.Forms.Timer();
					_timeCountTimer.Interval = 1000;
					_timeCountTimer.Tick +=delegate
					{
						// No estimate is made until some progress exists, because a zero rate
						// gives no finite goal time.
						if( ProgressPercentage == 0 )
						{
							return;
						}

						try
						{
							// The estimate assumes progress keeps its average rate so far. At 1 %
							// after 1 s, the goal is 100 s, so 99 s remain, shown as "残り 1 分 39
							// 秒".
							var anElapsedSecondsPerProgressPercentage = ( ProgressPercentage / TimeWatch.ElapsedSeconds );
							var aTimeGoalSeconds  = 100.0 / anElapsedSecondsPerProgressPercentage;
							var aTimeRemainSeconds  = ( aTimeGoalSeconds - TimeWatch.ElapsedSeconds );

							if( 60.0 <= aTimeRemainSeconds )
							{
								var aTimeRemainMinutes = Math.Floor( aTimeRemainSeconds / 60.0 );

								aTimeRemainSeconds = aTimeRemainSeconds - ( aTimeRemainMinutes * 60.0 );

								myTimeLabel.Text  = "残り " + ( ( int )aTimeRemainMinutes ) + " 分 " + ( int )aTimeRemainSeconds + " 秒";
							}
							else
							{
								myTimeLabel.Text  = "残り " + ( int )aTimeRemainSeconds + " 秒";
							}

							System.Windows.Forms.Application.DoEvents();
						}
						catch
						{
						}
					};
				}

				return _timeCountTimer;
			}
		}
		private int _timeCount;
		private int TimeCount
		{
			get
			{
				return _timeCount;
			}
		}

		private DateTime _startTime = DateTime.Now;

		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams aCreateParams = base.CreateParams;

				// The tool-window bit is added on top of whatever styles the base form supplies.
				aCreateParams.ExStyle |= WS_EX_TOOLWINDOW;

				return aCreateParams;
			}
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
			this.myPanel = new System.Windows.Forms.Panel();
			this.myProgressPictureBox = new ProgressBarPanel();
			this.myTimeLabel = new System.Windows.Forms.Label();
			this.myPercentageLabel = new System.Windows.Forms.Label();
			this.myCancelButton = new System.Windows.Forms.Button();
			this.myProgressLabel = new System.Windows.Forms.Label();
			this.myTitleLabel = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.myPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// myPanel
			// 
			this.myPanel.BackColor = System.Drawing.Color.White;
			this.myPanel.Controls.Add(this.myProgressPictureBox);
			this.myPanel.Controls.Add(this.myTimeLabel);
			this.myPanel.Controls.Add(this.myPercentageLabel);
			this.myPanel.Controls.Add(this.myCancelButton);
			this.myPanel.Controls.Add(this.myProgressLabel);
			this.myPanel.Controls.Add(this.myTitleLabel);
			this.myPanel.Controls.Add(this.pictureBox1);
			this.myPanel.Location = new System.Drawing.Point(2, 2);
			this.myPanel.Name = "myPanel";
			this.myPanel.Size = new System.Drawing.Size(811, 89);
			this.myPanel.TabIndex = 1;
			// 
			// myProgressPictureBox
			// 
			this.myProgressPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.myProgressPictureBox.CausesValidation = false;
			this.myProgressPictureBox.CurrentCount = 0;
			this.myProgressPictureBox.Location = new System.Drawing.Point(65, 37);
			this.myProgressPictureBox.Name = "myProgressPictureBox";
			this.myProgressPictureBox.Size = new System.Drawing.Size(723, 15);
			this.myProgressPictureBox.TabIndex = 7;
			this.myProgressPictureBox.TargetCount = 0;
			this.myProgressPictureBox.Text = "progressBarPanel1";
			// 
			// myTimeLabel
			// 
			this.myTimeLabel.Location = new System.Drawing.Point(521, 65);
			this.myTimeLabel.Name = "myTimeLabel";
			this.myTimeLabel.Size = new System.Drawing.Size(135, 12);
			this.myTimeLabel.TabIndex = 6;
			this.myTimeLabel.Text = "残り 0 秒";
			this.myTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myTimeLabel.Click += new System.EventHandler(this.myTimeLabel_Click);
			// 
			// myPercentageLabel
			// 
			this.myPercentageLabel.Location = new System.Drawing.Point(645, 64);
			this.myPercentageLabel.Name = "myPercentageLabel";
			this.myPercentageLabel.Size = new System.Drawing.Size(63, 12);
			this.myPercentageLabel.TabIndex = 5;
			this.myPercentageLabel.Text = "10% 完了";
			this.myPercentageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myPercentageLabel.Click += new System.EventHandler(this.myPercentageLabel_Click);
			// 
			// myCancelButton
			// 
			this.myCancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.myCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.myCancelButton.Location = new System.Drawing.Point(714, 59);
			this.myCancelButton.Name = "myCancelButton";
			this.myCancelButton.Size = new System.Drawing.Size(75, 23);
			this.myCancelButton.TabIndex = 3;
			this.myCancelButton.Text = "&Cancel";
			this.myCancelButton.UseVisualStyleBackColor = false;
			this.myCancelButton.Click += new System.EventHandler(this.myCancelButton_Click);
			// 
			// myProgressLabel
			// 
			this.myProgressLabel.Location = new System.Drawing.Point(63, 22);
			this.myProgressLabel.Name = "myProgressLabel";
			this.myProgressLabel.Size = new System.Drawing.Size(726, 12);
			this.myProgressLabel.TabIndex = 2;
			this.myProgressLabel.Text = "～ をコピーしています。";
			// 
			// myTitleLabel
			// 
			this.myTitleLabel.Location = new System.Drawing.Point(63, 6);
			this.myTitleLabel.Name = "myTitleLabel";
			this.myTitleLabel.Size = new System.Drawing.Size(440, 12);
			this.myTitleLabel.TabIndex = 1;
			this.myTitleLabel.Text = "処理中です";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Velvotec.Properties.Resources.ProgressCircle1;
			this.pictureBox1.Location = new System.Drawing.Point(15, 20);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(42, 42);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(815, 94);
			this.ControlBox = false;
			this.Controls.Add(this.myPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProgressForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ProgressForm";
			this.TopMost = true;
			this.myPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private int _currentProgressCount;
		public int CurrentProgressCount
		{
			get
			{
				return _currentProgressCount;
			}
			set
			{
				if( value == _currentProgressCount )
				{ 
					return; 
				}

				_currentProgressCount = value;

				// The percentage is derived from TargetProgressCount, so the target should be set
				// before counting starts. Changing only the target later does not recompute it.
				ProgressPercentage = MathUtility.GetPercentage( TargetProgressCount, CurrentProgressCount, true );
	
				myProgressPictureBox.CurrentCount = value;

				// Any value of 100 or more counts as finished. When the form is shown modally,
				// setting DialogResult ends the dialog even with EnabledAutoClose off.
				if( 100 <= ProgressPercentage )
				{
					myTitleLabel.Text = "完了しました。";
					DialogResult = DialogResult.OK;

					if( EnabledAutoClose )
					{
						TimeCountTimer.Stop();

						Close();
					}
				}
			}
		}

		private int ProgressPercentage
		{
			get
			{
				return _progressPercentage;
			}
			set
			{
				if( _progressPercentage == value )
				{
					return;
				}

				_progressPercentage = value;

				// The percentage label and the painted bar change only when the whole-number
				// percentage itself changes, because of the equality check above.
				myPercentageLabel.Text = ProgressPercentage + " %";

				System.Drawing.Graphics aGraphics = myProgressPictureBox.CreateGraphics();

				// Paints straight onto the bar control, with the fill width scaled to the
				// percentage. At 50 % of a 723 px bar, the fill is 723*50/100 = 361 px.
				aGraphics.FillRectangle( new System.Drawing.Drawing2D.LinearGradientBrush( new Rectangle( 0, 0, myProgressPictureBox.Width, myProgressPictureBox.Height ), Color.DarkBlue, Color.SkyBlue, System.Drawing.Drawing2D.LinearGradientMode.Vertical ), 
					new Rectangle( 0,0, ProgressPercentage * myProgressPictureBox.Bounds.Width / 100, myProgressPictureBox.Height ) );

				// The border is drawn after the fill and inset by one pixel, so it stays visible
				// inside the control over the fill.
				aGraphics.DrawRectangle( SystemPens.ActiveBorder, 0, 0, myProgressPictureBox.Width - 1, myProgressPictureBox.Height - 1 );
			}
		}

		private System.ComponentModel.EventHandlerList _eventHandlers;

		public System.ComponentModel.EventHandlerList EventHandlers
		{
			get
			{
				// Created on first access, so the Canceled add and remove accessors always have a
				// list to use.
				if( _eventHandlers == null )
				{
					_eventHandlers = new System.ComponentModel.EventHandlerList();
				}
				return _eventHandlers;
			}
		}
		
		public event EventHandler Canceled
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Handlers are combined under the string key "Canceled", and OnCanceled looks them
				// up with the same key.
				EventHandlers.AddHandler( "Canceled", value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler( "Canceled", value );
			}
		}
		
		protected void OnCanceled( EventArgs anEmptyArgs )
		{
			// The pattern match invokes only when at least one handler is registered.
			if( EventHandlers[ "Canceled" ] is EventHandler anEventHandler )
			{ 
				anEventHandler( this, anEmptyArgs );
			}
		}

		private int _targetProgressCount;
		private int _progressPercentage;
		private int count = 0;
		public int TargetProgressCount
		{
			get
			{
				return _targetProgressCount;
			}
			set
			{
				if( value == _targetProgressCount )
				{ 
					return; 
				}

				_targetProgressCount = value;

				myProgressPictureBox.TargetCount = value;
			}
		}

		/// <summary>
		/// Sets the target through the property so the bar gets it too. The percentage label is
		/// reset directly, without touching ProgressPercentage.
		/// </summary>
		public void Initialize( string aTitle, int aTargetCount )
		{
			myTitleLabel.Text = aTitle;
			TargetProgressCount = aTargetCount;
			myPercentageLabel.Text = "0 % 完了";
		}

		public string Message
		{
			get
			{
				return myProgressLabel.Text;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Update repaints the label at once, and DoEvents handles pending messages, so new
				// text appears even while the caller keeps the UI thread busy.
				myProgressLabel.Text = value;
				myProgressLabel.Update();

				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>
		/// This is read only when progress reaches 100 %.
		/// </summary>
		public bool EnabledAutoClose 
		{
			get
			{
				return _enabledAutoClose;
			}
			set
			{
				if( value == _enabledAutoClose )
				{ 
					return; 
				}

				_enabledAutoClose = value;
			}
		}

		public string Title
		{
			get
			{
				return myTitleLabel.Text;
			}
			set
			{
				myTitleLabel.Text = value;
			}
		}

		public void IncrementCounter()
		{
			// Goes through the property, so the percentage and completion handling run on every
			// increment.
			CurrentProgressCount += 1;
		}

		public void Show( IWin32Window aWindow )
		{
			_startTime = DateTime.Now;

			// Both Show overloads start the watch and the timer before displaying. ShowDialog does
			// not pass through them, so no time estimate runs in a modal display.
			TimeWatch.Start();

			TimeCountTimer.Start();

			base.Show( aWindow );
		}

		public new void Show()
		{
			_startTime = DateTime.Now;

			TimeWatch.Start();

			TimeCountTimer.Start();

			base.Show();
		}

		public void Initialize( string aTitle )
		{
			myTitleLabel.Text = aTitle;
			myPercentageLabel.Text = "0 % 完了";
		}

		private void myCancelButton_Click(object sender, System.EventArgs e)
		{
			// The timer is stopped before Canceled is raised, so no estimate tick runs while
			// handlers execute. The button itself also carries DialogResult.Cancel.
			TimeCountTimer.Stop();

			OnCanceled( e );

			Close();
		}

		private void myTimeLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void myPercentageLabel_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
