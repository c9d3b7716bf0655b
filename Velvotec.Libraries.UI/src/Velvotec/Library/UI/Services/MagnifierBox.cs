/*
 * Shows a live, enlarged view of the screen around the mouse pointer. A 25 ms timer, marshalled
 * onto the control's thread, and the visibility, enabled, size and painting events all call
 * UpdateImage. That method draws only when capture is on, the control is enabled, visible and
 * created, and the pointer has moved. It then scales a screen area centred on the pointer by Ratio
 * into an off-screen buffer, adds the coordinates and a frame, and renders the buffer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Windows.Forms;
using Velvotec.Libraries.UI;
using Velvotec.Libraries.UI.Devices;
using Velvotec.Libraries.UI.Drawing;
using NKiwi.Framework;
using Timer = System.Timers.Timer;

namespace Velvotec.Library.UI.Services
{
    public class MagnifierBox : ExtendablePanel
    {
        #region Fields

        /// <summary>
        /// Not started here; the first UpdateImage call that gets past its checks starts it, and
        /// each tick then calls UpdateImage again.
        /// </summary>
        private readonly Timer _updateTimer = new Timer(25);
        private bool _isEnabledCapture = true;
        private float _ratio = 10.0f;
        private bool _isVisibleCursorLocation = true;
        /// <summary>
        /// Pointer position at the last completed draw; it is compared with the live pointer so
        /// that redraws are skipped while the mouse is still.
        /// </summary>
        private Point _cursorBeforeLocation = new Point(0, 0);
        private SmoothingMode _smoothingMode = SmoothingMode.None;

        #endregion

        #region Initialize

        public MagnifierBox(Size aSize)
            : this(aSize, 10.0f)
        {
        }

        public MagnifierBox(Size aSize, float aRatio)
        {
            #region Asserts

            Asserts.That(aSize).WidthAndHeight.IsGreaterThanOrEqualToZero();
            Asserts.That(aRatio).IsGreaterThanOrEqualToZero();

            #endregion
            IsEnabledBasePainting = false;
            IsSupportTransparentBackColor = false;
            _ratio = aRatio;

            Size = aSize;

            VisibleChanged += (e, p) => UpdateImage();
            EnabledChanged += (e, p) => UpdateImage();
            SizeChanged += (e, p) => UpdateImage();
            Painting += (e, p) => UpdateImage();
            // Raises Elapsed on this control's thread, so UpdateImage can use the control and its
            // Graphics from a tick.
            _updateTimer.SynchronizingObject = this;
            _updateTimer.Elapsed += (e, p) => UpdateImage();
        }

        #endregion

        #region Property

        public bool IsEnabledCapture
        {
            get { return _isEnabledCapture; }
            set
            {
                if (value == _isEnabledCapture) return;
                _isEnabledCapture = value;
                // UpdateImage also checks this flag, so paint and resize events cannot restart the
                // timer while capture is off.
                if (_isEnabledCapture)
                {
                    _updateTimer.Start();
                }
                else
                {
                    _updateTimer.Stop();
                }
            }
        }

        public bool IsVisibleCursorLocation
        {
            get { return _isVisibleCursorLocation; }
            set
            {
                if (value == _isVisibleCursorLocation) return;
                _isVisibleCursorLocation = value;
                UpdateImage();
            }
        }

        public float Ratio
        {
            get { return _ratio; }
            set
            {
                Asserts.That(value).IsGreaterThanMinus();
                if (value == _ratio) return;
                _ratio = value;
                // UpdateImage redraws only after the pointer moves, so a new ratio or smoothing
                // mode appears on the first draw after the next mouse movement.
                UpdateImage();
            }
        }

        public int UpdateInterval
        {
            get { return (int) _updateTimer.Interval; }
            set
            {
                Asserts.That(value).IsGreaterThanMinus();
                _updateTimer.Interval = value;
            }
        }

        public SmoothingMode SmoothingMode
        {
            get { return _smoothingMode; }
            set
            {
                if (_smoothingMode == value) return;
                _smoothingMode = value;
                UpdateImage();
            }
        }

        private static Point CursorLocation
        {
            get { return Mouse.Location; }
        }

        private bool IsChangedCursorLocation
        {
            get
            {
                return _cursorBeforeLocation.X != CursorLocation.X ||
                       _cursorBeforeLocation.Y != CursorLocation.Y;
            }
        }

        private Point CaptureTopLeftLocation
        {
            get
            {
                // Centres the capture on the pointer: with the pointer at (500, 300) and a 23 x 13
                // capture, the top-left is (489, 294).
                var anX = CursorLocation.X - CaptureSize.Width/2;
                var aY = CursorLocation.Y - CaptureSize.Height/2;
                return new Point(anX, aY);
            }
        }

        private Size CaptureSize
        {
            get
            {
                // Screen area that fills the client area once enlarged by Ratio, plus 3 pixels
                // each way; a 200 x 100 client area at ratio 10 gives 23 x 13.
                return new Size((int) (ClientSize.Width/Ratio + 3),
                                (int) (ClientSize.Height/Ratio + 3));
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The timer is stopped along with the handle so its callback stops drawing to a window that
        /// no longer exists.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            _updateTimer.Stop();
            base.OnHandleDestroyed(e);
        }

        #endregion

        #region Methods

        public void SuspendCapture()
        {
            IsEnabledCapture = false;
        }

        public void ResumeCapture()
        {
            IsEnabledCapture = true;
        }

        #endregion

        #region Privates

        private void UpdateImage()
        {
            if (!IsEnabledCapture) return;
            if (!Enabled) return;
            if (!Visible) return;
            if (!Created) return;
            if (!IsChangedCursorLocation) return;
            // Any draw that passes the checks starts the periodic refresh, including the first one
            // after construction.
            _updateTimer.Start();

            var aGraphicContext = BufferedGraphicsManager.Current;
            using (var aTargetGraphics = CreateGraphics())
            using (var aBuffer = aGraphicContext.Allocate(aTargetGraphics, ClientRectangle))
            {
                // Nearest-neighbour keeps each magnified screen pixel as a sharp block instead of
                // blending neighbours.
                aBuffer.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                aBuffer.Graphics.SmoothingMode = SmoothingMode;

                //エリアキャプチャ
                GraphicsUtility.DrawDesktopWindow(aBuffer.Graphics, Size, new Rectangle(CaptureTopLeftLocation, CaptureSize),
                                                  Ratio);
                //カーソル座標表示
                if (IsVisibleCursorLocation)
                {
                    var aLocationString = "X: " + CursorLocation.X + "  Y: " + CursorLocation.Y;
                    var aMeasureSize = aBuffer.Graphics.MeasureString(aLocationString, Font);

                    // The grey box starts at (3, 3) and is 4 pixels larger than the measured text,
                    // which is drawn at (5, 5), leaving 2 pixels of padding on every side.
                    aBuffer.Graphics.FillRectangle(new SolidBrush(Color.LightGray),
                                                   new Rectangle(3, 3, (int) aMeasureSize.Width + 4,
                                                                 (int) aMeasureSize.Height + 4));
                    aBuffer.Graphics.DrawString(aLocationString, Font, new SolidBrush(ForeColor), 5, 5);
                }

                //枠線
                GraphicsUtility.DrawFrame(aBuffer.Graphics, ClientSize, Color.Black);
                // Everything was drawn off screen and is copied to the panel in this one call, so
                // a half-drawn frame is never shown; the frame, drawn last, lies over the image
                // and label.
                aBuffer.Render();
            }
            // Recorded only after a completed draw, so a skipped update keeps the old position and
            // the next tick tries again.
            _cursorBeforeLocation = CursorLocation;
        }

        #endregion
    }
}
