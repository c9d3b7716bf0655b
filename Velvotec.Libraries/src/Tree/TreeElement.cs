using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Tree
{
    /// <summary>
    /// 木構造モデルの要素です. 値、名前、種類と子要素を持ち、列挙すると自身と全ての子孫を深さ優先で返します.
    /// </summary>
    /// <typeparam name="TValue">要素の値の型</typeparam>
    public class TreeElement<TValue> : ITreeElement<TValue>, IEnumerable<TreeElement<TValue>>
    {
        private readonly TreeElementKind _kind;
        private TValue _value;
        private string _name;
        private string _pathSeparator = "/";
        private TreeElement<TValue> _parent;
        private TreeModel<TValue> _ownerModel;
        private TreeElement<TValue> _linkTarget;
        private TreeElementCollection<TValue> _childElements;

        public TreeElement(TValue aValue) : this(aValue, TreeElementKind.Folder) { }

        public TreeElement(TValue aValue, TreeElementKind aKind) : this(aValue, null, aKind) { }

        public TreeElement(TValue aValue, string aName, TreeElementKind aKind)
        {
            _value = aValue;
            _name = aName;
            _kind = aKind;
        }

        public event EventHandler<TreeElementEventArgs<TValue>> ChildInserted;
        public event EventHandler<TreeElementEventArgs<TValue>> ChildRemoved;
        public event EventHandler ChildOrderChanged;
        public event EventHandler NameChanged;
        public event EventHandler ValueChanged;

        public TreeElementKind Kind
        {
            get { return _kind; }
        }

        public TValue Value
        {
            get { return _value; }
            set
            {
                if (object.Equals(value, _value)) { return; }
                _value = value;
                Raise(ValueChanged);
            }
        }

        /// <summary>
        /// With no explicit name, the name is the value's text (empty for a default value), as for
        /// TreeModel.
        /// </summary>
        public string Name
        {
            get
            {
                if (_name != null) { return _name; }
                if (object.Equals(_value, default(TValue))) { return string.Empty; }
                return _value.ToString();
            }
            set
            {
                if (value == _name) { return; }
                _name = value;
                Raise(NameChanged);
            }
        }

        public TreeElement<TValue> Parent
        {
            get { return _parent; }
        }

        public bool HasParent
        {
            get { return _parent != null; }
        }

        public bool IsRoot
        {
            get { return !HasParent; }
        }

        public bool HasChild
        {
            get { return _childElements != null && _childElements.HasItem; }
        }

        /// <summary>Whether the element can hold children (a folder).</summary>
        public bool IsComposite
        {
            get { return _kind == TreeElementKind.Folder; }
        }

        /// <summary>The position among the parent's children; -1 for a root.</summary>
        public int Index
        {
            get { return HasParent ? _parent.ChildElements.IndexOf(this) : -1; }
        }

        /// <summary>The separator of FullPath; setting it sets it on every descendant too.</summary>
        public string PathSeparator
        {
            get { return _pathSeparator; }
            set
            {
                _pathSeparator = value;
                if (_childElements == null) { return; }
                foreach (TreeElement<TValue> child in _childElements) { child.PathSeparator = value; }
            }
        }

        /// <summary>The names from the root down to this element, joined by PathSeparator.</summary>
        public string FullPath
        {
            get { return IsRoot ? Name : _parent.FullPath + PathSeparator + Name; }
        }

        /// <summary>
        /// The children. An inserted child gets this element as parent and its separator; an element
        /// that already has a parent is rejected.
        /// </summary>
        public TreeElementCollection<TValue> ChildElements
        {
            get
            {
                if (_childElements == null)
                {
                    _childElements = new TreeElementCollection<TValue>();
                    _childElements.ItemInserted += delegate(object sender, ListEventArgs<TreeElement<TValue>> e)
                    {
                        if (e.Item.HasParent) { throw new InvalidOperationException("親を持っています。"); }
                        e.Item._parent = this;
                        e.Item.PathSeparator = this.PathSeparator;
                        OnChild(ChildInserted, e.Item);
                    };
                    _childElements.ItemRemoved += delegate(object sender, ListEventArgs<TreeElement<TValue>> e)
                    {
                        e.Item._parent = null;
                        OnChild(ChildRemoved, e.Item);
                    };
                }
                return _childElements;
            }
        }

        public void Add(TreeElement<TValue> anElement)
        {
            ChildElements.Add(anElement);
        }

        /// <summary>Removes this element from its parent, or from its model when it is a root.</summary>
        public void Remove()
        {
            if (HasParent) { _parent.ChildElements.Remove(this); }
            else if (_ownerModel != null) { _ownerModel.Remove(this); }
        }

        /// <summary>Sorts the children, and theirs, by the comparison.</summary>
        public void SortAll(Comparison<TreeElement<TValue>> aComparison)
        {
            if (!HasChild) { return; }
            _childElements.Sort(aComparison);
            Raise(ChildOrderChanged);
            foreach (TreeElement<TValue> child in _childElements) { child.SortAll(aComparison); }
        }

        /// <summary>A new Link element with this element's value and name that points at this element.</summary>
        public TreeElement<TValue> CreateLinkElement()
        {
            TreeElement<TValue> link = new TreeElement<TValue>(_value, Name, TreeElementKind.Link);
            link._linkTarget = this;
            return link;
        }

        public void SetOwnerModel(TreeModel<TValue> aModel)
        {
            _ownerModel = aModel;
        }

        public void RemoveOwnerModel()
        {
            _ownerModel = null;
        }

        public IEnumerator<TreeElement<TValue>> GetEnumerator()
        {
            TreeElementVisitor<TValue> visitor = new TreeElementVisitor<TValue>(this);
            yield return visitor.Current;
            while (visitor.HasNext)
            {
                visitor.MoveNext();
                yield return visitor.Current;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return Name;
        }

        private void Raise(EventHandler anEvent)
        {
            if (anEvent != null) { anEvent(this, EventArgs.Empty); }
        }

        private void OnChild(EventHandler<TreeElementEventArgs<TValue>> anEvent, TreeElement<TValue> aChild)
        {
            if (anEvent != null) { anEvent(this, new TreeElementEventArgs<TValue>(aChild)); }
        }

        /// <summary>
        /// What TreeModel saves of an element: its value, name, kind, the full path of its parent
        /// ("" for a root) and, for a link, the full path of its target.
        /// </summary>
        [Serializable]
        public class SerializationData
        {
            private readonly TValue _value;
            private readonly string _privateName;
            private readonly string _kindName;
            private readonly string _path;
            private readonly string _linkTargetElementFullPath;

            public SerializationData(TreeElement<TValue> anElement)
            {
                if (anElement == null) { throw new ArgumentNullException("anElement"); }

                _value = anElement.Value;
                _privateName = anElement.Name;
                _kindName = anElement.Kind.ToString();
                _path = anElement.IsRoot ? "" : anElement.Parent.FullPath;
                _linkTargetElementFullPath = anElement._linkTarget == null ? "" : anElement._linkTarget.FullPath;
            }

            public string PrivateName
            {
                get { return _privateName; }
            }

            public string KindName
            {
                get { return _kindName; }
            }

            public string Path
            {
                get { return _path; }
            }

            public string LinkTargetElementFullPath
            {
                get { return _linkTargetElementFullPath; }
            }

            /// <summary>A new element with the saved value, name and kind; a link gets no target here.</summary>
            public TreeElement<TValue> CreateTreeElement()
            {
                return new TreeElement<TValue>(_value, _privateName, (TreeElementKind)Enum.Parse(typeof(TreeElementKind), _kindName));
            }
        }

        /// <summary>Makes a TreeNode named after the element, with the element as its Tag.</summary>
        public class TreeNodeConverter : IConverter<TreeElement<TValue>, TreeNode>
        {
            public TreeNode Convert(TreeElement<TValue> anElement)
            {
                TreeNode node = new TreeNode(anElement.Name);
                node.Tag = anElement;
                return node;
            }
        }

        /// <summary>The element's name, then each child's text on its own lines, indented by two.</summary>
        public class StringCreator
        {
            private readonly TreeElement<TValue> _sourceElement;

            public StringCreator(TreeElement<TValue> aSourceElement)
            {
                if (aSourceElement == null) { throw new ArgumentNullException("aSourceElement"); }
                _sourceElement = aSourceElement;
            }

            public string Create()
            {
                StringBuilder builder = new StringBuilder(_sourceElement.Name);
                if (_sourceElement.HasChild)
                {
                    foreach (TreeElement<TValue> child in _sourceElement.ChildElements)
                    {
                        builder.Append(Environment.NewLine).Append(new StringCreator(child).Create().Indent(2));
                    }
                }
                return builder.ToString();
            }
        }
    }
}
