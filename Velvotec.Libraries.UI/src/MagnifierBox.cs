/*
 * Shows a live, enlarged view of the desktop around the mouse cursor inside a panel. A 25 ms timer
 * that runs on the UI thread calls UpdateImage, and so do the panel's visibility, enabled, size
 * and paint events. UpdateImage draws only while capture is on, the panel is enabled, visible and
 * created, and the cursor has moved since the last draw. Each draw copies a region centred on the
 * cursor into an off-screen buffer, scaled up by Ratio. It then adds an optional coordinate label
 * and a black frame and renders the buffer to the panel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Windows.Forms;
using Velvotec.Assertions;
using Velvotec.Libraries.UI.Devices;
using Velvotec.Libraries.UI.Drawing;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// 拡大鏡機能パネルです。
	/// </summary>
	public class MagnifierBox : ExtendablePanel
	{

		private readonly System.Timers.Timer _updateTimer;

		/// <summary>
		/// カーソルの移動前の位置です。
		/// </summary>
		private Point _cursorBeforeLocation = new Point(0, 0);

		/// <summary>
		/// キャプチャの適応有無です。
		/// </summary>
		private bool _isEnabledCapture = true;

		/// <summary>
		/// カーソルの位置の描画フラグです。
		/// </summary>
		private bool _isVisibleCursorLocation = true;

		/// <summary>
		/// 拡大の倍率です。
		/// </summary>
		private float _ratio = 10;

		/// <summary>
		/// 表示の平滑モードです。
		/// </summary>
		private SmoothingMode _smoothingMode = SmoothingMode.None;


		#region コンストラクタ

		/// <summary>
		/// MagnifierBox クラスのインスタンスを構築させます。
		/// </summary>
		/// <param name="aSize">インスタンスの画像の大きさです。</param>
		public MagnifierBox(Size aSize)
			: this(aSize, 10.0f)
		{
		}

		/// <summary>
		/// MagnifierBox クラスのインスタンスを構築させます。
		/// </summary>
		/// <param name="aSize">インスタンスの画像の大きさです。</param>
		/// <param name="aRatio">インスタンスの拡大の倍率です。</param>
		public MagnifierBox(Size aSize, float aRatio)
		{
			// The interval is in milliseconds; the timer stays stopped until the first UpdateImage
			// that gets past its checks, or until IsEnabledCapture is switched from false to true.
			this._updateTimer = new System.Timers.Timer(25);

			Asserts.That(aSize).WidthAndHeight.IsGreaterThanOrEqualToZero();
			Asserts.That(aRatio).IsGreaterThanOrEqualToZero();

			base.IsEnabledBasePainting = false;
			base.IsSupportTransparentBackColor = false;

			this._ratio = aRatio;

			this.Size = aSize;

			// All four of these events lead to UpdateImage, which decides for itself whether a
			// draw is due.
			base.VisibleChanged += new EventHandler((_, __) => this.UpdateImage());
			base.EnabledChanged += new EventHandler((_, __) => this.UpdateImage());
			base.SizeChanged += new EventHandler((_, __) => this.UpdateImage());
			base.Painting += new EventHandler<PaintEventArgs>((_, __) => this.UpdateImage());

			// Elapsed is marshalled to the UI thread through this panel, so UpdateImage runs
			// on the UI thread.
			this._updateTimer.SynchronizingObject = this;
			this._updateTimer.Elapsed += new ElapsedEventHandler((_, __) => this.UpdateImage());
		}

		#endregion


		#region プロパティ

		/// <summary>
		/// キャプチャの適応有無を取得または設定します。
		/// </summary>
		/// <value>キャプチャの適応があるなら true。
		/// キャプチャの適応がないなら false。</value>
		public Boolean IsEnabledCapture
		{
			get
			{
				return this._isEnabledCapture;
			}
			set
			{
				// An equal value returns early, so setting the current value neither starts nor
				// stops the timer.
				if (value == this._isEnabledCapture)
				{
					return;
				}
				this._isEnabledCapture = value;
				if (this._isEnabledCapture)
				{
					this._updateTimer.Start();
				}
				else
				{
					this._updateTimer.Stop();
				}
			}
		}

		/// <summary>
		/// カーソルの位置の描画フラグを取得または設定します。
		/// </summary>
		/// <value>カーソルの位置を描画するなら true。
		/// カーソルの位置を描画しないなら false。</value>
		public Boolean IsVisibleCursorLocation
		{
			get
			{
				return this._isVisibleCursorLocation;
			}
			set
			{
				if (value == this._isVisibleCursorLocation)
				{
					return;
				}
				this._isVisibleCursorLocation = value;
				this.UpdateImage();
			}
		}
		/// <summary>
		/// 拡大率を取得または設定します。
		/// </summary>
		public float Ratio
		{
			get
			{
				return this._ratio;
			}
			set
			{
				Asserts.That(value).IsGreaterThanMinus();

				if (value == this._ratio)
				{
					return;
				}
				this._ratio = value;
				this.UpdateImage();
			}
		}

		/// <summary>
		/// 更新の間隔を取得または設定します。
		/// </summary>
		public Int32 UpdateInterval
		{
			get
			{
				return (Int32)this._updateTimer.Interval;
			}
			set
			{
				Asserts.That(value).IsGreaterThanMinus();

				this._updateTimer.Interval = value;
			}
		}

		/// <summary>
		/// 表示の平滑モードを取得または設定します。
		/// </summary>
		public SmoothingMode SmoothingMode
		{
			get
			{
				return this._smoothingMode;
			}
			set
			{
				if (this._smoothingMode == value)
				{
					return;
				}
				this._smoothingMode = value;
				this.UpdateImage();
			}
		}

		/// <summary>
		/// カーソルの現在座標を取得します。
		/// </summary>
		private static Point CursorLocation
		{
			get
			{
				return Mouse.Location;
			}
		}

		/// <summary>
		/// カーソルの座標が変更されているかを取得します。
		/// </summary>
		private Boolean IsChangedCursorLocation
		{
			get
			{
				// True when either coordinate differs from the position recorded at the end of the
				// last draw; Mouse.Location is read again for X and for Y.
				return !((this._cursorBeforeLocation.X == CursorLocation.X) && (this._cursorBeforeLocation.Y == CursorLocation.Y));
			}
		}

		/// <summary>
		/// キャプチャの左上の座標を取得します。
		/// </summary>
		private Point CaptureTopLeftLocation
		{
			get
			{
				// Centres the capture rectangle on the cursor using integer halves: cursor (500,
				// 400) with capture size 23×13 gives (500 - 11, 400 - 6) = (489, 394).
				var CursorLocationX = CursorLocation.X - this.CaptureSize.Width / 2;
				var CursorLocationY = CursorLocation.Y - this.CaptureSize.Height / 2;
				return new Point(CursorLocationX, CursorLocationY);
			}
		}

		/// <summary>
		/// キャプチャの大きさを取得します。
		/// </summary>
		private Size CaptureSize
		{
			get
			{
				var captureSize = this.ClientSize;
				// The source size is the client size divided by Ratio plus a 3-pixel margin,
				// truncated to int: a 200×100 client at Ratio 10 gives (20 + 3, 10 + 3) = 23×13.
				return new Size((Int32)((captureSize.Width / this.Ratio) + 3), (Int32)((this.ClientSize.Height / this.Ratio) + 3));
			}
		}
		#endregion


		#region オーバーライド メソッド

		/// <summary>
		/// ウィンドウハンドルが破棄されたときに発生するイベントです。
		/// </summary>
		/// <param name="e">System.EventArgs クラスのインスタンスです。</param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Stops the timer so that no tick fires against a panel with no handle; the next update
			// starts it again when a handle is created anew.
			this._updateTimer.Stop();
			base.OnHandleDestroyed(e);
		}

		#endregion


		#region 関数

		/// <summary>
		/// キャプチャ機能を停止します。
		/// </summary>
		public void SuspendCapture()
		{
			this.IsEnabledCapture = false;
		}

		/// <summary>
		/// キャプチャ機能を再開します。
		/// </summary>
		public void ResumeCapture()
		{
			this.IsEnabledCapture = true;
		}


		private void UpdateImage()
		{
			// No drawing happens while capture is suspended or the panel is disabled, hidden or
			// without a window handle; CreateGraphics below needs a handle.
			if (!(this.IsEnabledCapture && this.Enabled && this.Visible && this.Created))
			{
				return;
			}
			// When the cursor has not moved, the last frame still stands, so a tick costs only
			// this comparison.
			if (!this.IsChangedCursorLocation)
			{
				return;
			}

			// Starting a timer that is already running changes nothing; this call matters when the
			// timer was stopped, for example after the handle was destroyed.
			this._updateTimer.Start();

			var bufferedGraphicsContext = BufferedGraphicsManager.Current;
			// All drawing goes to an off-screen buffer the size of the client rectangle, and the
			// panel's Graphics is disposed after Render, so the screen gets one finished copy per
			// draw.
			using (var targetGraphics = this.CreateGraphics())
			using (var bufferedGraphics = bufferedGraphicsContext.Allocate(targetGraphics, this.ClientRectangle))//バッファリング
			{
				// Nearest-neighbour interpolation keeps each enlarged pixel as a sharp block
				// instead of blending it with its neighbours.
				bufferedGraphics.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
				bufferedGraphics.Graphics.SmoothingMode = this.SmoothingMode;

				/*--描画--*/
				GraphicsUtility.DrawDesktopWindow(bufferedGraphics.Graphics, this.Size, new Rectangle(this.CaptureTopLeftLocation, this.CaptureSize), this.Ratio);
				// The label sits on a light-gray box at (3, 3) that is 4 pixels wider and taller
				// than the measured text, and the text is drawn at (5, 5) inside it.
				if (this.IsVisibleCursorLocation)
				{
					string locationText = "X: " + CursorLocation.X + "  Y: " + CursorLocation.Y;
					var textSize = bufferedGraphics.Graphics.MeasureString(locationText, this.Font);
					bufferedGraphics.Graphics.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle(3, 3, (Int32)textSize.Width + 4, (Int32)textSize.Height + 4));
					bufferedGraphics.Graphics.DrawString(locationText, this.Font, new SolidBrush(this.ForeColor), 5, 5);
				}
				// The frame is drawn last so it stays on top of both the enlarged image and the
				// label.
				GraphicsUtility.DrawFrame(bufferedGraphics.Graphics, this.ClientSize, Color.Black);

				bufferedGraphics.Render();
			}

			// The position is recorded only after a finished draw, so later ticks skip until the
			// cursor moves again.
			this._cursorBeforeLocation = CursorLocation;
		}

		#endregion
	}
}
