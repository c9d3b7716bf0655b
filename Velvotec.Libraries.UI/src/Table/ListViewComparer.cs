/*
 * Orders ListViewItem objects by the text of one subitem column, read as a string, an integer or a
 * date, for use as a ListView sorter. The column, sort order and comparison mode are held in
 * fields, and Compare reads them on every call. An optional per-column mode array overrides the
 * single mode for the current column. Setting Column to the column already selected flips between
 * ascending and descending, which suits sorting on repeated header clicks.
 */
namespace Velvotec.Libraries.UI.Table
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
    /// ListView コンポーネントの項目を列の値で並べ替えるユーティリティクラスです。
	/// </summary>
	public class ListViewComparer : IComparer
	{
        public ListViewComparer()
        {
            _columnIndex = 0;
            _order = SortOrder.Ascending;
            _mode = ComparerType.String;
        }

        /// <summary>
        /// The mode is not set here, so it stays at String, the enum's first value.
        /// </summary>
        public ListViewComparer(int aColumnIndex)
        {
            _columnIndex = aColumnIndex;
            _order = SortOrder.Ascending;
        }

        public ListViewComparer(int columnIndex, SortOrder order, ComparerType aComparerType)
        {
            _columnIndex = columnIndex;
            _order = order;
            _mode = aComparerType;
        }

        #region プロパティ

        public int Column
		{
			get
			{
				return _columnIndex;
			}
			set
			{
				// Choosing the same column again toggles the order, so Ascending becomes
				// Descending and back again. None is left as it is.
				if (_columnIndex == value)
				{
					switch (_order)
					{
                        case SortOrder.Ascending:
							_order = SortOrder.Descending;
							break;
                        case SortOrder.Descending:
							_order = SortOrder.Ascending;
							break;
					}
				}
				_columnIndex = value;
			}
		}

        public SortOrder Order
		{
			get
			{
				return _order;
			}
			set
			{
				_order = value;
			}
		}

        public ComparerType Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }
        public ComparerType[] ColumnModes
        {
            set
            {
                _columnModes = value;
            }
        }

        #endregion

        #region 操作

        public int Compare(object aBaseTarget, object anOtherTarget)
		{
            int retVal = 0;
            ListViewItem baseListViewItem = (ListViewItem)aBaseTarget;
            ListViewItem otherListViewItem = (ListViewItem)anOtherTarget;
            // When the per-column array covers the current column, its entry replaces _mode. That
            // value is still reported by Mode after the call.
            if ((_columnModes != null) && (_columnModes.Length > _columnIndex))
            {
                _mode = _columnModes[_columnIndex];
            }


            switch (_mode)
            {
                case ComparerType.String:
                    retVal = string.Compare(baseListViewItem.SubItems[_columnIndex].Text, otherListViewItem.SubItems[_columnIndex].Text);
            		break;

                // Subitem text that does not parse makes int.Parse or DateTime.Parse throw, which
                // ends the sort.
                case ComparerType.Integer:
                    retVal = int.Parse(baseListViewItem.SubItems[_columnIndex].Text) - int.Parse(otherListViewItem.SubItems[_columnIndex].Text);
            		break;

                case ComparerType.DateTime:
                    retVal = DateTime.Compare(DateTime.Parse(baseListViewItem.SubItems[_columnIndex].Text), DateTime.Parse(otherListViewItem.SubItems[_columnIndex].Text));
            		break;
            }

            // Descending negates the result, None makes every pair compare equal, and Ascending
            // keeps the result unchanged.
            switch (_order)
            {
                case SortOrder.Descending:
                    retVal = -retVal;
        			break;

                case SortOrder.None:
                    retVal = 0;
                    break;
            }

            return retVal;
        }

        #endregion

        #region クラス/列挙体定義

        public enum ComparerType
        {
            String,
            Integer,
            DateTime
        }

        #endregion /クラス/列挙体定義

        #region メンバ変数

        private int _columnIndex;
        private ComparerType[] _columnModes;
        private ComparerType _mode;
        private SortOrder _order;

        #endregion
    }
}
