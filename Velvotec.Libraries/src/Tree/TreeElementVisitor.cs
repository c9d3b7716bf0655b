using System;

namespace Velvotec.Libraries.Tree
{
    /// <summary>
    /// Walks the subtree of the start element depth first: an element, then its children in order.
    /// </summary>
    public class TreeElementVisitor<TValue>
    {
        private readonly TreeElement<TValue> _startElement;
        private TreeElement<TValue> _current;

        public TreeElementVisitor(TreeElement<TValue> aStartElement)
        {
            if (aStartElement == null) { throw new ArgumentNullException("aStartElement"); }

            _startElement = aStartElement;
            _current = aStartElement;
        }

        public TreeElement<TValue> Current
        {
            get { return _current; }
        }

        public bool HasNext
        {
            get { return GetNext() != null; }
        }

        public void MoveNext()
        {
            TreeElement<TValue> next = GetNext();
            if (next == null) { throw new InvalidOperationException("次の要素は存在しません。"); }
            _current = next;
        }

        /// <summary>
        /// The first child, else the next sibling of the nearest element (up to the start element)
        /// that has one; null at the end of the subtree.
        /// </summary>
        private TreeElement<TValue> GetNext()
        {
            if (_current.HasChild) { return _current.ChildElements[0]; }

            for (TreeElement<TValue> element = _current; element != _startElement && element.HasParent; element = element.Parent)
            {
                int nextIndex = element.Index + 1;
                if (nextIndex < element.Parent.ChildElements.Count) { return element.Parent.ChildElements[nextIndex]; }
            }
            return null;
        }
    }
}
