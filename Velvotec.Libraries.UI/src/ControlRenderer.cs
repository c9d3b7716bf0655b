/*
 * Paints a control's background and border into an off-screen buffer as a filled and outlined
 * rounded-rectangle path, and can also cut the control's window region to that shape. The owner
 * calls Render with the control and graphics; Render records that control as the target, and the
 * property setters later invalidate it when an appearance value changes. The body brush and frame
 * pen are owned drawing objects, at least one of which must stay non-null, and Dispose releases
 * them. Cancelable "painting" events run before the body and the frame are drawn, and "painted"
 * events run after each one, on the buffered graphics.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velvotec.Assertions;
using Velvotec.Assertions.Constraints;
using Velvotec.Libraries.UI.Drawing;
#endregion

namespace Velvotec.Libraries.UI
{
    public class ControlRenderer
    {
        #region Properties
        /// <summary>
        /// Inserting into or removing from this list repaints the target control, through handlers
        /// attached in the main constructor.
        /// </summary>
        private readonly Collections.List<Control> _backgroundDrawingIgnoreControls = new Collections.List<Control>();
        /// <summary>
        /// Clip treats the empty value as "use the whole client area".
        /// </summary>
        private readonly Rectangle _clip = Rectangle.Empty;
        /// <summary>
        /// Direction used when a gradient body brush is rebuilt to the control's size; only the
        /// constructor taking a LinearGradientBrush and a mode replaces the Vertical default.
        /// </summary>
        private readonly LinearGradientMode _gradientMode = LinearGradientMode.Vertical;
        private bool _enabled = true;
        private bool _enabledDrawBody = true;
        private bool _enabledDrawFrame = true;
        private Font _font = Control.DefaultFont;
        private CornerLocationFlags _roundedCornerLocationFlags = CornerLocationFlags.All;
        private SmoothingMode _smoothingMode = SmoothingMode.AntiAlias;
        private ContentAlignment _textAlignment = ContentAlignment.MiddleCenter;
        private Brush _textBrush = new SolidBrush(Control.DefaultForeColor);
        #endregion

        #region GetterSetter
        /// <summary>
        /// Returns the stored brush unchanged, except a gradient brush, which is rebuilt as a new
        /// brush over the target control's client rectangle on every read. Reading a gradient
        /// therefore needs a target control, and the caller owns the returned copy.
        /// </summary>
        public Brush BodyBrush
        {
            get
            {
                if (_bodyBrush == null)
                {
                    return null;
                }

                // Type() is compared with LinearGradientBrush exactly, so only a brush matching
                // that type is stretched; any other brush is returned as stored.
                if (_bodyBrush.Type() == typeof(LinearGradientBrush))
                {
                    var baseBrush = (LinearGradientBrush)_bodyBrush;
                    // Only the first and last entries of LinearColors carry over, as start and end
                    // colours; e.g. a brush built over the 1×1 rectangle in the gradient
                    // constructors becomes one spanning a 200×50 client area with the same two
                    // colours, in _gradientMode.
                    var brush = new LinearGradientBrush(TargetControl.ClientRectangle, baseBrush.LinearColors[0],
                                                        baseBrush.LinearColors[(baseBrush.LinearColors.GetLength(0)) -
                                                                               1],
                                                        _gradientMode);
                    return brush;
                }

                return _bodyBrush;
            }
            // The setter keeps the rule that body brush and frame pen are never both null; the
            // value is stored as given, not cloned, and Dispose later disposes it.
            set
            {
                if (value == null && _bodyBrush == null)
                {
                    return;
                }

                // Removing the brush throws InvalidOperationException while there is no frame pen,
                // since nothing would be left to draw.
                if (value == null && _bodyBrush != null)
                {
                    // ブラシを取り外す
                    if (FramePen == null)
                    {
                        throw new InvalidOperationException("");
                    }

                    _bodyBrush = value;

                    if (TargetControl != null)
                    {
                        TargetControl.Invalidate();
                    }

                    return;
                }

                // Attaching a brush where there was none repaints the target; replacing one brush
                // with another only swaps the field.
                if (value != null && _bodyBrush == null)
                {
                    // ブラシを取り付ける
                    _bodyBrush = value;
                    if (TargetControl != null)
                    {
                        TargetControl.Invalidate();
                    }
                    return;
                }

                if (value != _bodyBrush)
                {
                    // ブラシを変更する
                    _bodyBrush = value;
                }
            }
        }

        /// <summary>
        /// Follows the same rules as BodyBrush: clearing the pen throws InvalidOperationException
        /// when there is no body brush. A new pen is stored without the clone and Inset alignment
        /// that the constructor applies.
        /// </summary>
        public Pen FramePen
        {
            get { return _framePen; }
            set
            {
                if (value == null && _framePen == null)
                {
                    return;
                }

                if (value == null && _framePen != null)
                {
                    // フレームペンを取り外す
                    if (_bodyBrush == null)
                    {
                        throw new InvalidOperationException("");
                    }

                    _framePen = value;
                    InvalidateTargetControl();

                    return;
                }

                if (value != null && _framePen == null)
                {
                    // フレームペンを取り付ける
                    _framePen = value;
                    InvalidateTargetControl();
                    return;
                }

                if (value != _framePen)
                {
                    // フレームペンを変更する
                    _framePen = value;
                }
            }
        }

        public int RoundedWidth
        {
            get { return _roundedWidth; }
            set
            {
                // Negative widths are rejected; zero gives square corners and also turns off the
                // region cutting in Render.
                Asserts.ForArgument
                       .That(value, "value")
                       .IsGreaterThanOrEqualToZero();

                if (_roundedWidth == value)
                {
                    return;
                }

                _roundedWidth = value;
                InvalidateTargetControl();
            }
        }

        public SmoothingMode SmoothingMode
        {
            get { return _smoothingMode; }
            set
            {
                if (value == _smoothingMode)
                {
                    return;
                }

                _smoothingMode = value;
                InvalidateTargetControl();
            }
        }

        public CornerLocationFlags RoundedCornerLocationFlags
        {
            get { return _roundedCornerLocationFlags; }
            set
            {
                if (value == RoundedCornerLocationFlags)
                {
                    return;
                }

                _roundedCornerLocationFlags = value;
                InvalidateTargetControl();
            }
        }

        public bool EnabledDrawFrame
        {
            get { return _enabledDrawFrame; }
            set
            {
                if (value == _enabledDrawFrame)
                {
                    return;
                }

                _enabledDrawFrame = value;
                InvalidateTargetControl();
            }
        }

        public bool EnabledDrawBody
        {
            get { return _enabledDrawBody; }
            set
            {
                if (value == _enabledDrawBody)
                {
                    return;
                }

                _enabledDrawBody = value;
                InvalidateTargetControl();
            }
        }

        /// <summary>
        /// Null is rejected; an unchanged string causes no repaint.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                Asserts.ForArgument
                       .That(value, "value")
                       .InstanceIsCreated();

                if (value == _text)
                {
                    return;
                }

                _text = value;
                InvalidateTargetControl();
            }
        }

        public ContentAlignment TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                if (value == _textAlignment)
                {
                    return;
                }

                _textAlignment = value;
                InvalidateTargetControl();
            }
        }

        public Font Font
        {
            get { return _font; }
            set
            {
                Asserts.ForArgument
                       .That(value, "value")
                       .InstanceIsCreated();

                if (value == _font)
                {
                    return;
                }

                _font = value;
                InvalidateTargetControl();
            }
        }

        public Brush TextBrush
        {
            get { return _textBrush; }
            set
            {
                Asserts.ForArgument
                       .That(value, "value")
                       .InstanceIsCreated();

                if (value == _textBrush)
                {
                    return;
                }

                _textBrush = value;
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                {
                    return;
                }

                _enabled = value;
            }
        }

        /// <summary>
        /// Bounds passed to the painted events; while _clip is empty it falls back to the target's
        /// current client rectangle.
        /// </summary>
        private Rectangle Clip
        {
            get
            {
                if (_clip == Rectangle.Empty)
                {
                    return TargetControl.ClientRectangle;
                }

                return _clip;
            }
        }

        /// <summary>
        /// True only with a brush, body drawing switched on, and positive target width and height,
        /// so a zero-sized control is never filled. It reads TargetControl, so it needs Render to
        /// have set one.
        /// </summary>
        private bool UsableBodyBrush
        {
            get { return _bodyBrush != null && EnabledDrawBody && 0 < TargetControl.Width && 0 < TargetControl.Height; }
        }

        private bool UsableFramePen
        {
            get { return _framePen != null && EnabledDrawFrame && 0 < TargetControl.Width && 0 < TargetControl.Height; }
        }

        /// <summary>
        /// Region cutting needs both a positive corner width and at least one corner flag; e.g.
        /// RoundedWidth 8 with CornerLocationFlags.None leaves the control rectangular.
        /// </summary>
        private bool EnabledCuttingOutterRegion
        {
            get { return 0 < RoundedWidth && RoundedCornerLocationFlags != CornerLocationFlags.None; }
        }

        /// <summary>
        /// Set only by Render, so it is null until the first Render and InvalidateTargetControl
        /// does nothing before then.
        /// </summary>
        private Control TargetControl
        {
            get { return _targetControl; }
        }
        #endregion

        #region Constractor
        /// <summary>
        /// The Color constructors wrap the colours in a SolidBrush and a Pen and pass them to the
        /// main constructor, which stores clones of them.
        /// </summary>
        public ControlRenderer(Color aBackgroundColor) : this(new SolidBrush(aBackgroundColor), null, 0){}

        public ControlRenderer(Color aBackgroundColor, Color aFrameColor)
            : this(new SolidBrush(aBackgroundColor), new Pen(aFrameColor), 0) { }

        public ControlRenderer(Color aBackgroundColor, Color aFrameColor, int aRoundedWidth)
            : this(new SolidBrush(aBackgroundColor), new Pen(aFrameColor), aRoundedWidth) { }

        /// <summary>
        /// The 1×1 rectangle only carries the two colours; BodyBrush rebuilds the gradient over the
        /// control's client area whenever it is read.
        /// </summary>
        public ControlRenderer(Color aBackgroundStartColor, Color aBackgroundEndColor, LinearGradientMode aGradientMode,
                               Color aFrameColor)
            : this(
                new LinearGradientBrush(new Rectangle(0, 0, 1, 1), aBackgroundStartColor, aBackgroundEndColor,
                                        aGradientMode), aGradientMode, new Pen(aFrameColor), 0) { }

        public ControlRenderer(Color aBackgroundStartColor, Color aBackgroundEndColor, LinearGradientMode aGradientMode,
                               Color aFrameColor, int aRoundedWidth)
            : this(
                new LinearGradientBrush(new Rectangle(0, 0, 1, 1), aBackgroundStartColor, aBackgroundEndColor,
                                        aGradientMode), aGradientMode, new Pen(aFrameColor, 1), aRoundedWidth) { }

        public ControlRenderer(Brush aBackgroundBrush, Pen aFramePen) : this(aBackgroundBrush, aFramePen, 0){}

        /// <summary>
        /// Requires a brush, a pen or both (ArgumentException when both are null) and a
        /// non-negative corner width.
        /// </summary>
        public ControlRenderer(Brush aBackgroundBrush, Pen aFramePen, int aRoundedWidth)
        {
            if (aFramePen == null && aBackgroundBrush == null)
            {
                throw new ArgumentException("");
            }

            Asserts.ForArgument
                   .That(aRoundedWidth, "aRoundedWidth")
                   .IsGreaterThanOrEqualTo(0);

            if (aFramePen != null)
            {
                // The pen is cloned so the renderer owns its own copy. PenAlignment.Inset places
                // the stroke on the inner side of the path's edge.
                _framePen = (Pen)aFramePen.Clone();
                _framePen.Alignment = PenAlignment.Inset;
            }

            if (aBackgroundBrush != null)
            {
                // The brush is cloned as well, so the caller keeps and disposes its own instance.
                _bodyBrush = (Brush)aBackgroundBrush.Clone();
            }

            _roundedWidth = aRoundedWidth;

            // Both list events repaint the target, so a change to the ignore list shows on the
            // next paint.
            _backgroundDrawingIgnoreControls.ItemInserted += (sender, e) => InvalidateTargetControl();

            _backgroundDrawingIgnoreControls.ItemRemoved += (sender, e) => InvalidateTargetControl();
        }

        /// <summary>
        /// Used by the gradient Color constructors; the chained constructor clones the brush, and
        /// this one records the direction BodyBrush uses when rebuilding it.
        /// </summary>
        public ControlRenderer(LinearGradientBrush aBodyBrush, LinearGradientMode aGradientMode, Pen aFramePen,
                               int aRoundedWidth) : this(aBodyBrush, aFramePen, aRoundedWidth)
        {
            _gradientMode = aGradientMode;
        }
        #endregion

        public GraphicsPath FramePath
        {
            get { return _framePath; }
        }

        /// <summary>
        /// Draws body, then frame, into a buffer covering aTargetClipBounds and copies it to
        /// aGraphics at the end. Nothing is drawn when the renderer is disabled or the control is
        /// null or hidden.
        /// </summary>
        public void Render(Control aTargetControl, Graphics aGraphics, Rectangle aTargetClipBounds)
        {
            // The target is replaced on every call, even when the early return below is taken, so
            // the setters act on whichever control was rendered last.
            _targetControl = aTargetControl;
            if (Enabled == false || TargetControl == null || TargetControl.Visible == false)
            {
                return;
            }

            try
            {
                using (var currentContext = BufferedGraphicsManager.Current)
                {
                    // Rebuilt from the current ClientSize on each call so the shape follows
                    // resizes; FramePath exposes it to callers.
                    _framePath = GraphicsPathUtility.CreateRoundedRectanglePath(TargetControl.ClientSize,
                                                                                RoundedWidth,
                                                                                RoundedCornerLocationFlags);
                    // With rounded corners the control's Region is set to the path, so the window
                    // itself is cut to the rounded shape.
                    if (EnabledCuttingOutterRegion)
                    {
                        TargetControl.Region = GraphicsPathUtility.CreateRegion(FramePath);
                    }

                    // Drawing goes to this buffer and reaches aGraphics in one copy at
                    // bufferedGraphics.Render(), so body and frame do not appear separately.
                    using (BufferedGraphics bufferedGraphics = currentContext.Allocate(aGraphics, aTargetClipBounds))
                    {
                        bufferedGraphics.Graphics.SmoothingMode = SmoothingMode;
                        // High interpolation is paired with anti-aliasing, and Low with any other
                        // smoothing mode.
                        if (SmoothingMode == SmoothingMode.AntiAlias)
                        {
                            bufferedGraphics.Graphics.InterpolationMode = InterpolationMode.High;
                        }
                        else
                        {
                            bufferedGraphics.Graphics.InterpolationMode = InterpolationMode.Low;
                        }
                        if (UsableBodyBrush)
                        {
                            // A BackgroundPainting handler can set Cancel to skip the fill;
                            // BackgroundPainted is then not raised either.
                            var backgroundPaintingCancelEventArgs = new CancelEventArgs();
                            OnBodyPaintingEvent(backgroundPaintingCancelEventArgs);
                            if (backgroundPaintingCancelEventArgs.Cancel == false)
                            {
                                if (_bodyBrush != null)
                                {
                                    Brush backgroundBrush = BodyBrush;
                                    // When the region already cuts the corners, a full rectangle
                                    // fill is clipped by it to the rounded shape; without a region
                                    // the path is filled directly.
                                    if (EnabledCuttingOutterRegion)
                                    {
                                        bufferedGraphics.Graphics
                                                        .FillRectangle(backgroundBrush,
                                                                       0,
                                                                       0,
                                                                       TargetControl.Width,
                                                                       TargetControl.Height);
                                    }
                                    else
                                    {
                                        bufferedGraphics.Graphics.FillPath(backgroundBrush, FramePath);
                                    }

                                    // Handlers draw on the same buffered graphics, so their output
                                    // is part of what the buffer copies out.
                                    OnBodyPaintedEvent(new PaintEventArgs(bufferedGraphics.Graphics, Clip));

                                    // A gradient BodyBrush is a new brush on each read and is
                                    // disposed here; a non-gradient brush is the stored object and
                                    // is kept.
                                    if (backgroundBrush != _bodyBrush)
                                    {
                                        backgroundBrush.Dispose();
                                    }
                                }
                            }
                        }

                        // The frame is drawn after the body so it sits on top; BorderPainting can
                        // cancel it, which also skips BorderPainted.
                        if (UsableFramePen)
                        {
                            var framePaintingCancelEventArgs = new CancelEventArgs();
                            OnFramePaintingEvent(framePaintingCancelEventArgs);
                            if (framePaintingCancelEventArgs.Cancel == false)
                            {
                                bufferedGraphics.Graphics.DrawPath(FramePen, FramePath);
                                OnFramePaintedEvent(new PaintEventArgs(bufferedGraphics.Graphics, Clip));
                            }
                        }

                        // Copies the buffer to aGraphics. Any exception raised while painting,
                        // including one from an event handler, is caught below and Render returns
                        // without rethrowing.
                        bufferedGraphics.Render();
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Invalidate(true) also invalidates child controls; nothing happens before the first
        /// Render or while the target is hidden.
        /// </summary>
        public void InvalidateTargetControl()
        {
            if (TargetControl == null)
            {
                return;
            }

            if (TargetControl.Visible == false)
            {
                return;
            }

            TargetControl.Invalidate(true);
        }

        /// <summary>
        /// Disposes the body brush, frame pen and text brush, including any assigned through the
        /// setters.
        /// </summary>
        public void Dispose()
        {
            if (_bodyBrush != null)
            {
                _bodyBrush.Dispose();
            }

            if (_framePen != null)
            {
                _framePen.Dispose();
            }

            if (_textBrush != null)
            {
                _textBrush.Dispose();
            }
        }

        #region Events
        private EventHandler<PaintEventArgs> _backgroundPainted;
        private Brush _bodyBrush;
        private EventHandler<CancelEventArgs> _bodyPainting;
        private EventHandler<PaintEventArgs> _foregroundPainted;
        private EventHandler<PaintEventArgs> _framePainted;
        private EventHandler<CancelEventArgs> _framePainting;
        private GraphicsPath _framePath;
        private Pen _framePen;
        private int _roundedWidth;
        private Control _targetControl;
        private string _text;

        /// <summary>
        /// The Background events are backed by the body fields and the Border events by the frame
        /// fields; the painting events carry a CancelEventArgs that Render checks after raising.
        /// </summary>
        public event EventHandler<PaintEventArgs> BackgroundPainted
        {
            add { _backgroundPainted += value; }
            remove { _backgroundPainted -= value; }
        }

        public event EventHandler<CancelEventArgs> BackgroundPainting
        {
            add { _bodyPainting += value; }
            remove { _bodyPainting -= value; }
        }

        public event EventHandler<PaintEventArgs> BorderPainted
        {
            add { _framePainted += value; }
            remove { _framePainted -= value; }
        }

        public event EventHandler<CancelEventArgs> BorderPainting
        {
            add { _framePainting += value; }
            remove { _framePainting -= value; }
        }

        public event EventHandler<PaintEventArgs> ForegroundPainted
        {
            add { _foregroundPainted += value; }
            remove { _foregroundPainted -= value; }
        }

        /// <summary>
        /// Each On...Event method calls its handler list with this renderer as sender and does
        /// nothing when no handler is attached.
        /// </summary>
        protected void OnBodyPaintedEvent(PaintEventArgs anArgument)
        {
            if (_backgroundPainted != null)
            {
                _backgroundPainted(this, anArgument);
            }
        }

        protected void OnFramePaintedEvent(PaintEventArgs anEventArgs)
        {
            if (_framePainted != null)
            {
                _framePainted(this, anEventArgs);
            }
        }

        protected void OnForegroundPaintedEvent(PaintEventArgs anArgument)
        {
            if (_foregroundPainted != null)
            {
                _foregroundPainted(this, anArgument);
            }
        }

        protected void OnBodyPaintingEvent(CancelEventArgs anEventArgs)
        {
            if (_bodyPainting != null)
            {
                _bodyPainting(this, anEventArgs);
            }
        }

        protected void OnFramePaintingEvent(CancelEventArgs anEventArgs)
        {
            if (_framePainting != null)
            {
                _framePainting(this, anEventArgs);
            }
        }
        #endregion
    }
}
