using System;
using System.Drawing;

using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Table
{
	/// <summary>
	/// 2�����z����e�[�u���Ƃ��ĕ\�����܂��B
	/// </summary>
    /// <typeparam name="T">2�����z��̗v�f�̌^�ł��B</typeparam>
	public class TableModel<T>
	{
        /// <summary>
        /// �s�B
        /// </summary>
        readonly List<TableRow<T>> _row;
        /// <summary>
        /// ��B
        /// </summary>
        List<TableColumn<T>> _columns;
        /// <summary>
        /// 2�����z��̗v�f��ł̃T�C�Y�B
        /// </summary>
        Size _size;
        /// <summary>
        /// 2�����z��̗v�f�\�[�X�B
        /// </summary>
        T[,] _sourceTable;

        /// <summary>
        /// �w�肳�ꂽ (T[,]) �^�̃e�[�u���̃\�[�X�ŁATableModel{T} �N���X�̐V�����C���X�^���X���\�z���܂��B
        /// </summary>
        /// <param name="aSourceTable"></param>
        /// <exception cref="System.ArgumentNullException">aSourceTable �� null �ł��B</exception>
        /// <exception cref="System.ArgumentException">
        /// aSourceTable �̎������P�ȉ��ł��B
        /// aSourceTable �̉��������P�ȉ��ł��B
        /// aSourceTable �ɗ��������݂��܂���B
        /// aSourceTable �ɍs�������݂��܂���B 
        /// </exception>
		public TableModel(T[,] aSourceTable)
        {
            this._row = new List<TableRow<T>> ();
            this._columns = new List<TableColumn<T>> ();
            this._size = new Size(0, 0);
            // A 1x1 placeholder fills the field until the source passes validation and is
            // assigned.
            T[,] source = new T[1, 1];
            source[0, 0] = default(T);
            this._sourceTable = source;
            if (aSourceTable == null)
				throw new ArgumentNullException ("aSourceTable");
			// A T[,] always has rank 2, so this check cannot fail for the declared parameter type.
			if (aSourceTable.Rank <= 1)
				throw new ArgumentException ("次元が 1 次元以下です。", "aSourceTable");
			// Dimension 0 needs at least 2 entries and dimension 1 needs at least 3, counting the
			// header row and column.
			if (aSourceTable.GetLength (0) <= 1)
				throw new ArgumentException ("横幅が 1 以下です。", "aSourceTable");
			if (aSourceTable.GetLength (1) <= 2)
				throw new ArgumentException ("縦幅が 1 以下です。", "aSourceTable");
                // The setter also rebuilds the column list from the new source.
                SourceTable = aSourceTable;
        }

        /// <exception cref="ArgumentNullException">value �� null �ł��B</exception>
        public TableSell<T> this[int aX, int aY]
        {
            get
            {
                // The cell keeps table coordinates; it skips the header row and column itself.
                return new TableSell<T>(this, new Point(aX, aY));
            }
            set
            {
                SourceTable[aY + 1, aX + 1] = value.Value;
                return;
            }
        }

        /// <summary>
		/// ���̃e�[�u���̗v�f�̌��@�\�[�X���Z�b�g�܂��͎擾���܂��B
		/// </summary>
        /// <exception cref="ArgumentNullException">value �� null �ł��B</exception>
        public T[,] SourceTable
        {
            get
            {
                return this._sourceTable;
            }
            private set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this._sourceTable = value;
                // The size excludes the header row and column. For example, a [4, 6] source gives
                // Width 5 and Height 3.
                this._size = new Size(this.SourceTable.GetLength(1) - 1, this.SourceTable.GetLength(0) - 1);
                this._columns = new List<TableColumn<T>>();

                // One TableColumn is built for each data column and one TableRow for each data row.
                for (int i = 0; i < this.Width; i++)
                {
                    this._columns.Add(new TableColumn<T>(this, i));
                }
                this._row.Clear();
                for (int i = 0; i < this.Height; i++) { this._row.Add(new TableRow<T>(this, i)); }
            }
        }

        /// <summary>
		/// ���̃e�[�u���̗��S�Ă���z��Ƃ��Ď擾���܂��B
		/// </summary>
		public List<TableColumn<T>> Columns
        {
            get
            {
                return this._columns;
            }
        }

		/// <summary>
		/// ���̃e�[�u���̍s�S�Ă���s�̘a�W���Ƃ��Ď擾���܂��B
		/// </summary>
		public List<TableRow<T>> Rows
        {
            get
            {
                return this._row;
            }
        }

		/// <summary>
		/// ���̃e�[�u���͈̔͂��擾���܂��B
		/// </summary>
		public Size Size
        {
            get
            {
                return this._size;
            }
        }

        /// <summary>
		/// ���̃e�[�u���̕����擾���܂��B
		/// </summary>
		public int Width
        {
            get
            {
                return this.Size.Width;
            }
        }

        /// <summary>
        /// ���̃e�[�u���̍������擾���܂��B
        /// </summary>
        public int Height
        {
            get
            {
                return this.Size.Height;
            }
        }

        /// <summary>
        /// ���̃e�[�u���̎w�肵�ʒu���擾���܂��B
        /// </summary>
        /// <param name="aX">�擾�������ʒu��X���W�ł��B</param>
        /// <param name="aY">�擾�������ʒu��Y���W�ł��B</param>
        public T GetValueOf(int aX, int aY)
        {
            // Table coordinates are shifted by 1 past the headers, and the array is indexed [row,
            // column].
            return this.SourceTable[(aY + 1), (aX + 1)];
        }

        /// <summary>
        /// ���̃e�[�u���̎w�肵�ʒu���擾���܂��B
        /// </summary>
        /// <param name="aPoint">�ʒu�ł��B</param>
        public T GetValueOf (Point aPoint)
        {
            return this.GetValueOf (aPoint.X, aPoint.Y);
        }

        /// <summary>
        /// ���̃e�[�u���̎w��̈ʒu�ɂ���Z�����擾���܂��B
        /// </summary>
        public TableSell<T> GetSellOf(int aX, int aY)
        {
            // The point is passed through unchanged, in table coordinates.
            return new TableSell<T>(this, new Point(aX, aY));
        }

        /// <summary>
        /// ���̃e�[�u���̎w��̈ʒu�ɂ���Z�����擾���܂��B
        /// </summary>
        public TableSell<T> GetSellOf(Point aPoint)
        {
            return GetSellOf(aPoint.X, aPoint.Y);
        }
    }
}
