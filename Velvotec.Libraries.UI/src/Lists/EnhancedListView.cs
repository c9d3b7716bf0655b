/*
 * Extends ListView into a details-mode grid that draws its own cells and headers. Checked rows are
 * drawn in bold, there is an image-based check column, file-system entries are shown with their
 * icon, and header text is cut down with an ellipsis to fit. A click on a row's first cell toggles
 * Checked and the matching ImageIndex, which the check column reads back when it draws. Sorting
 * goes through a ListViewSortComparer created when SortKinds is assigned; it starts disabled, and
 * this control's own ColumnClick handler switches it on at the first header click. A
 * ListViewDragDropSupporter for reordering rows is created on the first read of DragDropSupporter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Windows.APIs;
using Windows.APIs.User32;

namespace Velvotec.Libraries.UI.Lists
{
    public class EnhancedListView : ListView
    {
        private bool _checkBoxes;
        private ListViewDragDropSupporter _dragDropSupporter;
        private bool _enabledSorting;
        /// <summary>
        /// Empty until SortKinds is assigned, and returned by SortKinds only while no
        /// ListViewSortComparer is installed as the item sorter.
        /// </summary>
        private SortKind[] _sortKinds = new SortKind[0];
        /// <summary>
        /// Holds the unchecked image at index 0 and the checked image at index 1. It is also the
        /// SmallImageList, so an item's ImageIndex of 0 or 1 picks the same pair.
        /// </summary>
        private ImageList myCheckImageList;

        public EnhancedListView()
        {
            InitializeComponent();
            // This handler is attached in the constructor, so on each header click it runs before
            // the ColumnClick handler that a ListViewSortComparer attaches later in its own
            // constructor. While the comparer is disabled, Sort() sees every pair as equal.
            // Re-enabling it afterwards lets the comparer's own handler, which returns early while
            // disabled, pick the column and sort. This is how a comparer left disabled by the
            // SortKinds setter gets switched on.
            ColumnClick +=
                delegate
                {
                    ListViewSortComparer comparer = ListViewItemSorter as ListViewSortComparer;
                    if (comparer == null)
                    {
                        // A view whose sorter is not a ListViewSortComparer, or has no sorter, is
                        // left unchanged.
                        return;
                    }
                    comparer.Enabled = false;
                    Sort();
                    comparer.Enabled = true;
                };
        }

        /// <summary>
        /// Hides ListView.CheckBoxes rather than overriding it. It only stores the flag that
        /// OnDrawSubItem and OnMouseClick read to draw and toggle the image check column; the base
        /// property is not changed.
        /// </summary>
        public bool CheckBoxes
        {
            get { return _checkBoxes; }
            set { _checkBoxes = value; }
        }

        public bool EnabledSorting
        {
            get { return _enabledSorting; }
            set
            {
                if (value == _enabledSorting)
                {
                    return;
                }
                _enabledSorting = value;
            }
        }

        public SortKind[] SortKinds
        {
            get
            {
                // Once a comparer is installed, its array is reported, which is the array that was
                // passed to its constructor.
                ListViewSortComparer comparer = ListViewItemSorter as ListViewSortComparer;
                if (comparer == null)
                {
                    return _sortKinds;
                }
                return comparer.SortKinds;
            }
            set
            {
                // This is a reference comparison. Assigning the same array instance again keeps
                // the current comparer, while an equal but distinct array builds a new one.
                if (_sortKinds == value)
                {
                    return;
                }
                _sortKinds = value;
                ListViewSortComparer comparer = new ListViewSortComparer(this, value);
                // The new comparer starts disabled, so any sort run by assigning
                // ListViewItemSorter compares every pair as 0. The first header click enables it
                // through the constructor's handler.
                comparer.Enabled = false;
                ListViewItemSorter = comparer;
            }
        }

        public ListViewDragDropSupporter DragDropSupporter
        {
            get
            {
                if (_dragDropSupporter == null)
                {
                    _dragDropSupporter = new ListViewDragDropSupporter(this);
                }
                return _dragDropSupporter;
            }
            set
            {
                // Comparing against the getter first creates the default supporter if none exists.
                // Assigning null clears the field, and the next read then creates a new default
                // supporter, which stays inactive until its Support method is called.
                if (value == DragDropSupporter)
                {
                    return;
                }
                _dragDropSupporter = value;
            }
        }

        public Size ColumnHeaderSize
        {
            get
            {
                // The handle returned for WindowsMessageKind.GetHeaderInfo is used as the header
                // window passed to GetClientRect.
                IntPtr intPtr = ControlExtender.SendMessage(this, WindowsMessageKind.GetHeaderInfo, IntPtr.Zero, IntPtr.Zero);
                RECT rect;
                User32Api.GetClientRect(intPtr, out rect);
                // A client rectangle's left and top are 0, so right and bottom give the header's
                // width and height.
                return new Size(rect.right, rect.bottom);
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs anArgument)
        {
            ColumnHeader columnHeader = Columns[anArgument.ColumnIndex];
            ListViewItem currentItem = anArgument.Item;
            ListViewItem.ListViewSubItem currentSubItem = anArgument.SubItem;
            Font font = Font;
            // Checked rows get a bold copy of the control font for every cell they draw.
            if (anArgument.Item.Checked)
            {
                font = new Font(font.FontFamily, font.Size, FontStyle.Bold);
            }
            // A selected cell gets a focus rectangle drawn over it in place of the background
            // fill.
            if (anArgument.Item.Selected)
            {
                anArgument.DrawFocusRectangle(anArgument.Bounds);
            }
            else
            {
                anArgument.DrawBackground();
            }
            // The check column is column 0, with CheckBoxes set and an empty header text. The
            // image is centred in the cell using SmallImageList's image size; for a 60×20 cell and
            // 16×16 images it lands at X+22, Y+2. Returning here skips base.OnDrawSubItem for this
            // cell.
            if (CheckBoxes && columnHeader.Index == 0 && columnHeader.Text.Length == 0)
            {
                int checkNumber = 0;
                if (anArgument.Item.Checked)
                {
                    checkNumber = 1;
                }
                Size imageSize = SmallImageList.ImageSize;
                anArgument.Graphics.DrawImage(myCheckImageList.Images[checkNumber],
                                              anArgument.Bounds.X + (anArgument.Bounds.Width/2 - imageSize.Width/2),
                                              anArgument.Bounds.Y + (anArgument.Bounds.Height/2 - imageSize.Height/2),
                                              imageSize.Width, imageSize.Height);
                return;
            }
            else if ((columnHeader.Text == "ファイル名" ||
                      columnHeader.Text == "名前") &&
                     currentItem.Tag is Velvotec.Libraries.IO.IFileSystemElement)
            {
                // A column whose header text matches one of the two literal names, on a row whose
                // Tag is a file-system element, shows that element's icon followed by its Name
                // instead of the sub-item text.
                var element = (Libraries.IO.IFileSystemElement) currentItem.Tag;
                Bitmap icon = element.GetIcon().ToBitmap();
                // The icon is scaled to two thirds of the row height and centred in a square of
                // row height at the cell's left edge. For a 24-pixel row, 24/3*2 = 16 and iconX =
                // X + 12 - 8 = X + 4.
                int iconSize = anArgument.Bounds.Height/3*2;
                int iconX = anArgument.Bounds.X + anArgument.Bounds.Height/2 - iconSize/2;
                int iconY = anArgument.Bounds.Y + anArgument.Bounds.Height/2 - iconSize/2;
                icon = new Bitmap(icon, iconSize, iconSize);
                // Magenta pixels become transparent, the same key colour the check image list
                // uses.
                icon.MakeTransparent(Color.Magenta);
                var format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.Trimming = StringTrimming.Word;
                // The text starts just right of the icon, and its width is the cell width less the
                // icon width and 12 pixels. The icon is drawn after the text, on top of it.
                TextRenderer.DrawText(anArgument.Graphics,
                                      element.Name,
                                      font,
                                      new Rectangle(iconX + icon.Size.Width, anArgument.Bounds.Y,
                                                    anArgument.Bounds.Width - (icon.Size.Width + 12),
                                                    anArgument.Bounds.Height),
                                      ForeColor, BackColor, TextFormatFlags.VerticalCenter);
                anArgument.Graphics.DrawImage(icon, iconX, iconY);
            }
            else
            {
                // Any other cell draws its sub-item text vertically centred, in the possibly bold
                // font chosen above.
                TextRenderer.DrawText(anArgument.Graphics, currentSubItem.Text, font, anArgument.Bounds, ForeColor,
                                      BackColor, TextFormatFlags.VerticalCenter);
            }

            base.OnDrawSubItem(anArgument);
        }


        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!CheckBoxes)
            {
                base.OnMouseClick(e);
                return;
            }
            // Only a click on a row's first cell toggles it. ImageIndex is kept in step with
            // Checked (1 checked, 0 unchecked) so the row's small image matches the state drawn in
            // the check column.
            ListViewItem item = GetItemAt(e.Location.X, e.Location.Y);
            ListViewItem.ListViewSubItem subItem = item?.GetSubItemAt(e.Location.X, e.Location.Y);
            if (item != null && item.SubItems[0] == subItem)
            {
                if (item.Checked)
                {
                    item.ImageIndex = 0;
                    item.Checked = false;
                }
                else
                {
                    item.ImageIndex = 1;
                    item.Checked = true;
                }
            }
            // The base handler runs after the toggle, so MouseClick subscribers already see the
            // new Checked value.
            base.OnMouseClick(e);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            ColumnHeader header = Columns[e.ColumnIndex];
            String displayName = header.Text;
            Size textSize = TextRenderer.MeasureText(displayName, Font, new Size(ColumnHeaderSize.Height, header.Width));
            // The header text is shortened until it fits the column. Each pass drops four
            // characters and adds "...", so the text gets one character shorter per pass. The loop
            // stops once the text is four characters or fewer; a text of three or fewer is kept.
            while (header.Width < textSize.Width && 3 < displayName.Length)
            {
                // For example, an eight-character text keeps its first 8 - 1 - 3 = 4 characters
                // and gains "...", giving seven characters.
                displayName = displayName.Substring(0, displayName.Substring(0, displayName.Length - 1).Length - 3) +
                              "...";
                textSize = TextRenderer.MeasureText(displayName, Font,
                                                    new Size(header.Width, ColumnHeaderSize.Height));
                if (displayName.Length <= 4)
                {
                    break;
                }
            }
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Near;
            format.Alignment = StringAlignment.Near;
            // The text is drawn in black 4 pixels from the column's left edge, with its top set so
            // that the last measured text height is centred on half the header height.
            e.Graphics.DrawString(displayName, Font, Brushes.Black,
                                  new PointF(e.Bounds.X + 4, e.Bounds.Height/2 - textSize.Height/2), format);
        }

        #region Visual C# 2002が吐き出したコードをVisual C# 2005対応

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // myCheckImageList was created inside components, so disposing the container releases
            // it together with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (EnhancedListView));
            myCheckImageList = new ImageList(components);
            SuspendLayout();
            // 
            // myCheckImageList
            // 
            myCheckImageList.ImageStream = (ImageListStreamer) (resources.GetObject("myCheckImageList.ImageStream"));
            myCheckImageList.TransparentColor = System.Drawing.Color.Magenta;
            myCheckImageList.Images.SetKeyName(0, "UnCheckbox.bmp");
            myCheckImageList.Images.SetKeyName(1, "Checkbox.bmp");
            // 
            // EnhancedListView
            // 
            FullRowSelect = true;
            GridLines = true;
            SmallImageList = myCheckImageList;
            View = System.Windows.Forms.View.Details;
            ResumeLayout(false);
        }

        #endregion
    }
}
