/*
 * Orders ListView rows by the clicked column, reading each column's comparison kind from a
 * SortKind array indexed by column. Its constructor attaches a ColumnClick handler to the view
 * that, while Enabled is true, sets ColumnIndex and re-sorts inside BeginUpdate/EndUpdate. Setting
 * ColumnIndex to the current column flips between ascending and descending. While Enabled is
 * false, Compare treats every pair as equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Lists
{
    public class ListViewSortComparer : IComparer
    {
        /// <summary>
        /// One entry is needed for each column that can be clicked. Compare indexes this array with
        /// ColumnIndex, so a shorter array throws IndexOutOfRangeException.
        /// </summary>
        private readonly SortKind[] _sortKinds;
        private int _columnIndex;
        private bool _enabled = true;
        private SortOrder _sortOrder = SortOrder.Ascending;

        public ListViewSortComparer(ListView aView, SortKind[] someKinds)
        {
            _sortKinds = someKinds;
            aView.ColumnClick +=
                delegate(object sender, ColumnClickEventArgs args)
                {
                    if (!Enabled)
                    {
                        return;
                    }
                    ColumnIndex = args.Column;
                    aView.BeginUpdate();
                    aView.Sort();
                    aView.EndUpdate();
                };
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

        public SortKind[] SortKinds
        {
            get { return _sortKinds; }
        }

        public int ColumnIndex
        {
            get { return _columnIndex; }
            set
            {
                // Clicking the current column again flips the order, while a new column keeps the
                // current order. _columnIndex starts at 0, so the first click on column 0 sorts in
                // descending order.
                if (value == _columnIndex)
                {
                    if (SortOrder == SortOrder.Ascending)
                    {
                        _sortOrder = SortOrder.Descending;
                    }
                    else if (SortOrder == SortOrder.Descending)
                    {
                        _sortOrder = SortOrder.Ascending;
                    }
                }

                _columnIndex = value;
            }
        }

        public SortOrder SortOrder
        {
            get { return _sortOrder; }
        }

        #region IComparer Member

        public int Compare(object x, object y)
        {
            if (!Enabled)
            {
                return 0;
            }
            ListViewItem listViewX = (ListViewItem) x;
            ListViewItem listViewY = (ListViewItem) y;
            SortKind kind = SortKinds[ColumnIndex];
            int compareResult = 0;
            switch (kind)
            {
                case SortKind.String:
                    compareResult =
                        String.Compare(listViewX.SubItems[ColumnIndex].Text, listViewY.SubItems[ColumnIndex].Text);
                    break;
                case SortKind.Number:
                    // Both texts must parse as integers, or int.Parse throws FormatException. The
                    // difference gives the sign; for example, 12 and 30 give -18.
                    compareResult = int.Parse(listViewX.SubItems[ColumnIndex].Text) -
                                    int.Parse(listViewY.SubItems[ColumnIndex].Text);
                    break;
                case SortKind.DateTime:
                    // Dates are parsed with the current culture's rules, and text that does not
                    // parse throws FormatException.
                    compareResult = System.DateTime.Compare(DateTime.Parse(listViewX.SubItems[ColumnIndex].Text),
                                                            DateTime.Parse(listViewY.SubItems[ColumnIndex].Text));
                    break;
                case SortKind.Check:
                    // The arguments are swapped, so with "False" ordering before "True", a checked
                    // row compares below an unchecked one and checked rows come first in ascending
                    // order.
                    compareResult = String.Compare(listViewY.Checked.ToString(), listViewX.Checked.ToString());
                    break;
                case SortKind.ImageIndex:
                    compareResult = listViewX.ImageIndex - listViewY.ImageIndex;
                    break;
            }
            // Descending negates the result, and None makes every pair compare as equal.
            if (SortOrder == SortOrder.Descending)
            {
                compareResult = -compareResult;
            }
            else if (SortOrder == SortOrder.None)
            {
                compareResult = 0;
            }
            return compareResult;
        }

        #endregion
    }
}
