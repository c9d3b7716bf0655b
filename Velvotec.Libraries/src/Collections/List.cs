using System;
using Velvotec.Assertions.Core;

namespace Velvotec.Libraries.Collections
{
    /// <summary>
    /// The list of the library: Velvotec.Assertions' ListModel under this name, raising ItemInserted
    /// and ItemRemoved for every insert, remove, replacement and clear.
    /// </summary>
    [Serializable]
    public class List<T> : ListModel<T>
    {
        private bool _isEnabledEvent = true;

        public List()
        {
        }

        public List(System.Collections.Generic.IEnumerable<T> someItems)
            : base(someItems)
        {
        }

        [field: NonSerialized]
        public event EventHandler<ListEventArgs<T>> ItemInserted;

        [field: NonSerialized]
        public event EventHandler<ListEventArgs<T>> ItemRemoved;

        /// <summary>
        /// While false, no ItemInserted or ItemRemoved is raised.
        /// </summary>
        public bool IsEnabledEvent
        {
            get { return _isEnabledEvent; }
            set { _isEnabledEvent = value; }
        }

        protected override void InsertItem(int anIndex, T anItem)
        {
            // The base list may refuse the item (duplicate, null or cancelled validation).
            int count = this.Count;
            base.InsertItem(anIndex, anItem);
            if (count != this.Count) OnItemInserted(anItem);
        }

        protected override void RemoveItem(int anIndex)
        {
            T item = this[anIndex];
            base.RemoveItem(anIndex);
            OnItemRemoved(item);
        }

        protected override void SetItem(int anIndex, T anItem)
        {
            T oldItem = this[anIndex];
            base.SetItem(anIndex, anItem);
            OnItemRemoved(oldItem);
            OnItemInserted(anItem);
        }

        protected override void ClearItems()
        {
            T[] items = new T[this.Count];
            this.CopyTo(items, 0);
            base.ClearItems();
            foreach (T item in items) OnItemRemoved(item);
        }

        private void OnItemInserted(T anItem)
        {
            EventHandler<ListEventArgs<T>> handler = ItemInserted;
            if (IsEnabledEvent && handler != null) handler(this, new ListEventArgs<T>(anItem));
        }

        private void OnItemRemoved(T anItem)
        {
            EventHandler<ListEventArgs<T>> handler = ItemRemoved;
            if (IsEnabledEvent && handler != null) handler(this, new ListEventArgs<T>(anItem));
        }
    }
}
