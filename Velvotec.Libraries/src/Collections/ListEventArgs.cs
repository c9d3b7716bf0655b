using System;

namespace Velvotec.Libraries.Collections
{
    /// <summary>
    /// Carries the item that was inserted into or removed from a List.
    /// </summary>
    public class ListEventArgs<T> : EventArgs
    {
        private readonly T _item;

        public ListEventArgs(T anItem)
        {
            _item = anItem;
        }

        public T Item
        {
            get { return _item; }
        }
    }
}
