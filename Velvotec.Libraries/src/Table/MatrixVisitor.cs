/*
 * Walks a two-dimensional array as a grid with a current cell, indexed as [Y, X]: X is the column
 * from GetLength(1) and Y is the row from GetLength(0). All moves go through the X and Y setters.
 * When the position leaves the grid, these setters either wrap it back in or throw. A change that
 * does not throw records the new point and raises Moved and then PointChanged. ForEach and
 * TrueForAll walk the array row by row with a separate visitor over the same array, so this
 * visitor's position and subscribers are left as they were.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Table
{
    /// <summary>
    /// (T [,])�^�̔z���K�v�Ƃ������̓I��2�����z��̃C���f�b�N�X�o�^�q�ł��B
    /// </summary>
    /// <typeparam name="T">
    /// ����(T [,])�^�̔z��̗v�f�\�[�X�̌^�B
    /// </typeparam>
    public class MatrixVisitor<T>
    {
        #region Private Fields
        /// <summary>
        /// �����̔z��B
        /// </summary>
        private readonly T[,] _matrix;
        /// <summary>
        /// ���̓I��2�����z��̗v�f��ł̃T�C�Y�B
        /// </summary>
        private readonly Size _size = new Size(0, 0);
        /// <summary>
        /// �K�ꂽ�_�B
        /// </summary>
        private readonly List<Point> visitedPoints = new List<Point>();
        /// <summary>
        /// �E���̍��W�B
        /// </summary>
        private Point _bottomRightPoint = new Point(0, 0);
        /// <summary>
        /// When true, the X and Y setters wrap out-of-range coordinates back into the grid instead
        /// of throwing; it starts false.
        /// </summary>
        private bool _canLoopMoving;
        /// <summary>
        /// �����������ꏊ�B
        /// </summary>
        private Point _savingCurrentPoint = new Point(0, 0);
        /// <summary>
        /// Backing delegate for Moved; it stays null until a handler is added, and OnMovedEvent
        /// checks for null before invoking it.
        /// </summary>
        private MovedEventHandler<T> _moved;
        /// <summary>
        /// Backing delegate for PointChanged, invoked by OnPointChangedEvent after the Moved
        /// handlers have run.
        /// </summary>
        private PointChangedEventHandler<T> _pointChanged;
        /// <summary>
        /// X ���W�B
        /// </summary>
        private int _x;
        /// <summary>
        /// Y ���W�B
        /// </summary>
        private int _y;
        #endregion

        #region Public Constructors
        /// <summary>
        ///Velvotec.Libraries.Text.Table.MatrixIndexer �N���X�̐V�����C���X�^���X���i�������j���܂��B
        /// </summary>
        /// <param name="aMatrix">(T[,])�^�̔z��B</param>
        /// <exception cref="System.ArgumentNullException">aMatrix �� null �ł��B</exception>
        /// <exception cref="System.ArgumentException">aMatrix �� 1 ��������� 0 �ł�[i]���x����[/i]aMatrix��[/i]</exception>
        public MatrixVisitor(T[,] aMatrix)
        {
            if (aMatrix == null)
                throw new ArgumentNullException("aMatrix");
            // Both lengths must be at least one, so the grid always has a cell at (0, 0) and
            // BottomRightPoint is never negative.
            if (aMatrix.GetLength(0) == 0)
                throw new ArgumentException("1 �����̒����� 0 �ł��B", "aMatrix");
            if (aMatrix.GetLength(1) == 0)
                throw new ArgumentException("2 �����̒����� 0 �ł��B", "aMatrix");
            this._matrix = aMatrix;
            // Width comes from dimension 1 and Height from dimension 0, matching the [Y, X]
            // indexing; a [3, 5] array gives Width 5 and Height 3.
            this._size = new Size(_matrix.GetLength(1), _matrix.GetLength(0));
            this._bottomRightPoint = new Point(this.Size.Width - 1, this.Size.Height - 1);

            // The starting point (0, 0) is recorded so the first move has a previous point for
            // OnMovedEvent to read.
            visitedPoints.Push(CurrentPoint);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// ���݈ʒu�̒l�B
        /// </summary>
        public T Current
        {
            get
            {
                // Reads and writes go straight to the array passed to the constructor, so changes
                // are visible through Matrix and to any other holder of that array.
                return this.Matrix[this.CurrentPoint.Y, this.CurrentPoint.X];  
            }
            set
            {
                this.Matrix[this.CurrentPoint.Y, this.CurrentPoint.X] = value;
            }
        }
        /// <summary>
        /// ���݈ʒu�B
        /// </summary>
        public Point CurrentPoint
        {
            get
            {
                return new Point(this.X, this.Y);
            }
        }
        /// <summary>
        /// �����̒l���擾���܂��B
        /// </summary>
        public T[,] Matrix
        {
            get
            {
                return this._matrix;
            }
        }
        /// <summary>
        /// ���݈ʒu�̍��ɒu�ꂽ�l�B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">���ɃZ���͑��݂��܂���B</exception>
        public T Left
        {
            get
            {
                // The neighbour getters check the edge first and throw InvalidOperationException
                // rather than wrapping, even when CanLoopMoving is true.
                if (!this.IsLeftEnd)
                    return this.Matrix[Y, X - 1];
                throw new InvalidOperationException("���ɃZ���͑��݂��܂���B");
            }
        }
        /// <summary>
        /// ���݈ʒu�̉E�ɒu�ꂽ�l�B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">�E�ɃZ���͑��݂��܂���B</exception>
        public T Right
        {
            get
            {
                if (!this.IsRightEnd)
                    return this.Matrix[Y, X + 1];
                throw new InvalidOperationException("�E�ɃZ���͑��݂��܂���B");
            }
        }
        /// <summary>
        /// ���݈ʒu�̏�ɒu�ꂽ�l�B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">��ɃZ���͑��݂��܂���B</exception>
        public T Upper
        {
            get
            {
                if (!IsUpperEnd)
                    return this.Matrix[Y - 1, X];
                throw new InvalidOperationException("��ɃZ���͑��݂��܂���B");
            }
        }
        /// <summary>
        /// ���݈ʒu�̉��ɒu�ꂽ�l�B
        /// </summary>
        /// <exception cref="System.InvalidOperationException">���ɃZ���͑��݂��܂���B</exception>
        public T Bottom
        {
            get
            {
                if (!IsLowerEnd)
                    return this.Matrix[Y + 1, this.X];
                throw new InvalidOperationException("���ɃZ���͑��݂��܂���B");
            }
        }
        /// <summary>
        /// �z��̕�
        /// </summary>
        public int Width
        {
            get
            {
                return this._size.Width;
            }
        }
        /// <summary>
        /// �z��̍���
        /// </summary>
        public int Height
        {
            get
            {
                return this._size.Height;
            }
        }
        /// <summary>
        /// �z��͈̔́B
        /// </summary>
        public Size Size
        {
            get
            {
                return this._size;
            }
        }
        /// <summary>
        /// ������x�����ψړ���ɂ��邩�B
        /// </summary>
        public bool CanLoopMoving
        {
            get
            {
                return this._canLoopMoving;
            }
            set
            {
                this._canLoopMoving = value;
            }
        }
        /// <summary>
        /// ���݈ʒu�̂����� X ���W�B
        /// </summary>
        public int X
        {
            get
            {
                return this._x;
            }
            set
            {
                // Assigning the current value returns at once and raises no events.
                if (value == this._x)
                    return;
                this._x = value;
                // Wrap example with Width 5: setting 7 becomes 7 % 5 = 2.
                if (this.Width <= this._x)
                {
                    if (this.CanLoopMoving)
                        this._x %= Width;
                    else
                        throw new InvalidOperationException("���݈ʒu�͕��\uD80B\uDD02��Ă��܂��B" + Environment.NewLine + "��� : X == " +
                            this.X);
                }
                else if (this._x <= -1)
                {
                    // The extra + Width keeps the C# remainder non-negative: with Width 5, -1
                    // gives (-1 % 5 + 5) % 5 = 4, and -6 gives (-1 + 5) % 5 = 4.
                    if (CanLoopMoving)
                        this._x = (this._x % Width + Width) % Width;
                    else
                        throw new InvalidOperationException("���݈ʒu�� -1 �ȉ��ł��B" + Environment.NewLine + "��� : X == " + this.X);
                }

                // Events are raised only after the coordinate is in range; when a throw happens
                // above, Moved and PointChanged are not raised.
                this.OnMovedEvent(value, 0);
            }
        }

        /// <summary>
        /// ���݈ʒu�̂����� Y ���W�B
        /// </summary>
        public int Y
        {
            get
            {
                return this._y;
            }
            set
            {
                if (value == this._y)
                    return;
                this._y = value;
                // Y follows the same rules as X but uses Height: with Height 3, setting 4 becomes
                // 1 and setting -1 becomes 2.
                if (Height <= this._y)
                {
                    if (this.CanLoopMoving)
                        this._y %= Height;
                    else
                        throw new InvalidOperationException("���݈ʒu�͍����\uD80B\uDD02��Ă��܂��B" + Environment.NewLine + "��� : Y == " +
                            this.Y);

                }
                else if (this._y <= -1)
                {
                    if (this.CanLoopMoving)
                        this._y = (this._y % Height + Height) % Height;
                    else
                        throw new InvalidOperationException("���݂̈ʒu�� -1 �ȉ��ł��B" + Environment.NewLine + "��� : Y == " + this.Y);
                }
                // By this point a wrapped row has already been stored, so CurrentPoint holds the
                // in-range position when the handlers run.
                this.OnMovedEvent(0, value);
            }
        }
        /// <summary>
        /// �E���̍��W���擾���܂��B
        /// </summary>
        public Point BottomRightPoint
        {
            get
            {
                // Computed on each call from the size; ForEach and TrueForAll use it as the cell
                // that stops their walk.
                return new Point(Width - 1, Height - 1);
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// �l���ύX���ꂽ���ɔ������܂��B
        /// </summary>
        public event MovedEventHandler<T> Moved
        {
            // Synchronized makes add and remove lock on this instance, so the read-modify-write of
            // += and -= on the delegate field does not interleave between threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._moved += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._moved -= value;
            }
        }
        /// <summary>
        /// ���݈ʒu���ύX���ꂽ���ɔ������܂��B
        /// </summary>
        public event PointChangedEventHandler<T> PointChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._pointChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._pointChanged -= value;
            }
        }
        #endregion
     
        #region Public Methods
        /// <summary>
        /// ���[�v���܂��B
        /// </summary>
        /// <param name="anEnumerate">��������֐����̗񋓎q�ł��B</param>
        /// <exception cref="System.ArgumentNullException">anEnumerate �� null �ł��B</exception>
        public void ForEach(Enumerate<T> anEnumerate)
        {
            // A null callback is rejected before any element is visited.
            if(anEnumerate == null)
                throw new ArgumentNullException("anEnumerate");
            // The separate visitor starts at (0, 0) with CanLoopMoving false, so the walk never
            // wraps and leaves this visitor's position, CanLoopMoving and subscribers unchanged.
            MatrixVisitor<T> aMatrixIndexer = new MatrixVisitor<T>(this.Matrix);
            // Row-major walk: for 2 rows and 3 columns the visits are (0,0), (1,0), (2,0), then
            // ToLeftEnd and ToLower give (0,1), (1,1), and the loop stops at (2,1).
            while (aMatrixIndexer.CurrentPoint != this.BottomRightPoint)
            {
                anEnumerate (aMatrixIndexer.Current, aMatrixIndexer.CurrentPoint);
                if (!aMatrixIndexer.IsRightEnd)
                    aMatrixIndexer.ToRight ();
                else
                {
                    // ToLeftEnd steps back one column at a time, then ToLower moves to the next
                    // row.
                    aMatrixIndexer.ToLeftEnd ();
                    aMatrixIndexer.ToLower ();
                }
            }
            // The loop stops on the bottom-right cell before visiting it, so that cell is passed
            // here; for a 1x1 array this is the only call.
            anEnumerate (aMatrixIndexer.Current, aMatrixIndexer.CurrentPoint);
        }
        /// <summary>
        /// �w���̏������r���܂������B
        /// </summary>
        /// <param name="aPredicate">��r�Ɏg���鏌���ł��B</param>
        /// <returns>�v�f�����ׂẲ����ƈ�v�����ꍇ�Atrue�B</returns>
        /// <exception cref="System.ArgumentNullException">aPredicate �� null �ł��B</exception>
        public bool TrueForAll(Predicate<T> aPredicate)
        {
            if (aPredicate == null)
                throw new ArgumentNullException("aPredicate");
            // Same row-major walk as ForEach, but it returns false at the first failing element
            // without visiting the rest.
            MatrixVisitor<T> aMatrixIndexer = new MatrixVisitor<T>(this.Matrix);
            while (!(aMatrixIndexer.CurrentPoint == this.BottomRightPoint))
            {
                if (!aPredicate(aMatrixIndexer.Current))
                    return false;
                if (!aMatrixIndexer.IsRightEnd)
                    aMatrixIndexer.ToRight();
                else
                {
                    aMatrixIndexer.ToLeftEnd();
                    aMatrixIndexer.ToLower();
                }
            }
            // The bottom-right element is tested last because the loop stops on it before testing.
            return aPredicate(aMatrixIndexer.Current);
        }
        /// <summary>
        /// ���݈ʒu���E��
        /// </summary>
        public void ToRight()
        {
            // Moving right from the last column wraps to column 0 when CanLoopMoving is true;
            // otherwise the X setter throws.
            X++;
        }
        public void ToRightEnd()
        {
            // Steps one column at a time and raises the move events on each step; from column 1 in
            // a grid 5 wide this takes three steps.
            while (X != Width - 1)
                ToRight();
        }
        public void ToLeft()
        {
            // Moving left from column 0 wraps to Width - 1 when CanLoopMoving is true; otherwise
            // the X setter throws.
            X--;
        }
        public void ToLeftEnd()
        {
            while (X != 0)
                ToLeft();
        }
        public void ToUpper()
        {
            // Y grows downward, so moving up decrements it.
            Y--;
        }
        public void ToUpperEnd()
        {
            while (Y != 0)
                ToUpper();
        }
        public void ToLower()
        {
            Y++;
        }
        public void ToLowerEnd()
        {
            while (Y != Height - 1)
                ToLower();
        }

        /// <summary>
        /// The edge checks compare only against the grid bounds and ignore CanLoopMoving.
        /// </summary>
        public bool IsLeftEnd
        {
            get
            {
                if (X == 0)
                    return true;
                else
                    return false;
            }
        }

        public bool IsRightEnd
        {
            get
            {
                if (X == Width - 1)
                    return true;
                else
                    return false;
            }
        }

        public bool IsUpperEnd
        {
            get
            {
                if (Y == 0)
                    return true;
                else
                    return false;
            }
        }

        public bool IsLowerEnd
        {
            get
            {
                if (Y == Height - 1)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// ���݈ʒu��ۑ����܂��B
        /// </summary>
        public void SaveCurrentPoint()
        {
            // Stores a copy of the current point; until this is called, the saved point is (0, 0).
            this._savingCurrentPoint = this.CurrentPoint;
        }
        /// <summary>
        /// �ۑ������ʒu��ǂݍ��݂܂��B
        /// </summary>
        public void LoadSavedPoint()
        {
            // X is restored before Y, and each setter raises events only if its coordinate
            // changes, so loading can raise zero, one or two moves.
            this.X = this._savingCurrentPoint.X;
            this.Y = this._savingCurrentPoint.Y;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// �N����鎞�Ɍ������܂��B
        /// </summary>
        /// <param name="anOldPoint">�ύX�O�̈ʒu�B</param>
        /// <param name="aNewPoint">�ύX��̈ʒu�B</param>
        private void OnPointChangedEvent(Point anOldPoint, Point aNewPoint)
        {
            {
                // Handlers receive the visitor itself together with the old and new points.
                if (this._pointChanged != null)
                    this._pointChanged(this, anOldPoint, aNewPoint);
            }
        }
        /// <summary>
        /// �N����鎞�Ɍ������܂��B
        /// </summary>
        private void OnMovedEvent(int aMovedVerticalCount, int aMovedHorizontalCount)
        {
            // The new point is recorded before handlers run, so handlers see it in visitedPoints.
            // The point recorded last before it is the one the visitor left.
            Point anOldPoint = this.visitedPoints[this.visitedPoints.Count - 1];
            this.visitedPoints.Push(this.CurrentPoint);
            if (this._moved != null)
                this._moved(this, aMovedVerticalCount, aMovedHorizontalCount);
            // PointChanged fires after Moved, and its old point is the one read from visitedPoints
            // before this move was recorded.
            this.OnPointChangedEvent(anOldPoint, this.CurrentPoint);
        }
        #endregion
    }
}
