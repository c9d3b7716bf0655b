/*
 * Walks a two-dimensional array row by row: MoveNext moves X across the columns of row Y and then
 * wraps to the next row, and Current reads TargetMap[Y, X], row from dimension 0 and column from
 * dimension 1. Enumerate runs a callback over every cell on a separate enumerator, storing each
 * returned value back into the shared array.
 */
using System.Collections.Generic;

namespace Velvotec.Assertions.Core
{
	internal class MatrixEnumerator<TSell> : System.Collections.Generic.IEnumerator<TSell>
	{
		#region -=-=-=-=-=- ��?? -=-=-=-=-=-

		/// <summary>
		/// Starts before the first column so the first MoveNext lands on (0, 0).
		/// </summary>
		private int _x = -1;
		private int _y;

		private TSell[,] _targetMap;

		#endregion

		#region -=-=-=-=-=- ？？»ã‚ƒQ?[ã‚?? -=-=-=-=-=-

		public MatrixEnumerator(TSell[,] aTargetMap)
		{
			#region -=-=-=-=-=- ?????? -=-=-=-=-=-

			Expects.ForArgument.That(aTargetMap, "aTargetMap").Rank.Is(2);

			#endregion

			_targetMap = aTargetMap;
		}

		#endregion

		#region -=-=-=-=-=- ?????? -=-=-=-=-=-

		public int X
		{
			set
			{
				if (value != _x)
				{
					_x = value;
				}
			}
			get
			{
				return _x;
			}
		}

		public int Y
		{
			set
			{
				if (value != _y)
				{
					_y = value;
				}
			}
			get
			{
				return _y;
			}
		}

		#endregion

		#region -=-=-=-=-=- ã‚¬ïº¥æ·¨åã‚Œï±?ã‚³ã‚£ä²¥â—?《·±?––』????は□?》׶???? -=-=-=-=-=-

		public object Current
		{
			get
			{
				return TargetMap[Y, X];
			}
			set
			{
				TargetMap[Y, X] = (TSell)value;
			}
		}

		public TSell CurrentSell
		{
			get
			{
				return TargetMap[Y, X];
			}
		}

		public int LineCount
		{
			get
			{
				return TargetMap.GetLength(0);
			}
		}

		public int ColumnCount
		{
			get
			{
				return TargetMap.GetLength(1);
			}
		}

		public TSell[,] TargetMap
		{
			get
			{
				return _targetMap;
			}
		}

		#endregion

		#region -=-=-=-=-=- ?»ã‚ƒQ?[ã‚?? -=-=-=-=-=-

		TSell System.Collections.Generic.IEnumerator<TSell>.Current
		{
			get
			{
				return TargetMap[Y, X];
			}
		}

		public void Dispose()
		{

		}

		public void Enumerate(MatrixEnumerate<TSell> anEnumerate)
		{
			#region -=-=-=-=-=- ?????? -=-=-=-=-=-

			Expects.ForArgument.That(anEnumerate, "anEnumerate").IsNotNull();

			#endregion

			MatrixEnumerator<TSell> lEnumerator = new MatrixEnumerator<TSell>(this.TargetMap);

			while (lEnumerator.MoveNext())
			{
				int x = lEnumerator.X;
				int y = lEnumerator.Y;

				TSell lCurrent = lEnumerator.CurrentSell;

				anEnumerate(ref lCurrent, ref x, ref y);

				// The value is stored before X and Y change, so it lands in the visited cell;
				// moving x or y makes the next MoveNext continue from there.
				lEnumerator.Current = lCurrent;

				if (lEnumerator.X != x)
				{
					lEnumerator.X = x;
				}

				if (lEnumerator.Y != y)
				{
					lEnumerator.Y = y;
				}
			}
		}

		public bool MoveNext()
		{
			if (TargetMap == null)
			{
				return false;
			}

			_x++;

			// With 2 rows and 3 columns, calls 1 to 3 visit X 0 to 2 in row 0, calls 4 to 6 visit
			// row 1, and call 7 wraps Y to 2 and returns false.
			if (ColumnCount <= _x)
			{
				_x = 0;
				_y++;

				if (LineCount <= _y)
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return true;
		}

		public void MoveToOver()
		{
			// The next MoveNext then overflows both counters and returns false.
			_x = ColumnCount;
			_y = LineCount;
		}

		public void Reset()
		{
			_y = 0;
			_x = -1;
		}

		#endregion
	}
}
