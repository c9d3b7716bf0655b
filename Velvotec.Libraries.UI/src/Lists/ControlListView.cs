namespace Velvotec.Libraries.UI.Lists
{
    /// <summary>
    /// A list view whose rows are controls, on a panel of the library.
    /// </summary>
    public class ControlListView : ExtendablePanel
    {
    }
}
