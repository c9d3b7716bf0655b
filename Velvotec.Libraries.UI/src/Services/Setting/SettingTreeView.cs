/*
 * A user control, 160 by 384 pixels, filled by one bordered tree view with 24-pixel rows and
 * indent, fixed designer-built nodes and "." as its path separator. Disposal releases the
 * component container when one is present.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Velvotec.Libraries.UI.Services.Setting
{
	/// <summary>
	/// SettingTreeView の積要です。
	/// </summary>
    public class SettingTreeView : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.TreeView myTreeView;
        private System.ComponentModel.Container _components;

        public SettingTreeView()
        {
            //
            // このコードはデザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後始末をします。
        /// </summary>
        protected override void Dispose( bool isDisposing )
        {
            // Contained components are released only on explicit disposal, before the base class
            // cleans up.
            if( isDisposing )
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(isDisposing);
        }

        #region コンポーネント デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なコードです。このコードの内容を 
        /// </summary>
        private void InitializeComponent()
        {
            this.myTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // myTreeView
            // 
            this.myTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.myTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTreeView.ImageIndex = -1;
            this.myTreeView.Indent = 24;
            this.myTreeView.ItemHeight = 24;
            this.myTreeView.Location = new System.Drawing.Point(0, 0);
            this.myTreeView.Name = "myTreeView";
            this.myTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("全般", new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("ノード")}),
            new System.Windows.Forms.TreeNode("表示")});
            this.myTreeView.PathSeparator = ".";
            this.myTreeView.SelectedImageIndex = -1;
            this.myTreeView.Size = new System.Drawing.Size(160, 384);
            this.myTreeView.TabIndex = 0;
            // 
            // SettingTreeView
            // 
            this.Controls.Add(this.myTreeView);
            this.Name = "SettingTreeView";
            this.Size = new System.Drawing.Size(160, 384);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
