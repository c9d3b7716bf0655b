/*
 * Shows a borderless, topmost notification with an application icon and name, a message, and a
 * close button, and can close itself after a countdown. Initialze has to be called before the form
 * is shown: it fills in the text, sizes the form around the measured message, and places it at the
 * bottom-right corner of the primary screen. Once the form is shown, a worker counts down on the
 * close button once per second. When AutoCloseMillisecond has passed, the worker closes the form
 * on the form's own thread. The countdown never starts if EnabledAutoClose is false, and it stops
 * if the pointer enters the white panel. ShowDialog lines up any buttons added through
 * AppendBUtton in a row to the left of the close button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Velvotec.Libraries.Diagnostics;
using Velvotec.Libraries.Threading;
using Velvotec.Libraries.UI.Windows;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// PopupForm の概要の説明です。
	/// </summary>
	public class PopupForm : ExtendableForm
	{
		private System.Windows.Forms.Panel myPanel;
		private System.Windows.Forms.Label myApplicationNameLabel;
		private System.Windows.Forms.PictureBox myApplicationPictureBox;
		private System.Windows.Forms.Label myMessageLabel;
		private System.Windows.Forms.PictureBox myMeesgaIconPictureBox;
		private System.Windows.Forms.Button myCloseButton;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private int                            _autoCloseMillisecond = 5000;
		private bool                           _cancelAutoClose;
		private bool                           _enabledAutoClose     = true;
		
		public PopupForm()
		{
			InitializeComponent();

			LayoutEngine = new NullLayoutEngine();

			var aLinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( ClientRectangle, SystemColors.ControlLightLight, SystemColors.ControlDark, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			aLinearGradientBrush.GammaCorrection = true;

			var aRenderer = new ControlRenderer( aLinearGradientBrush, new System.Drawing.Pen( SystemColors.ActiveBorder ), 6 );
			Renderer      = aRenderer;

			myCloseButton.Focus();

			// The countdown starts from Shown, not from the constructor, so time spent before
			// display is not counted.
			Shown += delegate( object sender, EventArgs args )
			{
				var aAsynchronousProcessor = new AsynchronousProcessor();

				aAsynchronousProcessor.Action += delegate 
				{
					FormExtender.Active( this );

					if( !EnabledAutoClose )
					{
						return; 
					}

					TimeWatch.Start();

					do
					{
						// With the default 5000 ms, the first pass shows "&Close( 5 )". After
						// about 1000 ms it shows (5000-1000)/1000.0, which formats as "4".
						myCloseButton.Text = "&Close( " + ( ( AutoCloseMillisecond - TimeWatch.ElapsedMilliseconds ) / 1000.0 ).ToString( "0" ) + " )";

						Thread.Sleep(1000); 

						// The flag is checked after each sleep, so a cancel takes effect within
						// about a second and the label goes back to plain "&Close".
						if( CancelAutoClose )
						{ 
							myCloseButton.Text = "&Close"; 
							return;
						}

					}while( TimeWatch.ElapsedMilliseconds < AutoCloseMillisecond );

					// Hide and Close run on the form's own thread, as Windows Forms requires (Mono's X11
					// driver would wait on this worker thread for the unmap forever).
					Invoke( ( MethodInvoker )delegate { Hide(); Close(); } );
				};

				aAsynchronousProcessor.Start();
			};
		}

		private bool CancelAutoClose
		{
			get
			{
				return _cancelAutoClose;
			}
		}

		public int AutoCloseMillisecond
		{
			get
			{
				return _autoCloseMillisecond;
			}
			set 
			{
				// The loop re-reads this value on every pass, so a change made during a running
				// countdown moves its end.
				if( value == _autoCloseMillisecond )
				{ 
					return;
				}

				_autoCloseMillisecond = value;
			}
		}

		public bool EnabledAutoClose 
		{
			get
			{
				return _enabledAutoClose;
			}
			set
			{
				// This is read only once, when the countdown begins, so changing it later does not
				// stop a countdown already running.
				if( value == _enabledAutoClose )
				{ 
					return; 
				}

				_enabledAutoClose = value;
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
			this.myMeesgaIconPictureBox = new System.Windows.Forms.PictureBox();
			this.myMessageLabel = new System.Windows.Forms.Label();
			this.myApplicationNameLabel = new System.Windows.Forms.Label();
			this.myApplicationPictureBox = new System.Windows.Forms.PictureBox();
			this.myCloseButton = new System.Windows.Forms.Button();
			this.myPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myMeesgaIconPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myApplicationPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// myPanel
			// 
			this.myPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.myPanel.BackColor = System.Drawing.Color.White;
			this.myPanel.Controls.Add(this.myMeesgaIconPictureBox);
			this.myPanel.Controls.Add(this.myMessageLabel);
			this.myPanel.Controls.Add(this.myApplicationNameLabel);
			this.myPanel.Controls.Add(this.myApplicationPictureBox);
			this.myPanel.Location = new System.Drawing.Point(3, 3);
			this.myPanel.Name = "myPanel";
			this.myPanel.Size = new System.Drawing.Size(287, 125);
			this.myPanel.TabIndex = 0;
			this.myPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.myPanel_MouseClick);
			this.myPanel.MouseEnter += new System.EventHandler(this.myPanel_MouseEnter);
			// 
			// myMeesgaIconPictureBox
			// 
			this.myMeesgaIconPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.myMeesgaIconPictureBox.Image = global::Velvotec.Properties.Resources.messageicon_1_;
			this.myMeesgaIconPictureBox.Location = new System.Drawing.Point(238, 69);
			this.myMeesgaIconPictureBox.Name = "myMeesgaIconPictureBox";
			this.myMeesgaIconPictureBox.Size = new System.Drawing.Size(46, 53);
			this.myMeesgaIconPictureBox.TabIndex = 3;
			this.myMeesgaIconPictureBox.TabStop = false;
			// 
			// myMessageLabel
			// 
			this.myMessageLabel.AutoSize = true;
			this.myMessageLabel.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.myMessageLabel.Location = new System.Drawing.Point(18, 69);
			this.myMessageLabel.Name = "myMessageLabel";
			this.myMessageLabel.Size = new System.Drawing.Size(173, 16);
			this.myMessageLabel.TabIndex = 2;
			this.myMessageLabel.Text = "Application からのメッセージ";
			// 
			// myApplicationNameLabel
			// 
			this.myApplicationNameLabel.Font = new System.Drawing.Font("Lucida Sans Unicode", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.myApplicationNameLabel.Location = new System.Drawing.Point(58, 21);
			this.myApplicationNameLabel.Name = "myApplicationNameLabel";
			this.myApplicationNameLabel.Size = new System.Drawing.Size(206, 32);
			this.myApplicationNameLabel.TabIndex = 1;
			this.myApplicationNameLabel.Text = "ApplicationName";
			// 
			// myApplicationPictureBox
			// 
			this.myApplicationPictureBox.Location = new System.Drawing.Point(20, 21);
			this.myApplicationPictureBox.Name = "myApplicationPictureBox";
			this.myApplicationPictureBox.Size = new System.Drawing.Size(32, 32);
			this.myApplicationPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.myApplicationPictureBox.TabIndex = 0;
			this.myApplicationPictureBox.TabStop = false;
			// 
			// myCloseButton
			// 
			this.myCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.myCloseButton.Location = new System.Drawing.Point(210, 134);
			this.myCloseButton.Name = "myCloseButton";
			this.myCloseButton.Size = new System.Drawing.Size(77, 23);
			this.myCloseButton.TabIndex = 1;
			this.myCloseButton.Text = "閉じる";
			this.myCloseButton.UseVisualStyleBackColor = true;
			this.myCloseButton.Click += new System.EventHandler(this.myCloseButton_Click);
			// 
			// PopupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 164);
			this.Controls.Add(this.myCloseButton);
			this.Controls.Add(this.myPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimumSize = new System.Drawing.Size(292, 164);
			this.Name = "PopupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PopupForm";
			this.TopMost = true;
			this.myPanel.ResumeLayout(false);
			this.myPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myMeesgaIconPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myApplicationPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Initialze( Bitmap anApplicationBitmap, string anApplicationName, string aMessage )
		{
			if( anApplicationBitmap != null )
			{
				myApplicationPictureBox.Image = anApplicationBitmap;
			} 
			else
			{
				// Without a bitmap, the name label moves left to the message label's X (18). The
				// width below reads this X, so the form comes out 40 px narrower.
				myApplicationNameLabel.Left = myMessageLabel.Left;
			}
			myApplicationNameLabel.Text = anApplicationName;

			// Each Japanese full stop ends a line, so a multi-sentence message grows taller in
			// PreferredSize instead of wider. aMessage must not be null.
			aMessage = aMessage.Replace( "。", "。" + Environment.NewLine );

			myMessageLabel.Text = aMessage;

			Size aSize = myMessageLabel.PreferredSize;

			// Adds up margins, the message width and the icon width. With the bitmap and a message
			// 173 px wide, this gives 3+58+173+46+20+3 = 303.
			Width  = myPanel.Location.X + myApplicationNameLabel.Location.X + aSize.Width + myMeesgaIconPictureBox.Width + myApplicationPictureBox.Location.X + myPanel.Location.X;
			// For a one-line message 16 px high: 3+69+16+16+16+3+23+3 = 149.
			Height = myPanel.Location.Y + myMessageLabel.Location.Y + 16      + aSize.Height    + 16                          + myPanel.Location.Y  + myCloseButton.Height                   + myPanel.Location.Y;
			Location = new Point( System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - Height );
		}

		public void AppendBUtton( Button aButton )
		{
			// Clearing Dock lets ShowDialog place the button by Location. Buttons added after the
			// close button come later in Controls.
			aButton.Dock = DockStyle.None;

			Controls.Add( aButton );
		}

		private void myCloseButton_Click( object sender, EventArgs e )
		{
			Close();
		}

		public new System.Windows.Forms.DialogResult ShowDialog()
		{
			Button aButton = null;

			foreach( Control aControl in Controls )
			{
				// Only controls whose exact type is Button are arranged, and only top-level ones;
				// controls inside the panel are not. The first one found, normally the close
				// button, stays where it is.
				if( aControl.GetType() == typeof( Button ) )
				{
					if( aButton == null )
					{
						aButton = ( Button )aControl;
					}
					else
					{
						aControl.Width  = TextRenderer.MeasureText( aControl.Text, aControl.Font ).Width + 16;
						aControl.Height = aButton.Height;
						// Each later button is sized to its text plus 16 and placed 16 px left of
						// the previous one. With the close button at Left 210 and text 50 px wide,
						// the new button is 66 wide at Left 128.
						aControl.Location = new Point( - aControl.Width - 16 + aButton.Left, aButton.Top );
						aButton = ( Button )aControl;
					}
				}
			}

			return ( base.ShowDialog() );
		}

		private void myPanel_MouseClick( object sender, MouseEventArgs e )
		{
			Close();
		}

		private void myPanel_MouseEnter( object sender, EventArgs e )
		{
			// The flag is never reset, so one mouse entry cancels the auto-close for the life of
			// the form.
			_cancelAutoClose = true;
		}
	}
}
