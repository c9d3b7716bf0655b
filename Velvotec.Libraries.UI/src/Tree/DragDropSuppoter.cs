/*
 * Lets the user move nodes within an EnhancedTreeView by dragging them, using the view's ItemDrag,
 * DragEnter, DragOver and DragDrop events. Dragging an item starts a Move operation whose data is
 * the TreeNode itself. DragOver allows the move only over a node whose Tag is a folder
 * TreeElement. DragDrop then checks the move again with IsDraggable, adds a clone of the node
 * under the target and removes the original. Every node's Tag is cast to TreeElement<TValue>, so
 * each node needs such a Tag.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections.Generic;
using Velvotec.Libraries.Tree;

namespace Velvotec.Libraries.UI.Tree
{
    public class DragDropSuppoter<TValue>
    {
        #region Instance Variables
        
        /// <summary>
        /// When true, a refused drop shows a message box; it defaults to false, so refusals are
        /// silent unless this is turned on.
        /// </summary>
        private bool _isEnableShowErrorMessage;        

        private readonly EnhancedTreeView<TValue> _view;

        /// <summary>
        /// Records whether the handlers are attached, so repeated Support or Unsupport calls
        /// neither subscribe twice nor unsubscribe handlers that are not attached.
        /// </summary>
        private bool _isEnabledSupport;

        #endregion        

        #region Constructors

        public DragDropSuppoter( EnhancedTreeView<TValue> aView )
        {
            this._view = aView;
        }

        #endregion

        #region Public Methods

        #region Property

        /// <summary>
        /// 操作対象のビューを返します。
        /// </summary>
        public EnhancedTreeView<TValue> View
        {
            get { return _view; }
        }

        /// <summary>
        /// エラーメッセージの表示の可否を設定および取得します。
        /// </summary>
        public bool IsEnableShowErrorMessage
        {
            get { return _isEnableShowErrorMessage; }
            set
            {
                if ( value == _isEnableShowErrorMessage )
                {
                    return;
                }
                _isEnableShowErrorMessage = value;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// ドラッグアンドドロップを行えるようにビューにサポートを追加する。
        /// </summary>
        public virtual void Support()
        {
            if ( _isEnabledSupport )
            {
                return;
            }

            View.AllowDrop = true;
            View.ItemDrag += OnItemDrag;
            View.DragEnter += OnDragEnter;
            View.DragOver += OnDragOver;
            View.DragDrop += OnDragDrop;
            _isEnabledSupport = true;
        }

        /// <summary>
        /// ドラッグアンドドロップを行えないようにビューからサポートを削除する。
        /// </summary>
        public virtual void Unsupport()
        {
            if ( !_isEnabledSupport )
            {
                return;
            }

            View.AllowDrop = false;
            View.ItemDrag -= OnItemDrag;
            View.DragEnter -= OnDragEnter;
            View.DragOver -= OnDragOver;
            View.DragDrop -= OnDragDrop;
            _isEnabledSupport = false;
        }

        #endregion

        #endregion

        #region Protected Methods

        #region Method

        protected virtual void OnItemDrag( object sender, ItemDragEventArgs args )
        {
            // For a TreeView, ItemDrag carries the dragged TreeNode, so the cast holds; selecting
            // it highlights the source while the drag starts.
            TreeNode item = ( TreeNode )args.Item;
            View.SelectedNode = ( TreeNode )args.Item;
            // The node object itself is the drag data, which OnDragDrop and
            // IsEventArgumentDataTreeNode look up by the TreeNode type.
            View.DoDragDrop( item, DragDropEffects.Move );
        }

        protected virtual void OnDragEnter( object sender, DragEventArgs args )
        {
            // Accepts whatever effect the source allows; DragOver then narrows the effect for each
            // pointer position.
            args.Effect = args.AllowedEffect;
        }

        protected virtual void OnDragOver( object sender, DragEventArgs args )
        {
            // Drag coordinates arrive in screen space and must be converted to client coordinates
            // before GetNodeAt can hit-test nodes.
            Point point = View.PointToClient( new Point( args.X, args.Y ) );
            TreeNode draggedOverNode = View.GetNodeAt( point );

            // ドラッグ先のノードが存在しない場合は、終了
            if ( draggedOverNode == null )
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            // ドラッグ先ノードを表示
            draggedOverNode.EnsureVisible();

            // データがノードではない場合は、終了
            if ( IsEventArgumentDataTreeNode( args ) )
            {
                args.Effect = DragDropEffects.Move;
            }
            else
            {
                args.Effect = DragDropEffects.None;
                return;
            }

            // ドラッグ先のノードがフォルダノードではない場合は、終了
            if ( IsFolder( draggedOverNode ) )
            {
                // Selecting the folder under the pointer highlights where the node would land.
                View.SelectedNode = draggedOverNode;
                args.Effect = DragDropEffects.Move;
            }
            else
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            View.SelectedNode = draggedOverNode;
        }

        protected virtual void OnDragDrop( object sender, DragEventArgs args )
        {
            // ドロップされたデータを取得
            TreeNode td = ( TreeNode )args.Data.GetData( typeof( TreeNode ) );
            // ドロップ先のノードを取得
            Point point = View.PointToClient( new Point( args.X, args.Y ) );
            TreeNode targetNode = View.GetNodeAt( point );

            // ドロップされたデータがノードの場合
            if ( IsEventArgumentDataTreeNode( args ) )
            {
                // The clone is taken before the checks, and it includes the child nodes, so the
                // whole subtree moves with the dragged node.
                TreeNode dropNodeWork = ( TreeNode )td.Clone();

                // ドラッグ可能なら
                if ( IsDraggable( td, targetNode ) == true )
                {
                    // The original is removed before the clone is added, so the node never appears
                    // in both places.
                    td.Remove();

                    targetNode.Nodes.Add( dropNodeWork );
                    targetNode.Expand();
                    View.SelectedNode = dropNodeWork;
                }
                else
                {
                    if ( IsEnableShowErrorMessage )
                    {
                        MessageBox.Show( "移動先に同名の項目が存在するため移動できません。", "エラー", MessageBoxButtons.OK );
                    }
                    return;
                }
            }
        }

        #endregion

        #endregion

        #region Private Methods

        #region Predicate

        private bool IsEventArgumentDataTreeNode( DragEventArgs anArgs )
        {
            if ( anArgs.Data.GetDataPresent( typeof( TreeNode ) ) )
            {
                return true;
            }
            return false;
        }

        private bool IsFolder( TreeNode aNode )
        {
            return ( ( TreeElement<TValue> )aNode.Tag ).Kind == TreeElementKind.Folder;
        }

        /// <summary>
        /// ノードがドラッグ可能かどうかを返します。
        /// </summary>
        /// <param name="aSourceNode">ドラッグされたノード</param>
        /// <param name="aTargetFolderNode">ドロップ先のフォルダノード</param>
        private bool IsDraggable( TreeNode aSourceNode, TreeNode aTargetFolderNode )
        {
            // Dropping onto a file element is refused, the same rule IsFolder applies during
            // DragOver.
            if ( ( ( TreeElement<TValue> )aTargetFolderNode.Tag ).Kind == TreeElementKind.File )
            {
                return false;
            }

            // 自分自身へのドロップは不可
            if ( aSourceNode.FullPath == aTargetFolderNode.FullPath )
            {
                return false;
            }
            // ドロップ先がドラッグ元ノードの子孫である場合は不可
            for ( TreeNode parent = aTargetFolderNode.Parent; parent != null; parent = parent.Parent )
            {
                if ( parent == aSourceNode )
                {
                    return false;
                }
            }
            // ドロップ先がドラッグ元ノードの子供であるかどうかを確認
            foreach ( TreeNode childNode in aSourceNode.Nodes )
            {
                if ( childNode.FullPath == aTargetFolderNode.FullPath )
                {
                    return false;
                }
                if ( 0 < childNode.Nodes.Count )
                {
                    // Children that have their own children are checked recursively, with the
                    // child as the source and the original source as the target.
                    if ( !IsDraggable( childNode, aSourceNode ) )
                    {
                        return false;
                    }
                }
            }

            // 移動先のノードの子供に同名が存在する場合はFalseを返す
            foreach ( TreeNode node in aTargetFolderNode.Nodes )
            {
                // A node under the target with the same Text blocks the move, and the source
                // itself is skipped so it does not match itself; this is the case the OnDragDrop
                // message describes.
                if ( node != aSourceNode && aSourceNode.Text == node.Text )
                {
                    return false;
                }
            }
            // Reached only when none of the checks above refused the move.
            return true;
        }

        #endregion

        #endregion

    }
}
