/*
 * A Form that places the controls passed to Add with its own replaceable LayoutEngine on every
 * layout pass. It can skip background erasing and lets an optional Renderer draw before the normal
 * Paint event. WindowsMessageReceived is raised after each message its window procedure handles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvotec.Libraries.Diagnostics;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// 拡張可能なフォームです。Add で加えたコントロールを LayoutEngine（既定は横一列の
	/// LinearLayoutEngine）で配置し、背景と枠を Renderer で描画します。
	/// </summary>
	public class ExtendableForm : Form, IExtendableContainerControl
	{
		private readonly TimeWatch _timeWatch = new TimeWatch();

		private bool _isEnabledBasePainting = true;

		/// <summary>
		/// This engine hides Control.LayoutEngine; WinForms' own engine still runs in
		/// base.OnLayout, and this one runs only from the override below.
		/// </summary>
		private LayoutEngine _layoutEngine = new Layouts.LinearLayoutEngine();

		private ControlRenderer _renderer;

		/// <summary>
		/// Add で加えたコントロールを配置するレイアウトエンジンを取得または設定します。
		/// 差し替えたエンジンには、その後に Add したコントロールが加わります。
		/// </summary>
		public new LayoutEngine LayoutEngine
		{
			get { return this._layoutEngine; }
			set
			{
				// A null engine is rejected, because OnLayout and Add call it without a check.
				Velvotec.Assertions.Asserts.ForArgument.That(value, "value").InstanceIsCreated();
				this._layoutEngine = value;
				// Lays out again at once so the new engine places the controls right away.
				this.PerformLayout();
			}
		}

		public ControlRenderer Renderer
		{
			get { return this._renderer; }
			set
			{
				this._renderer = value;
				this.Invalidate();
			}
		}

		public bool IsSupportTransparentBackColor
		{
			get { return this.GetStyle(ControlStyles.SupportsTransparentBackColor); }
			set { this.SetStyle(ControlStyles.SupportsTransparentBackColor, value); }
		}

		public bool IsEnabledDoubleBuffered
		{
			get { return this.DoubleBuffered; }
			set { this.DoubleBuffered = value; }
		}

		public bool IsEnabledResizeRedraw
		{
			get { return this.ResizeRedraw; }
			set { this.ResizeRedraw = value; }
		}

		/// <summary>
		/// false なら背景を消去せず、Renderer だけが描画します。
		/// </summary>
		public bool IsEnabledBasePainting
		{
			get { return this._isEnabledBasePainting; }
			set { this._isEnabledBasePainting = value; }
		}

		/// <summary>
		/// このフォームの経過時間を計る時計です。
		/// </summary>
		protected TimeWatch TimeWatch
		{
			get { return this._timeWatch; }
		}

		public event WindowsMessageEventHandler WindowsMessageReceived;

		public void Add(Control aControl)
		{
			// The engine learns of the control first, so the layout that Controls.Add triggers
			// already includes it.
			this.LayoutEngine.Add(aControl);
			this.Controls.Add(aControl);
		}

		/// <summary>
		/// 指定の制約（LayoutEngine.ConstraintEnumType の値）でコントロールを加えます。
		/// </summary>
		public void Add(Control aControl, Enum aConstraint)
		{
			this.LayoutEngine.Add(aControl, aConstraint);
			this.Controls.Add(aControl);
		}

		public void Remove(Control aControl)
		{
			// Same order as Add, so the layout after removal no longer sees the control.
			this.LayoutEngine.Remove(aControl);
			this.Controls.Remove(aControl);
		}

		/// <summary>
		/// このフォームのフォントで描いた文字列の大きさを返します。
		/// </summary>
		public Size MeasureTextSize(string aText)
		{
			return TextRenderer.MeasureText(aText, this.Font);
		}

		protected override void OnLayout(LayoutEventArgs anArgument)
		{
			base.OnLayout(anArgument);
			// Docking and anchoring run first, so this engine's placement has the final say.
			this.LayoutEngine.Layout(this, anArgument);
		}

		protected override void OnPaintBackground(PaintEventArgs anArgument)
		{
			if (this.IsEnabledBasePainting)
			{
				base.OnPaintBackground(anArgument);
			}
		}

		protected override void OnPaint(PaintEventArgs anArgument)
		{
			if (this.Renderer != null)
			{
				// The Renderer draws before base.OnPaint, so Paint event handlers draw on top of
				// it.
				this.Renderer.Render(this, anArgument.Graphics, anArgument.ClipRectangle);
			}
			base.OnPaint(anArgument);
		}

		protected override void WndProc(ref Message aMessage)
		{
			// The message is fully processed before subscribers see it.
			base.WndProc(ref aMessage);
			this.WindowsMessageReceived?.Invoke(this, new WindowsMessageEventArgs(this, ref aMessage));
		}
	}
}
