namespace Velvotec.Libraries.UI
{
	partial class HotKeyInputBox
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナーで生成されたコード

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HotKeyInputBox
			// 
			this.AcceptsReturn = true;
			this.AcceptsTab = true;
			this.BackColor = System.Drawing.Color.White;
			this.ReadOnly = true;
			this.Size = new System.Drawing.Size( 200, 19 );
			this.TabStop = false;
			this.ResumeLayout( false );

		}

		#endregion
	}
}
