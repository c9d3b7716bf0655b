using System;
using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Table
{
	/// <summary>
	/// �e�[�u���̗�ł��B
	/// </summary>
	public class TableColumn<T>
	{
        /// <summary>
        /// �z��
        /// </summary>
        readonly TableModel<T> _tableModel;
        /// <summary>
        /// �Z��
        /// </summary>
        readonly List<TableSell<T>> _sells = new List<TableSell<T>>();
        /// <summary>
        /// ���O
        /// </summary>
        T _nameElement = default(T);
        /// <summary>
		/// �e�[�u���̗��������������܂��B
		/// </summary>
		/// <param name="aSourceModel">�߂Ȃ��łق����e�[�u���̗��B</param>
        /// <exception cref="ArgumentNullException">anSourceTable �� null �ł��B</exception>
        /// <exception cref="ArgumentException">
        /// anSourceTable �̎������P�ȉ��ł��B
        /// anSourceTable �̉��������P�ȉ��ł��B
        /// anSourceTable �ɗ��������݂��܂���B
        /// anSourceTable �ɍs�������݂��܂���B
        /// </exception>
		public TableColumn (TableModel<T> aSourceModel, int anIndex)
        {
            if (aSourceModel == null)
                throw new ArgumentNullException ("aSourceModel");

            this._tableModel = aSourceModel;

			// Row 0 of the source supplies the column name. Every later row adds one cell to the
			// column.
			for (int i = 0; i <= aSourceModel.Height; i++)
			{
                if (i == 0)
                {
                    // The index is shifted by 1 because source column 0 holds the row names.
                    this._nameElement = this.TableModel.SourceTable[i, anIndex + 1];
                }
                else
                {
                    this._sells.Add(new TableSell<T>(aSourceModel, new System.Drawing.Point(anIndex, i - 1)));
                }
			}
		}

		/// <summary>
		/// ���O�B
		/// </summary>
		public T Name 
		{
			get 
			{
				return this._nameElement;
			}
			set 
			{
                // default(T) is rejected. For value types, this means zero or an equivalent
                // default also throws.
                if (Object.Equals(value, default(T)))
                {
                    throw new ArgumentNullException("value");
                }
				this._nameElement = value;

			}
		}

		/// <summary>
		/// ���̗�̃��f���A�e�[�u���B
		/// </summary>
		public TableModel<T> TableModel
		{
			get 
			{
				return this._tableModel;
			}
		}

		/// <summary>
		/// ���̃e�[�u���̃Z����z��Ƃ��Ď擾���܂��B
		/// </summary>
		public List<TableSell<T>> Sells
		{
			get 
			{
                return this._sells;
			}
		}
	}
}
