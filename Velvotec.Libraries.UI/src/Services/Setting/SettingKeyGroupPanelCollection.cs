/*
 * Keeps an ordered list of SettingKeyGroupPanel objects in a private ArrayList and passes most
 * calls straight to it, casting items back on read. Index 0 is the "bottom" and the last index is
 * the "top", so Add followed by TopItem or RemoveTop gives stack-like use. Every method that takes
 * an ICollection accepts only another instance of this class, so elements can come only from this
 * type's own typed members. Enumeration reads items through the indexer by position.
 */
using System;
using System.Collections;

namespace Velvotec.Libraries.UI.Services.Setting
{
	public class SettingKeyGroupPanelCollection :
		ICloneable
		, ICollection
		
	{
		/// <summary>
		/// Only this class and its nested enumerator touch the list, so the typed members are what
		/// keep every element a SettingKeyGroupPanel, or null.
		/// </summary>
		private readonly ArrayList _list = new ArrayList();

		public SettingKeyGroupPanelCollection()
		{
		}

		public SettingKeyGroupPanelCollection(ICollection aCollection)
		{
			// Rejects plain collections even if they hold panels, so the new list can be filled
			// only from another instance of this class.
			if (!(aCollection is SettingKeyGroupPanelCollection))
				throw new ArgumentException("SettingKeyGroupPanelCollection ではありません。", "aCollection");
			
			// ArrayList copies the element references, not the panels, so both collections share
			// the same panel objects.
			_list = new ArrayList(aCollection);
		}

		public SettingKeyGroupPanelCollection(int aCapacity)
		{
			_list = new ArrayList(aCapacity);
		}
		
		public SettingKeyGroupPanel BottomItem
		{
			// Index 0 is the bottom; on an empty collection ArrayList throws
			// ArgumentOutOfRangeException.
			get { return (SettingKeyGroupPanel)_list[0]; }
			set { _list[0] = value; }
		}
				
		public int Capacity
		{
			get { return _list.Capacity; }
			set { _list.Capacity = value; }
		}
		
		public int Count
		{
			get { return _list.Count; }
		}

		public bool HasItem
		{
			// True exactly when Count is non-zero.
			get
			{
				if (_list.Count == 0)
					return false;
				
				return true;
			}
		}
		
		public bool IsFixedSize
		{
			get { return _list.IsFixedSize; }
		}
		
		public bool IsReadOnly
		{
			get { return _list.IsReadOnly; }
		}
		
		public bool IsSynchronized
		{
			get { return _list.IsSynchronized; }
		}
		
		public SettingKeyGroupPanel this[int anIndex]
		{
			// There is no setter; to overwrite a slot use BottomItem, TopItem, Replace or
			// SetRange.
			get { return (SettingKeyGroupPanel)_list[anIndex]; }
		}
		
		public object SyncRoot
		{
			get { return _list.SyncRoot; }
		}
		
		public SettingKeyGroupPanel TopItem
		{
			// With three items, Count - 1 is 2, so the last-added item is the top; on an empty
			// collection the index is -1 and ArrayList throws.
			get { return (SettingKeyGroupPanel)_list[Count - 1]; }
			set { _list[Count - 1] = value; }
		}
		
		public int Add(SettingKeyGroupPanel aValue)
		{
			return _list.Add(aValue);
		}
		
		public void AddRange(ICollection aCollection)
		{
			if (!(aCollection is SettingKeyGroupPanelCollection))
				throw new ArgumentException("SettingKeyGroupPanelCollection ではありません。", "aCollection");
			
			_list.AddRange(aCollection);
		}

		public bool Contains(SettingKeyGroupPanel anItem)
		{
			return _list.Contains(anItem);
		}
				
		public void Clear()
		{
			_list.Clear();
		}
		
		public object Clone()
		{
			// Goes through the copying constructor, which makes a shallow copy: the panels
			// themselves are shared with the clone.
			return new SettingKeyGroupPanelCollection(this);
		}
		
		public void CopyTo(Array anArray)
		{
			CopyTo(anArray, 0);
		}
		
		public void CopyTo(Array anArray, int anArrayIndex)
		{
			CopyTo(0, anArray, anArrayIndex, _list.Count);
		}
		
		public void CopyTo(int anIndex, Array anArray, int anArrayIndex, int aCount)
		{
			// ToArray makes a temporary object array of the whole list, then Array.Copy takes
			// aCount items from anIndex; bad ranges or an incompatible target array type make
			// Array.Copy throw.
			Array.Copy(_list.ToArray(), anIndex, anArray, anArrayIndex, aCount);
		}
		
		public IEnumerator GetEnumerator()
		{
			return new SettingKeyGroupPanelCollectionEnumerator(this);
		}
		
		public SettingKeyGroupPanelCollection GetRange(int anIndex, int aCount)
		{
			SettingKeyGroupPanelCollection results = new SettingKeyGroupPanelCollection();
			// Fills the private list directly, skipping the type check in AddRange, because
			// GetRange returns a plain ArrayList view of this list's own items.
			results._list.AddRange(_list.GetRange(anIndex, aCount));
			return results;
		}
		
		public int IndexOf(SettingKeyGroupPanel anItem)
		{
			return _list.IndexOf(anItem);
		}
		
		public int IndexOf(SettingKeyGroupPanel anItem, int aStartIndex)
		{
			return _list.IndexOf(anItem, aStartIndex);
		}
		
		public int IndexOf(SettingKeyGroupPanel anItem, int aStartIndex, int aCount)
		{
			return _list.IndexOf(anItem, aStartIndex, aCount);
		}
		
		public void Insert(int anIndex, SettingKeyGroupPanel anItem)
		{
			_list.Insert(anIndex, anItem);
		}
		
		public void InsertRange(int anItem, ICollection aCollection)
		{
			if (!(aCollection is SettingKeyGroupPanelCollection))
				throw new ArgumentException("SettingKeyGroupPanelCollection ではありません。", "aCollection");
			
			_list.InsertRange(anItem, aCollection);
		}
		
		public int LastIndexOf(SettingKeyGroupPanel anItem)
		{
			return _list.LastIndexOf(anItem);
		}
		
		public int LastIndexOf(SettingKeyGroupPanel anItem, int aStartIndex)
		{
			return _list.LastIndexOf(anItem, aStartIndex);
		}
		
		public int LastIndexOf(SettingKeyGroupPanel anItem, int aStartIndex, int aCount)
		{
			return _list.LastIndexOf(anItem, aStartIndex, aCount);
		}
		
		public void Remove(SettingKeyGroupPanel anItem)
		{
			_list.Remove(anItem);
		}
		
		public void RemoveAt(int anIndex)
		{
			_list.RemoveAt(anIndex);
		}
		
		public void RemoveBottom()
		{
			RemoveAt(0);
		}
		
		public void RemoveTop()
		{
			// Removes the last element, the same slot TopItem reads; throws on an empty
			// collection.
			_list.RemoveAt(Count - 1);
		}
		
		public void RemoveRange(int anIndex, int aCount)
		{
			_list.RemoveRange(anIndex, aCount);
		}
		
		public void Replace(SettingKeyGroupPanel anOldObject, SettingKeyGroupPanel aNewObject)
		{
			// Only the first match is replaced; later equal entries stay.
			int index = _list.IndexOf(anOldObject);
			if (index == -1)
				throw new ArgumentException("指定したオブジェクトE存在しません。", "anOldObject");
			
			_list[index] = aNewObject;
		}
		
		public void Reverse()
		{
			_list.Reverse();
		}
		
		public void Reverse(int anIndex, int aCount)
		{
			_list.Reverse(anIndex, aCount);
		}
		
		public void SetRange(int anIndex, ICollection aCollection)
		{
			if (!(aCollection is SettingKeyGroupPanelCollection))
				throw new ArgumentException("SettingKeyGroupPanelCollection ではありません。", "aCollection");
			
			_list.SetRange(anIndex, aCollection);
		}
		
		public void Sort()
		{
			// With no comparer, ArrayList orders items by their own IComparable implementation.
			_list.Sort();
		}
		
		public void Sort(IComparer aComparer)
		{
			_list.Sort(aComparer);
		}
		
		public void Sort(int anIndex, int aCount, IComparer aComparer)
		{
			_list.Sort(anIndex, aCount, aComparer);
		}

		public object[] ToArray()
		{
			// An empty collection gets a fresh zero-length array rather than a copy.
			if (_list.Count == 0)
				return new object[0];
			
			object[] results = new object[_list.Count];
			Array.Copy(_list.ToArray(), 0, results, 0, _list.Count);
			
			return results;
		}
		
		public void TrimToSize()
		{
			_list.TrimToSize();
		}

		private class SettingKeyGroupPanelCollectionEnumerator : IEnumerator
		{
			private readonly SettingKeyGroupPanelCollection _list = new SettingKeyGroupPanelCollection();
			private int _currentIndex = -1;

			public SettingKeyGroupPanelCollectionEnumerator(SettingKeyGroupPanelCollection aList)
			{
				_list = aList;
			}
			
			public object Current
			{
				// Before the first MoveNext the index is -1, and after the end it equals Count;
				// reading Current in either state makes the indexer throw.
				get { return _list[_currentIndex]; }
			}

			public void Reset()
			{
				_currentIndex = -1;
			}
			
			public bool MoveNext()
			{
				_currentIndex++;
				
				// Count is read on every step, so items added or removed during enumeration change
				// what is visited, with no exception.
				if (_list.Count <= _currentIndex)
					return false;
				
				return true;
			}
		}
	}
}
