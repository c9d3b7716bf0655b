/*
 * Event data holding a size and a location, both set once in the constructor and exposed
 * read-only.
 */
namespace Velvotec.Libraries.UI
{
	using System;
	using System.Drawing;

	public class MovingEventArgs : EventArgs
	{
        public MovingEventArgs(Size aSize, Point aLocation)
		{
            _size = aSize;
            _location = aLocation;
        }

        public Size Size { get  { return _size;} }
        public Point Location { get { return _location; } }

        private readonly Point _location = Point.Empty;
        private readonly Size _size = Size.Empty;
	}
}
