/*
 * Draws a bar whose filled width follows CurrentCount against TargetCount. Setting CurrentCount
 * recomputes a percentage through MathUtility.GetPercentage, and OnPaint scales the fill from that
 * percentage.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velvotec.Libraries.Mathematics;

namespace Velvotec.Libraries.UI
{
	public class ProgressBarPanel : Control
	{
		private int _currentCount;
		private int _progressPercentage;
		private int _targetCount;
		private System.ComponentModel.IContainer components;

		public ProgressBarPanel()
		{
			InitializeComponent();
			// The control paints itself with double buffering and repaints on every resize, so the
			// fill width follows the control's width.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
		}

		public int TargetCount
		{
			get { return _targetCount; }
			set
			{
				// Changing TargetCount does not recompute the percentage, which changes only at
				// the next different CurrentCount, so set TargetCount first.
				if (value == _targetCount) { return; }
				_targetCount = value;
				Invalidate();
			}
		}

		public int CurrentCount
		{
			get { return _currentCount; }
			set
			{
				if (value == _currentCount) { return; }
				_currentCount = value;
				ProgressPercentage = MathUtility.GetPercentage(TargetCount, CurrentCount, true);
			}
		}

		private int ProgressPercentage
		{
			get { return _progressPercentage; }
			set
			{
				if (_progressPercentage == value) { return; }
				_progressPercentage = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			// The fill width uses integer math: 40 percent of a 250 pixel control fills 100
			// pixels.
			g.FillRectangle(new LinearGradientBrush(new Rectangle(0, 0, Width, Height), Color.DarkBlue, Color.SkyBlue, LinearGradientMode.Vertical), new Rectangle(0, 0, ProgressPercentage * Bounds.Width / 100, Height));
			// Subtracting one keeps the border inside the client area.
			g.DrawRectangle(SystemPens.ActiveBorder, 0, 0, Width - 1, Height - 1);
			g.Flush();
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground(pe);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
