/*
 * An otherwise empty user control, 276 by 16 pixels, that exposes a replaceable ArrayList through
 * Items and releases its component container on disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace Velvotec.Libraries.UI.Table
{
	/// <summary>
	/// ListViewPlusItem の積要です。
	/// </summary>
    public class ListViewPlusItem : System.Windows.Forms.UserControl
	{
        #region プロパティ

        public ArrayList Items
        {
            get
            {
                return _items;
            }
            // Null is rejected, and assigning the same list instance again leaves the field
            // untouched.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (value != _items)
                {
                    _items = value;
                }
            }
        }

        #endregion

		/// <summary> 
		/// 必要なデザナ変数です。
		/// </summary>
        private System.ComponentModel.Container _components = null;
        
        /// <summary>
        /// Starts null, so Items returns null until a list is assigned.
        /// </summary>
        private ArrayList _items;

		public ListViewPlusItem()
		{
			//
			// このコードはデザナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後始末をします。
		/// </summary>
        protected override void Dispose(bool isDisposing)
		{
            // Contained components are released only on explicit disposal, not from a finalizer.
            if (isDisposing)
			{
                if (_components != null)
                {
                    _components.Dispose();
                }
			}
            base.Dispose(isDisposing);
		}

		#region コンポーネント デザナで生成されたコード 
		/// <summary>
		/// デザナ サポートに必要なコードです。このコードの内容を 
		/// </summary>
		private void InitializeComponent()
		{
            //
            // ListViewPlusItem
            //
            this.Name = "ListViewPlusItem";
            this.Size = new System.Drawing.Size(276, 16);

		}
		#endregion

    }
}
