/*
 * Keeps an ordered list of root TreeElements under one model and tracks every element registered
 * from them, so changes anywhere in the structure are raised as model-level events. Roots enter
 * through RootElements, whose insert and remove hooks set or clear the owner model and call
 * OnElementInserted or OnElementRemoved. These register or unregister each element the given
 * element enumerates in _structureElements, subscribing to its child, order, name and value
 * events, so later inserts below it follow the same path. Enumeration walks the roots in turn with
 * a visitor, and searching, removal, listing, serialization and the TreeView and text builders all
 * reuse that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Velvotec.Assertions;
using Velvotec.Assertions.Core;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.Text;

namespace Velvotec.Libraries.Tree {
    /// <summary>
    /// 木構造モデルを作るクラスです.
    /// </summary>
    /// <typeparam name="TValue">木構造の所有値の型</typeparam>
    /// <seealso cref="TreeElement&lt;TValue&gt;"/>
    [Serializable]
    public class TreeModel<TValue> : ITreeElement<TValue>, IList<TreeElement<TValue>>, ICloneable<ITreeElement<TValue>>, ISerializable {
        #region Fields
        /// <summary>
        /// イベント委譲ハンドラのリストを取得します.
        /// </summary>
        private System.ComponentModel.EventHandlerList _eventHandlers;
        /// <summary>
        /// モデルの名前。
        /// </summary>
        private string _name;
        /// <summary>
        /// ルートのエレメントのリスト
        /// </summary>
        private TreeElementCollection<TValue> _rootElements;
        #endregion Fields

        #region Properties
        /// <summary>
        /// ルートを持っているかどうかを調べます.
        /// </summary>
        public bool HasRoot {
            // Reading RootElements creates the collection and its hooks on first use, so this
            // check also initialises the model's root list.
            get { return this.RootElements != null && this.RootElements.HasItem; }
        }

        /// <summary>
        /// ルートエレメントの数を取得します
        /// </summary>
        public int RootCount {
            // Counts only the top-level roots. StructureElementCount counts every tracked element,
            // so a single root with two children gives 1 here and 3 there if the root enumerates
            // itself and both children.
            get { return this.RootElements.Count; }
        }

        /// <summary>
        /// TreeElement の名前を保存・返却します
        /// </summary>
        public string Name {
            get {
                // An explicit name wins. With no name set, the name falls back to the model's
                // value, and a value equal to default(TValue) (for example null or 0) yields an
                // empty string rather than throwing.
                if (_name == null) {
                    if (object.Equals(this.Value, default(TValue))) { return string.Empty; }//else
                    return this.Value.ToString(); //ToStringをオーバーライドしているからね。
                }
                //else
                return _name;
            }
            set {
                // Setting the same name again returns early, so NameChanged fires only on a real
                // change and carries both the new and the previous name.
                if (value == _name) { return; }
                string anOldName = _name;
                _name = value;
                OnNameChanged(new PropertyTransitedEventArgs<string>("Name", value, anOldName));
            }
        }

        /// <summary>
        /// ルート要素のリストを取得します
        /// </summary>
        public TreeElementCollection<TValue> RootElements {
            get {
                // The collection and its hooks are created together on first access. Every path
                // that adds or removes roots (Add, Insert, indexers, Clear, Remove, RemoveAt) goes
                // through this instance, so the hooks below see every root change.
                if (_rootElements == null) {
                    _rootElements = new TreeElementCollection<TValue>();
                    _rootElements.ItemInserted += delegate(object sender, ListEventArgs<TreeElement<TValue>> e) {
                        // A root must not already have a parent; an element that is a child
                        // elsewhere is refused with InvalidOperationException instead of being
                        // owned by two places at once.
                        if (e.Item.HasParent) {
                            throw new System.InvalidOperationException("親を持っています。");
                        }
                        // The owner model is set before OnElementInserted runs, so handlers of
                        // ElementInserted see the element already attached to this model.
                        e.Item.SetOwnerModel(this);
                        OnElementInserted(new TreeElementEventArgs<TValue>(e.Item));
                    };
                    _rootElements.ItemRemoved += delegate(object sender, ListEventArgs<TreeElement<TValue>> e) {
                        // Mirror of the insert hook: the owner link is cleared first, then the
                        // element and whatever it enumerates are unregistered and ElementRemoved
                        // is raised.
                        e.Item.RemoveOwnerModel();
                        OnElementRemoved(new TreeElementEventArgs<TValue>(e.Item));
                    };
                }
                return _rootElements;
            }
        }

        protected System.ComponentModel.EventHandlerList EventHandlers {
            get {
                // Created lazily so a model without subscribers allocates no handler list. All
                // events store their delegates here under string keys, and each key must match
                // exactly between the add/remove accessors and the matching On method, or handlers
                // are stored but never called.
                if (_eventHandlers == null) {
                    _eventHandlers = new System.ComponentModel.EventHandlerList();
                }
                return _eventHandlers;
            }
        }
        /// <summary>
        /// インデックスにより要素を取得します
        /// </summary>
        public TreeElement<TValue> this[int anIndex] {
            // Both indexers forward straight to RootElements, so they address roots only, never
            // nested elements; setting one replaces a root through the same collection whose hooks
            // maintain ownership and tracking.
            get { return this.RootElements[anIndex]; }
            set { this.RootElements[anIndex] = value; }
        }

        /// <summary>
        /// 要素名を指定して、要素を取得します
        /// </summary>
        public TreeElement<TValue> this[string anElementName] {
            get { return this.RootElements[anElementName]; }
            set { this.RootElements[anElementName] = value; }
        }

        /// <summary>
        /// 構造内の要素数を取得します
        /// </summary>
        public int StructureElementCount {
            // Size of the tracking list filled by updateStructureElementsForInsert; it is also
            // written to the serialization stream as the entry count.
            get { return _structureElements.Count; }
        }

        /// <summary>
        /// エレメント指定の時の区切り文字を指定します
        /// </summary>
        public string PathSeparator {
            get { return _pathSeparator; }
            set {
                // The new separator is checked by the assertion library before anything changes,
                // so a rejected value leaves the current separator and all roots untouched.
                Expects.ForArgument.That(value, "value").HasCharacterByTrimmed();
                if(this.PathSeparator == value){ return; }

                _pathSeparator = value;

                // The new separator is pushed to each root; roots added later get it from
                // OnElementInserted, which copies the model separator onto any element whose
                // separator differs.
                foreach (var element in this.RootElements) {
                    element.PathSeparator = _pathSeparator;
                }
            }
        }
        /// <summary>
        /// 値を保存・返却します
        /// </summary>
        public TValue Value {
            get { return _value; }
            set {
                // Returns early when the Is extension reports the new value as matching the
                // current one, so ValueChanged fires only when the value actually changes.
                if (value.Is(this.Value)) { return; }

                var oldValue = _value;
                _value = value;
                OnValueChangedEvent(new PropertyTransitedEventArgs<TValue>("Value", value, oldValue));
            }
        }
        #endregion Properties

        #region Constructors and Destructor
        /// <summary>
        /// デフォルト コンストラクタ
        /// </summary>
        public TreeModel() : this(default(TValue)) { }
        /// <summary>
        /// 値を指定するコンストラクタです
        /// </summary>
        /// <param name="aValue">値</param>
        public TreeModel(TValue aValue) {
            // Only the value is set; roots, the separator (default "/") and the tracking list come
            // from field initializers, which run before any constructor body.
            _value = aValue;
        }
        protected TreeModel(SerializationInfo anInfo, StreamingContext aContext) {
            // Called by the runtime's serialization infrastructure. The field initializers have
            // already run, so _structureElements exists before BuildTreeModel starts adding
            // elements through the normal Add path.
            Velvotec.Assertions.Expects.ForArgument.That(anInfo, "anInfo").InstanceIsCreated();
            // Rebuilding goes through public setters and Add, so the separator is validated again
            // and every restored element is registered exactly as if it had been added by hand.
            var handler = new SerializationHandler();
            handler.BuildTreeModel(this, anInfo);
        }
        #endregion Constructors and Destructor

        #region Events &amp; Intarfaces
        /// <summary>
        /// Occurs when ElementChildOrderChanged 
        /// </summary>
        public event EventHandler<TreeElementEventArgs<TValue>> ElementChildOrderChanged {
            // Synchronized locks on the model instance, so concurrent subscribe and unsubscribe
            // calls on the shared handler list do not interleave; raising events is not locked.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ElementChildOrderChanged", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ElementChildOrderChanged", value); }
        }

        /// <summary>
        /// Occurs when ChildInserted
        /// </summary>
        public event EventHandler<TreeElementEventArgs<TValue>> ElementInserted {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ElementInserted", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ElementInserted", value); }
        }

        /// <summary>
        /// Occurs when ElementNameChanged 
        /// </summary>
        public event EventHandler<TreeElementEventArgs<TValue>> ElementNameChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ElementNameChanged", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ElementNameChanged", value); }
        }

        /// <summary>
        /// Occurs when ChildRemoved 
        /// </summary>
        public event EventHandler<TreeElementEventArgs<TValue>> ElementRemoved {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ElementRemoved", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ElementRemoved", value); }
        }
        /// <summary>
        /// イベントを定義します。この名前は間違っていますが、このままにしておきます
        /// </summary>
        public event EventHandler<TreeElementEventArgs<TValue>> ElemenValueChanged {
            // The key "ElemenValueChanged" is spelled the same way in OnElementValueChanged; the
            // two strings must stay identical for handlers to be reached.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ElemenValueChanged", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ElemenValueChanged", value); }
        }

        /// <summary>
        /// Matchingが実行された時に発生するイベントです
        /// </summary>
        public event EventHandler<TreeElementEventArgs<TValue>> ElementMatched {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ElementMatched", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ElementMatched", value); }
        }

        /// <summary>
        /// Occurs when NameChanged  
        /// </summary>
        public event EventHandler<PropertyTransitedEventArgs<string>> NameChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("NameChanged", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("NameChanged", value); }
        }
        /// <summary>
        /// Raised only by the Value setter of the model itself; value changes on elements are
        /// raised through ElemenValueChanged instead.
        /// </summary>
        public event EventHandler<PropertyTransitedEventArgs<TValue>> ValueChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventHandlers.AddHandler("ValueChanged", value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventHandlers.RemoveHandler("ValueChanged", value); }
        }
        protected void OnElementMatched(TreeElementEventArgs<TValue> anEventArgs) {
            // Looking up a key that was never added yields null, and the as cast also yields null
            // for a delegate of another type, so with no subscriber the event is silently skipped.
            var handler = this.EventHandlers["ElementMatched"] as EventHandler<TreeElementEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anEventArgs);
            }
        }

        protected void OnElementChildOrderChanged(TreeElementEventArgs<TValue> anArgument) {
            var handler = this.EventHandlers["ElementChildOrderChanged"] as EventHandler<TreeElementEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anArgument);
            }
        }

        /// <summary>
        /// Entry point for every insertion, whether a new root or, through
        /// receiveStructureElementInsertedEvent, a child inserted under any tracked element.
        /// Validation, separator sync and registration all happen before subscribers run.
        /// </summary>
        protected virtual void OnElementInserted(TreeElementEventArgs<TValue> anArgument) {
            if (anArgument == null) { throw new System.ArgumentNullException("anArgument"); }
            if (anArgument.Element == null) {
                throw new System.ArgumentException("anArgument.Element は null 参照です。", "anArgument");
            }
            // An element that is already tracked is refused, so inserting the same element twice
            // into the structure throws instead of subscribing its handlers a second time.
            if (_structureElements.Has(anArgument.Element)) {
                throw new ArgumentException("要素は既に構造内に存在します。", "anArgument");
            }
            // Aligns the incoming element with the model's separator, so FullPath strings used by
            // Find, FindAll, SortAll and deserialization are built with one separator throughout.
            if (anArgument.Element.PathSeparator != this.PathSeparator) {
                anArgument.Element.PathSeparator = this.PathSeparator;
            }
            // Registration must happen before the event is raised so a subscriber that queries
            // IsContainsStructure or StructureElementCount already sees the new element.
            updateStructureElementsForInsert(anArgument.Element);

            var handler = this.EventHandlers["ElementInserted"] as EventHandler<TreeElementEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anArgument);
            }
        }

        protected void OnElementNameChanged(TreeElementEventArgs<TValue> anArgument) {
            var handler = this.EventHandlers["ElementNameChanged"] as EventHandler<TreeElementEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anArgument);
            }
        }

        protected void OnElementRemoved(TreeElementEventArgs<TValue> anArgument) {
            // A null element is reported as ArgumentNullException naming anArgument, unlike the
            // insert path, which throws ArgumentException for the same case.
            if (anArgument == null) { throw new System.ArgumentNullException("anArgument"); }
            if (anArgument.Element == null) { throw new System.ArgumentNullException("anArgument"); }
            
            // Unregistering first detaches this model's handlers from the removed element and
            // whatever it enumerates, so edits made to a detached subtree no longer raise model
            // events.
            updateStructureElementsForRemove(anArgument.Element);
            var handler = this.EventHandlers["ElementRemoved"] as EventHandler<TreeElementEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anArgument);
            }
        }

        protected void OnElementValueChanged(TreeElementEventArgs<TValue> anArgument) {
            var handler = this.EventHandlers["ElemenValueChanged"] as EventHandler<TreeElementEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anArgument);
            }
        }

        protected void OnNameChanged(PropertyTransitedEventArgs<string> anEventArgs) {
            var handler = this.EventHandlers["NameChanged"] as EventHandler<PropertyTransitedEventArgs<string>>;
            if (handler != null) {
                handler(this, anEventArgs);
            }
        }

        protected virtual void OnValueChangedEvent(PropertyTransitedEventArgs<TValue> anArgument) {
            var handler = this.EventHandlers["ValueChanged"] as EventHandler<PropertyTransitedEventArgs<TValue>>;
            if (handler != null) {
                handler(this, anArgument);
            }
        }
        /// <summary>
        /// Walks everything the inserted element enumerates and subscribes the model's five relay
        /// handlers once per element; the Contains check skips elements already tracked, so no
        /// element is subscribed twice.
        /// </summary>
        private void updateStructureElementsForInsert(TreeElement<TValue> anInsertElement) {
            foreach (var element in anInsertElement) {
                if (!_structureElements.Contains(element)) {
                    element.ChildInserted += receiveStructureElementInsertedEvent;
                    element.ChildRemoved += receiveStructureElementRemovedEvent;
                    element.ChildOrderChanged += receiveStructureElementChildOrderChangedEvent;
                    element.NameChanged += receiveStructureElementNameChanged;
                    element.ValueChanged += receiveStructureElementValueChangedEvent;
                    // Added after subscribing; the tracking list is the record of which elements
                    // carry this model's handlers, and updateStructureElementsForRemove relies on
                    // it to undo exactly those subscriptions.
                    _structureElements.Add(element);
                }
            }
        }
        private void updateStructureElementsForRemove(TreeElement<TValue> aRemoveElement) {
            // Counterpart of the insert walk: only elements still tracked are unsubscribed and
            // dropped, so removing an element twice or one never inserted does nothing here.
            foreach (var element in aRemoveElement) {
                if (_structureElements.Contains(element)) {
                    element.ChildInserted -= receiveStructureElementInsertedEvent;
                    element.ChildRemoved -= receiveStructureElementRemovedEvent;
                    element.ChildOrderChanged -= receiveStructureElementChildOrderChangedEvent;
                    element.NameChanged -= receiveStructureElementNameChanged;
                    element.ValueChanged -= receiveStructureElementValueChangedEvent;
                    _structureElements.Remove(element);
                }
            }
        }
        private void receiveStructureElementChildOrderChangedEvent(object aSenderObject, EventArgs anEventArgs) {
            // The sender is cast directly, so these relays assume only TreeElement instances raise
            // the events they are subscribed to; any other sender type throws
            // InvalidCastException.
            var sender = (TreeElement<TValue>)aSenderObject;
            this.OnElementChildOrderChanged(new TreeElementEventArgs<TValue>(sender));
        }
        private void receiveStructureElementInsertedEvent(object aSenderObject, TreeElementEventArgs<TValue> anEventArgs) {
            // A child inserted anywhere below a tracked element re-enters OnElementInserted, which
            // registers it and its descendants and raises the model's ElementInserted.
            this.OnElementInserted(new TreeElementEventArgs<TValue>(anEventArgs.Element));
        }
        private void receiveStructureElementNameChanged(object aSenderObject, EventArgs anEventArgs) {
            var sender = (TreeElement<TValue>)aSenderObject;
            this.OnElementNameChanged(new TreeElementEventArgs<TValue>(sender));
        }
        private void receiveStructureElementRemovedEvent(object aSenderObject, TreeElementEventArgs<TValue> anEventArgs) {
            // Removals below a tracked element unregister the removed element and whatever it
            // enumerates, keeping the tracking list in step with the real structure.
            this.OnElementRemoved(new TreeElementEventArgs<TValue>(anEventArgs.Element));
        }
        private void receiveStructureElementValueChangedEvent(object aSenderObject, EventArgs anEventArgs) {
            var sender = (TreeElement<TValue>)aSenderObject;
            this.OnElementValueChanged(new TreeElementEventArgs<TValue>(sender));
        }
        #endregion Events &amp; Intarfaces

        #region Methods
        /// <summary>
        /// Writes and reads the model as flat keyed entries: Value, PathSeparator, an entry count,
        /// then one SerializationData per element under keys StructureElementData0,
        /// StructureElementData1 and so on.
        /// </summary>
        protected class SerializationHandler {
            public void BuildSerializationInfo(TreeModel<TValue> aSourceModel, SerializationInfo anInfo) {
                anInfo.AddValue("Value", aSourceModel.Value);
                anInfo.AddValue("PathSeparator", aSourceModel.PathSeparator);
                anInfo.AddValue("StructureElementCount", aSourceModel.StructureElementCount);
                var count = 0;
                // Entries are numbered in enumeration order, so the first element visited is
                // StructureElementData0; deserialization reads them back in the same order.
                foreach (var element in aSourceModel) {
                    var data = new TreeElement<TValue>.SerializationData(element);
                    anInfo.AddValue("StructureElementData" + count, data);
                    count++;
                }
            }

            public void BuildTreeModel(TreeModel<TValue> aTargetModel, SerializationInfo aSourceInfo) {
                // Value and separator are restored before any element is added, so
                // OnElementInserted copies the restored separator rather than the default onto
                // each element.
                aTargetModel.Value = (TValue)aSourceInfo.GetValue("Value", typeof(TValue));
                aTargetModel.PathSeparator = (string)aSourceInfo.GetValue("PathSeparator", typeof(string));
                var allData = new Velvotec.Libraries.Collections.List<TreeElement<TValue>.SerializationData>();
                var count = (int)aSourceInfo.GetValue("StructureElementCount", typeof(int));
                // Reads exactly the stored count of entries; with a count of 3 the keys
                // StructureElementData0 to StructureElementData2 are read.
                for (int i = 0; i < count; i++) {
                    var aData = (TreeElement<TValue>.SerializationData)aSourceInfo.GetValue("StructureElementData" + i, typeof(TreeElement<TValue>.SerializationData));
                    allData.Add(aData);
                }
                // First pass rebuilds the structure. An empty Path marks a root; otherwise the
                // parent is looked up by FullPath among elements already added, so each parent's
                // entry must come before its children's in the stored sequence.
                allData.ForEach(aData => {
                    var element = aData.CreateTreeElement();
                    if (aData.Path.Length == 0) {
                        aTargetModel.Add(element);
                    } else {
                        var parent = aTargetModel.Find(anElement => aData.Path == anElement.FullPath);
                        parent.Add(element);
                    }
                }
                );
                // Second pass runs after the whole structure exists, so a link can refer to an
                // element stored after it. Each Link entry is rebuilt by asking its target to
                // create a link element and putting that in place of the element created in the
                // first pass.
                allData.ForEach(aData => {
                    if (aData.KindName != TreeElementKind.Link.ToString()) { return; }
                    var targetElement = aTargetModel.Find(anElement => aData.LinkTargetElementFullPath == anElement.FullPath);
                    var oldLinkElement = aTargetModel.Find(anElement => {
                        // The placeholder is found by reconstructing its path: for a child it is
                        // the parent path plus the separator plus the stored private name, for
                        // example "a/b" and "c" give "a/b/c"; for a root only the name is
                        // compared.
                        if (aData.Path.Length != 0) {
                            return anElement.FullPath == aData.Path + anElement.PathSeparator + aData.PrivateName;
                        }//else
                        return anElement.Name == aData.PrivateName;
                    }
                        );
                    var newLinkElement = targetElement.CreateLinkElement();
                    // The replacement keeps the placeholder's position: a root is swapped at its
                    // index in RootElements, a child at its Index in its parent's ChildElements.
                    if (oldLinkElement.IsRoot) {
                        var index = aTargetModel.RootElements.IndexOf(oldLinkElement);
                        aTargetModel.RootElements[index] = newLinkElement;
                    } else {
                        var aParent = oldLinkElement.Parent;
                        var anIndex = oldLinkElement.Index;
                        aParent.ChildElements[anIndex] = newLinkElement;
                    }
                }
               );
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return new Enumerator(this);
        }

        private class TreeViewCreator {
            private readonly IConverter<TreeElement<TValue>, TreeNode> _nodeConverter;
            private readonly TreeModel<TValue> _sourceModel;

            public TreeViewCreator(TreeModel<TValue> aSourceModel, IConverter<TreeElement<TValue>, TreeNode> aNodeConverter) {
                if (aSourceModel == null) { throw new ArgumentNullException("aSourceModel"); }
                if (aNodeConverter == null) { throw new ArgumentNullException("aNodeConverter"); }
                _sourceModel = aSourceModel;
                _nodeConverter = aNodeConverter;
            }
            public System.Windows.Forms.TreeView Create() {
                var treeView = new TreeView();
                // The model value travels on the TreeView's Tag and the separator is copied, so
                // the view's node paths use the same separator as the model.
                treeView.Tag = _sourceModel.Value;
                treeView.PathSeparator = _sourceModel.PathSeparator;
                // Roots become top-level nodes in root order; each node is added before its
                // children are converted, so the view keeps the model's order.
                foreach (var element in _sourceModel.RootElements) {
                    var node = _nodeConverter.Convert(element);
                    treeView.Nodes.Add(node);
                    if (element.HasChild) {
                        ProcessSubChildNode(element, node);
                    }
                }
                return treeView;
            }

            /// <summary>
            /// Depth-first recursion: every child becomes a node under its parent's node, and the
            /// recursion stops at elements reporting no children.
            /// </summary>
            private void ProcessSubChildNode(TreeElement<TValue> aChildElement, TreeNode aNode) {
                foreach (var childElement in aChildElement.ChildElements) {
                    var subNode = _nodeConverter.Convert(childElement);
                    aNode.Nodes.Add(subNode);
                    if (childElement.HasChild) {
                        ProcessSubChildNode(childElement, subNode);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the roots one after another, delegating the walk inside each root to a
        /// TreeElementVisitor. It reads the live RootElements list, so root changes made during
        /// enumeration change what it visits next.
        /// </summary>
        private class Enumerator : System.Collections.Generic.IEnumerator<TreeElement<TValue>>, System.Collections.IEnumerator {
            private readonly TreeModel<TValue> _sourceModel;
            private TreeElement<TValue> _currentRootElement;
            private TreeElementVisitor<TValue> _visitor;
            private bool _isFirstMove = true;

            public Enumerator(TreeModel<TValue> aSourceModel) {
                // With a null or root-less model the fields stay null, and MoveNext then returns
                // false at once, giving an empty sequence.
                if (aSourceModel == null || aSourceModel.RootCount == 0) { return; }
                _sourceModel = aSourceModel;
                _currentRootElement = aSourceModel.RootElements[0];
                _visitor = new TreeElementVisitor<TValue>(_currentRootElement);
            }

            public object Current {
                get { return _visitor.Current; }
            }
            TreeElement<TValue> System.Collections.Generic.IEnumerator<TreeElement<TValue>>.Current {
                get { return _visitor.Current; }
            }

            public void Dispose() {
            }

            public bool MoveNext() {
                if (_sourceModel == null || _visitor == null || _visitor.Current == null) {
                    return false;
                }
                // The visitor starts positioned on the root itself, so the first MoveNext only
                // reports that element instead of advancing; without this flag the first root
                // would be skipped.
                if (_isFirstMove) {
                    _isFirstMove = false;
                    return true;
                }
                if (_visitor.HasNext) {
                    _visitor.MoveNext();
                    return true;
                }
                //else
                var index = _sourceModel.RootElements.IndexOf(_currentRootElement);
                index++;
                if (_sourceModel.RootCount <= index) {
                    return false;
                }
                _currentRootElement = _sourceModel.RootElements[index];
                _visitor = new TreeElementVisitor<TValue>(_currentRootElement);
                return true;
            }
            public void Reset() {
                // An enumerator built over an empty model has no source model, so Reset leaves it
                // empty.
                if (_sourceModel == null || !_sourceModel.HasRoot) { return; }
                _currentRootElement = _sourceModel.RootElements[0];
                _visitor = new TreeElementVisitor<TValue>(_currentRootElement);
                _isFirstMove = true;
            }
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// 構造内要素の一覧を取得します
        /// </summary>
        private readonly Velvotec.Libraries.Collections.List<TreeElement<TValue>> _structureElements = new Velvotec.Libraries.Collections.List<TreeElement<TValue>>();
        //modelを基準にしたPathSeparator
        private string _pathSeparator = "/";
        /// <summary>
        /// 値
        /// </summary>
        private TValue _value = default(TValue);
        #endregion Properties

        #region Methods
        /// <summary>
        /// 指定した値を持つ要素を追加します
        /// </summary>
        /// <param name="aNewElementValue">値</param>
        public void Add(TValue aNewElementValue) {
            // Each Add overload wraps the value in a new TreeElement and goes through
            // Add(TreeElement), so the root hooks attach ownership and tracking to it.
            this.Add(new TreeElement<TValue>(aNewElementValue));
        }


        /// <param name="aNewElementValue">値</param>
        /// <param name="aKind">指定する要素の種類</param>
        public void Add(TValue aNewElementValue, TreeElementKind aKind) {
            this.Add(new TreeElement<TValue>(aNewElementValue, aKind));
        }

        /// <param name="aNewElementValue">値</param>
        /// <param name="aKind">指定する要素の種類</param>
        /// <param name="aNewElementName">指定する要素の名前</param>
        public void Add(TValue aNewElementValue, string aNewElementName, TreeElementKind aKind) {
            this.Add(new TreeElement<TValue>(aNewElementValue, aNewElementName, aKind));
        }

        /// <summary>
        /// TreeView, odel走査
        /// </summary>
        /// <returns>TreeViewを返却する</returns>
        public TreeView CreateTreeView() {
            // Uses the converter defined on TreeElement; the overload below accepts any converter,
            // and a null converter is rejected by TreeViewCreator.
            return new TreeViewCreator(this, new TreeElement<TValue>.TreeNodeConverter()).Create();
        }

        /// <summary>
        /// TreeView, odel走査
        /// </summary>
        public TreeView CreateTreeView(IConverter<TreeElement<TValue>, TreeNode> aConverter) {
            return new TreeViewCreator(this, aConverter).Create();
        }


        /// <summary>
        /// 指定したTreeElement&lt;TValue&gt;を削除します
        /// </summary>
        /// <param name="anElement">削除したい TreeElement&lt;TValue&gt;</param>
        public void Remove(TreeElement<TValue> anElement) {
            // The argument is checked before removal, so null fails here; removing an element that
            // is not a root leaves the model unchanged.
            Expects.ForArgument.That(anElement, "anElement").InstanceIsCreated();
            RootElements.Remove(anElement);
        }

        public override string ToString() {
            return new StringCreator(this).Create();
        }

        private class StringCreator {
            private readonly TreeModel<TValue> _sourceModel;

            public StringCreator(TreeModel<TValue> aSourceModel) {
                if (aSourceModel == null) { throw new ArgumentNullException("aSourceModel"); }
                _sourceModel = aSourceModel;
            }

            public string Create() {
                var builder = new StringBuilder();
                // The first line is the model's generic type name followed by its type argument in
                // angle brackets, then a blank line, then the text of each root.
                builder.Append(_sourceModel.GetType().FullName.GetInner("", "`"));

                var elementTypeName = _sourceModel.GetType().GetGenericArguments()[0].FullName;
                builder.AppendLine("< " + elementTypeName + " >");
                builder.AppendLine();

                var elementBuilder = new StringBuilder();
                // Each root's text is followed by two line breaks as a separator; the trailing
                // pair after the last root is cut off below.
                foreach (var element in _sourceModel.RootElements) {
                    var elementCreator = new TreeElement<TValue>.StringCreator(element);
                    elementBuilder.Append(elementCreator.Create() + Environment.NewLine + Environment.NewLine);
                }

                var elementResultText = "";
                if (0 < elementBuilder.Length) {
                    // Removes exactly the final two NewLine sequences; on a platform where NewLine
                    // is two characters, four characters are cut.
                    elementResultText = elementBuilder.ToString().Substring(0, elementBuilder.Length - (Environment.NewLine.Length + Environment.NewLine.Length));
                } else {
                    // An empty model gets a placeholder line instead of an empty body.
                    elementResultText = "< model does not have element >";
                }
                return builder + elementResultText.Indent(2);
            }
        }
        #endregion Methods

        #region Serializable
        public virtual void GetObjectData(SerializationInfo anInfo, StreamingContext context) {
            // Null is refused explicitly before building the entries, so the serializer never
            // receives a partly written info object.
            if (anInfo == null) { throw new System.ArgumentNullException("anInfo"); }
            var handler = new SerializationHandler();
            handler.BuildSerializationInfo(this, anInfo);
        }

        /// <summary>
        /// A deep copy of the model, made by serializing it and reading it back; the values must be
        /// serializable.
        /// </summary>
        public ITreeElement<TValue> Clone() {
            // The round trip goes through GetObjectData and the protected deserialization
            // constructor, so the copy is a new TreeModel whose elements are rebuilt,
            // re-registered and have their links restored.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new System.IO.MemoryStream()) {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return (ITreeElement<TValue>)formatter.Deserialize(stream);
            }
        }
        #endregion Serializable

        #region IList &lt; TreeElementModel &lt; TValue &gt; &gt; の実装
        /// <summary>
        /// 要素リスト， Modelが持っている
        /// </summary>
        public int Count {
            // Count, IsReadOnly and the other list members below act on the roots only; use ToList
            // or StructureElementCount for the whole structure.
            get { return this.RootElements.Count; }
        }
        public bool IsReadOnly { 
            get { return this.RootElements.IsReadOnly; }
        }
        /// <summary>
        /// Explicit interface version that reports whether a root was removed; the public Remove
        /// above discards that result and checks its argument first.
        /// </summary>
        bool ICollection<TreeElement<TValue>>.Remove(TreeElement<TValue> item) {
            return this.RootElements.Remove(item);
        }

        /// <summary>
        /// リストに追加するメソッド
        /// </summary>
        public void Add(TreeElement<TValue> anElement) {
            this.RootElements.Add(anElement);
        }
        /// <summary>
        /// リストを全消去するメソッド
        /// </summary>
        public void Clear() {
            this.RootElements.Clear();
        }
        /// <summary>
        /// 指定された TreeElement&lt;TValue&gt; を含んでいるか調べます。存在する場合は true, 存在しない場合は false。
        /// </summary>
        /// <param name="item">検査対照の TreeElement&lt;TValue&gt;</param>
        /// <returns>指定された TreeElement&lt;TValue&gt; を含んでいる場合は true, 含んでいない場合は false 。</returns>
        public bool Contains(TreeElement<TValue> item) {
            return this.RootElements.Contains(item);
        }
        /// <summary>
        /// TValueの配列にTreeElement&lt;TValue&gt;リストをコピーするメソッド
        /// </summary>
        public void CopyTo(TreeElement<TValue>[] array, int arrayIndex) {
            this.RootElements.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// 指定した述語に一致する要素を返す
        /// </summary>
        /// <param name="aPredicate">検索する条件を定義する述語。</param>
        /// <returns>
        /// 指定した述語に一致する最初の要素。要素が見つからなかった場合は null が返される。
        /// </returns>
        /// <remarks>
        /// 再帰的に全ての要素を走査して、述語に一致するかどうかを試行し、最初に一致した要素を返す。<br/>
        /// 指定した述語に一致する要素が存在しない場合は、null が返される。
        /// </remarks>
        public TreeElement<TValue> Find(Predicate<TreeElement<TValue>> aPredicate) {
            // Search follows enumeration order, so the first match is the first element visited,
            // with roots taken in list order.
            foreach (var element in this) {
                if (aPredicate(element)) { return element; }
            }
            return null;
        }
        /// <summary>
        /// 指定された検索条件に一致するすべての TreeElement&lt;TValue&gt;を返す
        /// </summary>
        /// <param name="aWildCardPatternText">ワイルドカードで表現した検索文字列, System.String型</param>
        /// <returns>検索対照を満す要素が存在する場合は要素のコレクションが返される。一致しない場合は、空のコレクションが返される。</returns>
        /// <remarks>
        /// <strong>[注意：] 効率の為にEventを無効にして検索しています.</strong><br/>
        /// 再帰的に全ての要素を走査して、述語に一致するかどうかを試行し、一致した要素を返す。<br/>
        /// </remarks>
        public Velvotec.Libraries.Collections.List<TreeElement<TValue>> FindAll(string aWildCardPatternText) {
            Expects.ForArgument.That(aWildCardPatternText, "aWildCardPatternText").InstanceIsCreated();

            var results = new Velvotec.Libraries.Collections.List<TreeElement<TValue>>();
            // Change events on the result list are turned off while it is filled and back on
            // before it is returned, so the caller receives a list with events enabled.
            results.IsEnabledEvent = false;
            var predicator = new WildCardPredicator(aWildCardPatternText);
            foreach (var element in this) {
                // Matching is done against each element's FullPath, so the pattern must include
                // the separator-joined ancestor names to match nested elements.
                if (predicator.IsMatch(element.FullPath)) {
                    // ElementMatched is raised for each hit before the element is added to the
                    // results, once per match in enumeration order.
                    OnElementMatched(new TreeElementEventArgs<TValue>(element));
                    results.Add(element);
                }
            }
            results.IsEnabledEvent = true;
            return results;
        }
        /// <summary>
        /// 指定された検索条件に一致するすべての TreeElement&lt;TValue&gt;を返す. IPredicator&lt;TreeElement&lt;TValue&gt;&gt; のオーバーロード
        /// </summary>
        /// <param name="aPredicator">述語で表現した検索クラス</param>
        /// <returns>検索対照を満す要素が存在する場合は要素のコレクシ&lt;TreeElement&lt;TValue&gt;&gt;ョンが返される。一致しない場合は、空のコレクションが返される</returns>
        /// <remarks>
        /// <strong>[注意：] 効率の為にEventを無効にして検索しています.</strong><br/>
        /// 再帰的に全ての要素を走査して、述語に一致するかどうかを試行し、一致した要素を返す。<br/>
        /// </remarks>
        public Velvotec.Libraries.Collections.List<TreeElement<TValue>> FindAll(IPredicator<TreeElement<TValue>> aPredicator) {
            Expects.ForArgument.That(aPredicator, "aPredicator").InstanceIsCreated();

            var results = new Velvotec.Libraries.Collections.List<TreeElement<TValue>>();
            results.IsEnabledEvent = false;
            // Same flow as the wildcard overload, with the predicator deciding each match instead
            // of a path pattern.
            foreach (var element in this) {
                if (aPredicator.IsMatch(element)) {
                    OnElementMatched(new TreeElementEventArgs<TValue>(element));
                    results.Add(element);
                }
            }
            results.IsEnabledEvent = true;
            return results;
        }
        /// <summary>
        /// 指定された検索条件に一致するすべての TreeElement&lt;TValue&gt;を返す; Predicate&lt;TreeElement&lt;TValue&gt;&gt; のオーバーロード
        /// </summary>
        /// <param name="aPredicate">述語で表現した検索</param>
        /// <returns>検索対照を満す要素が存在する場合は要素のコレクションが返される。</returns>
        /// <remarks>
        /// <strong>[注意：] 効率の為にEventを無効にして検索しています.</strong><br/>
        /// 再帰的に全ての要素を走査して、述語に一致するかどうかを試行し、一致した要素を返す。<br/>
        /// </remarks>
        public Velvotec.Libraries.Collections.List<TreeElement<TValue>> FindAll(Predicate<TreeElement<TValue>> aPredicate) {
            Expects.ForArgument.That(aPredicate, "aPredicate").InstanceIsCreated();

            var results = new Velvotec.Libraries.Collections.List<TreeElement<TValue>>();
            results.IsEnabledEvent = false;
            // Same flow again with a delegate; a predicate that throws stops the search and the
            // partly filled list is not returned.
            foreach (var element in this) {
                if (aPredicate(element)) {
                    OnElementMatched(new TreeElementEventArgs<TValue>(element));
                    results.Add(element);
                }
            }
            results.IsEnabledEvent = true;
            return results;
        }
        /// <summary>
        /// コレクションの各要素に対して実行する TreeElement&lt;TValue&gt; デリゲートメソッドを実行する
        /// </summary>
        /// <param name="anAction">各要素で実行するデリゲート</param>
        public void ForEach(Action<TreeElement<TValue>> anAction) {
            Expects.ForArgument.That(anAction, "anAction").InstanceIsCreated();

            // Visits every enumerated element, not only roots, in enumeration order.
            foreach (var element in this) {
                anAction(element);
            }
        }
        /// <summary>
        /// 列挙子を返すメソッド
        /// </summary>
        public IEnumerator<TreeElement<TValue>> GetEnumerator() {
            return new Enumerator(this);
        }
        /// <summary>
        /// 指定された要素に対応するインデックスを走査して返す
        /// </summary>
        /// <param name="item">探す TreeElement&lt;TValue&gt;</param>
        /// <returns>指定した要素に対応するインデックス。存在しない場合は -1 。</returns>
        public int IndexOf(TreeElement<TValue> item) {
            return this.RootElements.IndexOf(item);
        }
        /// <summary>
        /// 指定された要素のインデックスに TreeElement&lt;TValue&gt;を挿入する
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="item">挿入する TreeElement&lt;TValue&gt;</param>
        public void Insert(int index, TreeElement<TValue> item) {
            this.RootElements.Insert(index, item);
        }
        /// <summary>
        /// 指定した要素が構造内の要素にあるかどうかを調べます
        /// </summary>
        public bool IsContainsStructure (TreeElement<TValue> anElement) {
            // Checks the whole tracked structure, unlike Contains, which only looks at the roots.
            return _structureElements.Contains(anElement);
        }
        /// <summary>
        /// 指定した検索条件に一致するすべての要素を削除し、削除数を返します
        /// </summary>
        public int RemoveAll(Predicate<TreeElement<TValue>> aPredicate) {
            Expects.ForArgument.That(aPredicate, "aPredicate").InstanceIsCreated();

            int count = 0;
            // Each element for which the predicate is true is removed from its place in the
            // structure through element.Remove(); the return value is the number of such predicate
            // hits.
            foreach (var element in this) {
                if (aPredicate(element)) {
                    element.Remove();
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// 指定したインデックスの TreeElement&lt;TValue&gt;を削除します
        /// </summary>
        /// <param name="index">削除したいインデックス</param>
        public void RemoveAt(int index) {
            this.RootElements.RemoveAt(index);
        }
        /// <summary>
        /// 要素の全ての「名前の文字列」を昇順にソートする
        /// </summary>
        public void SortAll() {
            var comparer = new Velvotec.Libraries.Collections.StringComparer();
            // Orders elements by FullPath with the library's string comparer; since siblings share
            // a parent path, this orders siblings by their own names.
            this.SortAll((x, y) => comparer.Compare(x.FullPath, y.FullPath));
        }
        /// <summary>
        /// 要素全てに対して比較を行う
        /// </summary>
        /// <param name="aComparison">比較を実行したい</param>
        public void SortAll(Comparison<TreeElement<TValue>> aComparison) {
            Expects.ForArgument.That(aComparison, "aComparison").InstanceIsCreated();
            // Roots are sorted first, then each composite root sorts its own descendants with the
            // same comparison.
            this.RootElements.Sort(aComparison);

            foreach (var rootElement in this.RootElements) {
                if (rootElement.IsComposite) { rootElement.SortAll(aComparison); }
            }
        }
        /// <summary>
        /// 要素(TreeElement&lt;TValue&gt;)の走査順にListを作成して返却する
        /// </summary>
        /// <returns>冗長させたCollectionを返却する。空の場合は命令していないListを返却する</returns>
        public Velvotec.Libraries.Collections.List<TreeElement<TValue>> ToList() {
            // Builds a snapshot in enumeration order; later changes to the model do not alter the
            // returned list, and an empty model gives an empty list.
            var results = new Velvotec.Libraries.Collections.List<TreeElement<TValue>>();
            foreach (var element in this) {
                results.Add(element);
            }
            return results;
        }
        #endregion IList &lt; TreeElementModel &lt; TValue &gt; &gt; の実装
    }
}
