/*
 * Builds one row of a TableModel. The value in column 0 of the source array becomes the row's
 * name. The remaining entries become TableSell objects in table coordinates, which leave out the
 * header row and column. The row keeps its model and cell list, and a cell's value is read back
 * through the model's source array.
 */
using System;
using System.Drawing;

using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Table
{
	/// <summary>
	/// �e�[�u���̍s��\���܂��B
	/// </summary>
	public class TableRow<T>
    {
        /// <summary>
        /// ���̍s�̃��f���B
        /// </summary>
        readonly TableModel<T> _tableModel;
        /// <summary>
        /// �Z���̔z��B
        /// </summary>
        readonly List<TableSell<T>> _sells = new List<TableSell<T>>();
        /// <summary>
        /// ���̃e�[�u���s���Ẳ��̃Z���ł��B
        /// </summary>
        T _nameElement = default(T);
        /// <summary>
		/// �e�[�u���̍s�̗��������������܂��B
		/// </summary>
		/// <param name="aSourceModel">�߂Ȃ��łق����e�[�u���̗��B</param>
        /// <exception cref="ArgumentNullException">anSourceTable �� null �ł��B</exception>
        /// <exception cref="ArgumentException">
        /// anSourceTable �̎������P�ȉ��ł��B
        /// anSourceTable �̉��������P�ȉ��ł��B
        /// anSourceTable �ɗ��������݂��܂���B
        /// anSourceTable �ɍs�������݂��܂���B
        /// </exception>
		public TableRow (TableModel<T> aSourceModel, int anIndex)
		{
            if (aSourceModel == null)
                throw new ArgumentNullException ("aSourceModel");
			this._tableModel = aSourceModel;

            // Runs Width + 1 times: i = 0 reads the name, and i = 1..Width adds a cell at column i
            // - 1. With Width 3 and anIndex 0, the name comes from SourceTable[1, 0] and the cells
            // are (0,0), (1,0) and (2,0).
            for (int i = 0; i <= aSourceModel.Width; i++)
            {
                if (i == 0)
                {
                    this._nameElement = this.TableModel.SourceTable[anIndex + 1, i];
                }
                else
                {
                    this._sells.Add(new TableSell<T> (aSourceModel, new Point(i - 1, anIndex)));
                }
			}
		}

		/// <summary>
		/// ���̃e�[�u���s�̖��O���擾�܂��͐ݒ肵�܂��B
		/// </summary>
		public T Name 
		{
			get 
			{
				return this._nameElement;
			}
			set 
			{
                // For a non-nullable value type T this comparison is never true, so any value is
                // accepted.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
				this._nameElement = value;

			}
		}

		/// <summary>
		/// ���̍s�̃��f���A�e�[�u�����擾���܂��B
		/// </summary>
		public TableModel<T> TableModel
		{
			get 
			{
				return this._tableModel;
			}
		}

		/// <summary>
		/// ���̃e�[�u���̎s�̃Z����z��Ƃ��Ď擾���܂��B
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
