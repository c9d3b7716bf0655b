/*
 * Lets the rows of a ListView be reordered by dragging them within the same view. Support turns on
 * AllowDrop and attaches four drag handlers, and Unsupport detaches them; each handler does
 * nothing while Enabled is false. OnItemDrag snapshots the selected rows into a list shared with
 * OnDragDrop. OnDragOver allows a Move only over a row outside that snapshot, and OnDragDrop
 * removes the snapshot rows and reinserts them ahead of the row under the pointer. DoDragDrop
 * blocks until the drop ends, so the snapshot is cleared only after OnDragDrop has used it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Lists
{
    public class ListViewDragDropSupporter
    {
        /// <summary>
        /// Snapshot of the rows that were selected when the drag started. It is filled and cleared
        /// in OnItemDrag and reversed in place by OnDragDrop.
        /// </summary>
        private readonly Libraries.Collections.List<ListViewItem> _selectedItems = new Libraries.Collections.List<ListViewItem>();
        private readonly ListView _view;
        private bool _isDragging;
        private bool _enabled;
        /// <summary>
        /// The row last accepted as the drop target by OnDragOver, or the row under the drop point
        /// set by OnDragDrop.
        /// </summary>
        private ListViewItem _targetItem;

        public ListViewDragDropSupporter(ListView aView)
        {
            _view = aView;
        }

        private ListView View
        {
            get { return _view; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [STAThread]
        public void Support()
        {
            // Any exception while attaching is swallowed. Enabled is set last, so it stays
            // unchanged if an earlier step throws.
            try
            {
                View.AllowDrop = true;
                View.ItemDrag += OnItemDrag;
                View.DragEnter += OnDragEnter;
                View.DragOver += OnDragOver;
                View.DragDrop += OnDragDrop;
                Enabled = true;
            }
            catch { }
        }

        [STAThread]
        public void Unsupport()
        {
            // Detaching is skipped unless Enabled is true, so a supporter disabled by hand through
            // Enabled keeps its handlers attached.
            if (!Enabled)
            {
                return;
            }
            try
            {
                View.AllowDrop = false;
                View.ItemDrag -= OnItemDrag;
                View.DragEnter -= OnDragEnter;
                View.DragOver -= OnDragOver;
                View.DragDrop -= OnDragDrop;
                Enabled = false;
            }
            catch { }
        }

        private void OnItemDrag(object sender, ItemDragEventArgs args)
        {
            if (!Enabled)
            {
                return;
            }
            _targetItem = null;
            _isDragging = true;
            _selectedItems.Clear();
            foreach (ListViewItem eachItem in View.SelectedItems)
            {
                _selectedItems.Add(eachItem);
            }
            // Only the item under the pointer travels as drag data; the full set of rows to move
            // comes from the snapshot taken just above.
            View.DoDragDrop(args.Item, DragDropEffects.Move);
            _selectedItems.Clear();
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            if (!Enabled)
            {
                return;
            }
            // On entry, any effect the source allows is accepted; OnDragOver then narrows it for
            // each position.
            args.Effect = args.AllowedEffect;
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            if (!Enabled)
            {
                return;
            }
            // Drag coordinates arrive in screen space and are converted to the view's client space
            // before the hit test.
            System.Drawing.Point targetPoint = View.PointToClient(new System.Drawing.Point(args.X, args.Y));
            ListViewItem itemAt = View.GetItemAt(targetPoint.X, targetPoint.Y);
            if (itemAt == null)
            {
                args.Effect = DragDropEffects.None;
                _isDragging = false;
                return;
            }
            // Scrolls the hovered row into view so the drag can reach rows that are off screen.
            itemAt.EnsureVisible();
            if (IsContainsListViewItem(args))
            {
                args.Effect = DragDropEffects.Move;
            }
            else
            {
                args.Effect = DragDropEffects.None;
                _isDragging = false;
                return;
            }
            // Hovering over one of the dragged rows refuses the drop, so a row is never dropped
            // onto itself.
            int index = View.Items.IndexOf(itemAt);
            foreach (ListViewItem item in _selectedItems)
            {
                if (index == item.Index)
                {
                    args.Effect = DragDropEffects.None;
                    _isDragging = false;
                    return;
                }
            }
            _targetItem = itemAt;
        }

        private void OnDragDrop(object sender, DragEventArgs args)
        {
            if (!Enabled)
            {
                return;
            }
            System.Drawing.Point targetPoint = View.PointToClient(new System.Drawing.Point(args.X, args.Y));
            ListViewItem itemAt = View.GetItemAt(targetPoint.X, targetPoint.Y);
            // A drop on empty space is refused, as OnDragOver refuses it.
            if (itemAt == null)
            {
                return;
            }
            _targetItem = itemAt;
            foreach (ListViewItem item in _selectedItems)
            {
                View.Items.Remove(item);
            }
            // The target index is read after the removal, so it refers to the shortened list.
            int index = View.Items.IndexOf(itemAt);
            // Reversing lets every insert use the same index and still keep the original order.
            // For dragged rows A and B dropped on C, B is inserted at C's index and then A, giving
            // A, B, C.
            _selectedItems.Reverse();
            ListViewSortComparer comparer = View.ListViewItemSorter as ListViewSortComparer;
            // A ListViewSortComparer is switched off during the insert so the view does not
            // re-sort the moved rows back out of place.
            if (comparer != null) comparer.Enabled = false;
            View.BeginUpdate();
            foreach (ListViewItem item in _selectedItems)
            {
                // The removed rows themselves go back in (Mono's ListView draws an inserted clone
                // blank); the snapshot holds them.
                View.Items.Insert(index, item);
            }
            View.EndUpdate();
            if (comparer != null) comparer.Enabled = true;
        }

        private bool IsContainsListViewItem(DragEventArgs args)
        {
            // Returns true only when the data carries a ListViewItem, which is what OnItemDrag
            // passes, so drags from other sources are refused.
            if (args.Data.GetDataPresent(typeof(ListViewItem)))
            {
                return true;
            }
            return false;
        }
    }
}
