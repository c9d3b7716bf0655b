using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Tree
{
    /// <summary>
    /// A tree view of a Velvotec.Libraries.Tree model: the Tag of each node holds its
    /// TreeElement&lt;TValue&gt;, as TreeModel&lt;TValue&gt;.CreateTreeView builds the nodes.
    /// </summary>
    public class EnhancedTreeView<TValue> : TreeView
    {
    }
}
