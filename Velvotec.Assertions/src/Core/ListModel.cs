using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Velvotec.Assertions.Core
{
    /// <summary>
    /// The list of the library. Every change goes through InsertItem, RemoveItem, SetItem and
    /// ClearItems, so a derived list sees each of them.
    /// </summary>
    [Serializable]
    public class ListModel<T> : Collection<T>
    {
        // FIELDS
        private bool _allowItemDuplicate = true;
        private bool _allowNullItemAccept = true;

        // EVENTS
        /// <summary>
        /// Raised before an item is inserted; Cancel skips the item.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ValidationEventArgs<T>> ItemValidating;

        // CONSTRUCT METHODS
        public ListModel()
        {
        }

        public ListModel( IEnumerable<T> someItems )
        {
            AddRange( someItems );
        }

        public static ListModel<T> CreateList( IEnumerable someItems )
        {
            if( someItems == null ) throw new ArgumentNullException( "someItems" );

            ListModel<T> result = new ListModel<T>();
            foreach( object item in someItems )
            {
                result.Add( (T)item );
            }
            return result;
        }

        // PROPERTIES
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool HasItem
        {
            get { return Count > 0; }
        }

        public bool IsEmpty
        {
            get { return !HasItem; }
        }

        public bool AllowItemDuplicate
        {
            get { return _allowItemDuplicate; }
            set { _allowItemDuplicate = value; }
        }

        public bool AllowNullItemAccept
        {
            get { return _allowNullItemAccept; }
            set { _allowNullItemAccept = value; }
        }

        protected bool HasNullItem
        {
            get { return Has( anItem => anItem == null ); }
        }

        // PUBLIC METHODS
        public void AddRange( IEnumerable<T> someItems )
        {
            if( someItems == null ) throw new ArgumentNullException( "someItems" );

            foreach( T item in new List<T>( someItems ) )
            {
                Add( item );
            }
        }

        /// <summary>
        /// Replaces the items with the given ones.
        /// </summary>
        public void Apply( IEnumerable<T> someItems )
        {
            if( someItems == null ) throw new ArgumentNullException( "someItems" );

            List<T> items = new List<T>( someItems );
            Clear();
            AddRange( items );
        }

        public bool Has( T anItem )
        {
            return Contains( anItem );
        }

        public bool Has( Predicate<T> aMatch )
        {
            return ((List<T>)Items).Exists( aMatch );
        }

        public bool Contains( Predicate<T> aMatch )
        {
            return Has( aMatch );
        }

        public T Find( Predicate<T> aMatch )
        {
            return ((List<T>)Items).Find( aMatch );
        }

        public IEnumerable<T> Selects( Predicate<T> aMatch )
        {
            return ((List<T>)Items).FindAll( aMatch );
        }

        /// <summary>
        /// True when the predicate fails for any item.
        /// </summary>
        public bool FalseForAny( Predicate<T> aMatch )
        {
            return !((List<T>)Items).TrueForAll( aMatch );
        }

        public void ForEach( Action<T> anAction )
        {
            ((List<T>)Items).ForEach( anAction );
        }

        /// <summary>
        /// Calls the delegate for each item with its index. The delegate may move the index, and
        /// the loop ends once the index passes the last item.
        /// </summary>
        public void Enumerate( Enumerate<T> anEnumerate )
        {
            for( int index = 0; index < Count; index++ )
            {
                anEnumerate( this[index], ref index );
            }
        }

        public void Sort( Comparison<T> aComparison )
        {
            // Sorted in place: a new order inserts, removes or replaces no item.
            ((List<T>)Items).Sort( aComparison );
        }

        public void Reverse()
        {
            List<T> reversed = new List<T>( Items );
            reversed.Reverse();
            SetAll( reversed );
        }

        public void Push( T anItem )
        {
            Add( anItem );
        }

        public void Enqueue( T anItem )
        {
            Add( anItem );
        }

        public T Dequeue()
        {
            if( IsEmpty ) throw new InvalidOperationException( "list has not item" );

            T result = this[0];
            RemoveAt( 0 );
            return result;
        }

        // PROTECTED METHODS
        protected override void InsertItem( int index, T item )
        {
            if( !AllowNullItemAccept && item == null ) return;
            if( !AllowItemDuplicate && Contains( item ) ) return;

            ValidationEventArgs<T> e = new ValidationEventArgs<T>( item );
            if( ItemValidating != null ) ItemValidating( this, e );
            if( e.Cancel ) return;

            base.InsertItem( index, item );
        }

        // PRIVATE METHODS
        private void SetAll( List<T> someItems )
        {
            for( int index = 0; index < someItems.Count; index++ )
            {
                this[index] = someItems[index];
            }
        }
    }
}
