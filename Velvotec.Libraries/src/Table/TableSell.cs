using System;
using System.Drawing;

namespace Velvotec.Libraries.Table
{
	/// <summary>
	/// �e�[�u���̃Z����\���܂��B
	/// </summary>
	public class TableSell<T>
    {
        /// <summary>
        /// �Z���̃��f���A�e�[�u���B
        /// </summary>
        readonly TableModel<T> _tableModel;
        /// <summary>
        /// ���̍Z���̈ʒu�B
        /// </summary>
        readonly Point _point = new Point (0, 0);
        
        /// <summary>
		/// �e�[�u���̃Z�����������������܂��B
		/// </summary>
		/// <param name="aSourceModel">�߂Ȃ��łق����e�[�u���̃Z���̃��f���B</param>
        /// <exception cref="System.ArgumentNullException">aModel �� null �ł��B</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">aPoint.X �� 1 �ȉ��ł��B���� aPoint.Y �� 1 �ȉ��ł��B</exception>
		public TableSell (TableModel<T> aSourceModel, Point aPoint)
        {
            if (aSourceModel == null)
                throw new ArgumentNullException("aSourceModel");
            // The point is in table coordinates (0 is the first data column or row), so X and Y
            // must not be negative, otherwise ArgumentOutOfRangeException is thrown.
            if (aPoint.X < 0)
                throw new ArgumentOutOfRangeException("aPoint", "負の値です。");
            if (aPoint.Y < 0)
                throw new ArgumentOutOfRangeException("aPoint", "負の値です。");
            this._tableModel = aSourceModel;
            this._point = aPoint;
        }

			/// <summary>
		/// ���̃e�[�u���̃Z���̃h�L�������g���擾���܂��B
		/// </summary>
		public TableModel<T> TableModel
		{
			get 
			{
				return this._tableModel;
			}
		}

		/// <summary>
		/// ���̃e�[�u���̃Z���ł́A2�����z��ł̈ʒu���擾���܂��B
		/// </summary>
		public Point Point
		{
			get 
			{
				return this._point;
			}
		}

		/// <summary>
		/// ���̃e�[�u���̃Z���̒l���Z�b�g�܂��͎擾���܂��B
		/// </summary>
		public T Value
		{
			get 
			{ 
				// GetValueOf adds 1 to each coordinate before reading the source.
				return this.TableModel.GetValueOf(this.Point);
            }
            set
            {
                this.TableModel.SourceTable[Y + 1, X + 1] = value;
            }
		}

		/// <summary>
		/// ���̃Z���̗آނ��擾���܂��B
		/// </summary>
		public TableColumn<T> Column
		{
			get
			{
				// The column list is indexed directly by X.
				return this.TableModel.Columns[this.X];
			}
		}

		/// <summary>
		/// ���̃Z���̍s���擾���܂��B
		/// </summary>
		public TableRow<T> Row
		{
			get
			{
				return this.TableModel.Rows[this.Y];
			}
		}

		/// <summary>
		/// ���̃Z���̈ʒu�ł� X ���W�ł��B
		/// </summary>
		public int X
		{
			get
			{
				return this.Point.X;
			}
		}

		/// <summary>
		/// ���̃Z���̈ʒu�ł� Y ���W�ł��B
		/// </summary>
		public int Y
		{
			get
			{
				return this.Point.Y;
			}
		}
		
		/// <summary>
		/// ���̃Z�������[�̗�ł�����I�������܂����A
		/// </summary>
		public bool IsLeftEnd
		{
			get
			{
				return X == 0;
			}
		}

		/// <summary>
		/// ���̃Z���̉E���[�̗�ł�����I�������܂����A
		/// </summary>
		public bool IsRightEnd
		{
			get
			{
				return this.TableModel.Width == X + 1;
			}
		}

		/// <summary>
		/// ���̃Z������s�ł�����I�������܂����A
		/// </summary>
		public bool IsUpper
		{
			get
			{
				return Y == 0;
			}
		}

		/// <summary>
		/// ���̃Z�������[�̍s�ł�����I�������܂����A
		/// </summary>
		public bool IsBottom
		{
			get
			{
				return this.TableModel.Height == this.Y + 1;
			}
		}

        /// <summary>
        /// ���̃Z���̍��ɓ���Z�����擾���܂��B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">���ɃZ���͑��݂��܂���B</exception>
        public TableSell<T> LeftSell
        {
            get
            {
                if (this.IsLeftEnd)
                    throw new InvalidOperationException("���ɃZ���͑��݂��܂���B");
                return this.TableModel [X - 1, Y];
            }
        }

        /// <summary>
        /// ���̃Z���̉E�ɂ���Z�����擾���܂��B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">�E�ɃZ���͑��݂��܂���B</exception>
        public TableSell<T> RightSell
        {
            get
            {
                if (this.IsRightEnd)
                    throw new InvalidOperationException ("�E�ɃZ���͑��݂��܂���B");
                return this.TableModel [X + 1, Y];
            }
        }

        /// <summary>
        /// ���̃Z���̏�ɂ���Z�����擾���܂��B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">��ɃZ���͑��݂��܂���B</exception>
        public TableSell<T> UpperSell
        {
            get
            {
                if (this.IsUpper)
                    throw new InvalidOperationException ("��ɃZ���͑��݂��܂���B");
                return this.TableModel [X, Y - 1];
            }
        }
        
        /// <summary>
        /// ���̃Z���̉��ɂ���Z�����擾���܂��B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">���ɃZ���͑��݂��܂���B</exception>
        public TableSell<T> LowerSell
        {
            get
            {
                 if (this.IsBottom)
                    throw new InvalidOperationException ("���ɃZ���͑��݂��܂���B");
                return this.TableModel [X, Y + 1];
            }
        }
	}
}
