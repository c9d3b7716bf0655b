using System.Drawing;

namespace Velvotec.Libraries.Table
{
    /// <summary>Called by MatrixVisitor.ForEach for each cell with its position.</summary>
    public delegate void Enumerate<T>(T anItem, Point aPoint);

    /// <summary>Raised by MatrixVisitor when X or Y is set.</summary>
    public delegate void MovedEventHandler<T>(object aSender, int aMovedVerticalCount, int aMovedHorizontalCount);

    /// <summary>Raised by MatrixVisitor when its position changes.</summary>
    public delegate void PointChangedEventHandler<T>(object aSender, Point anOldPoint, Point aNewPoint);
}
