/*
 * A Panel that can skip background erasing. It raises Painting with the same PaintEventArgs before
 * the normal OnPaint, so Painting handlers draw underneath Paint handlers.
 */
using System;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI
{
	/// <summary>
	/// 拡張可能なパネルです。描画の前に Painting を発生させます。
	/// </summary>
	public class ExtendablePanel : Panel
	{
		private bool _isEnabledBasePainting = true;

		/// <summary>
		/// false なら背景を消去しません。
		/// </summary>
		public bool IsEnabledBasePainting
		{
			get { return this._isEnabledBasePainting; }
			set { this._isEnabledBasePainting = value; }
		}

		public bool IsSupportTransparentBackColor
		{
			get { return this.GetStyle(ControlStyles.SupportsTransparentBackColor); }
			set { this.SetStyle(ControlStyles.SupportsTransparentBackColor, value); }
		}

		/// <summary>
		/// パネルを描画する前に発生します。
		/// </summary>
		public event EventHandler<PaintEventArgs> Painting;

		protected override void OnPaintBackground(PaintEventArgs anArgument)
		{
			if (this.IsEnabledBasePainting)
			{
				base.OnPaintBackground(anArgument);
			}
		}

		protected override void OnPaint(PaintEventArgs anArgument)
		{
			// Painting fires before base.OnPaint raises Paint.
			this.Painting?.Invoke(this, anArgument);
			base.OnPaint(anArgument);
		}
	}
}
