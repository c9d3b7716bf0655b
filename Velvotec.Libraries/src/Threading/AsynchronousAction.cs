namespace Velvotec.Libraries.Threading
{
    /// <summary>
    /// The work that an AsynchronousProcessor runs on its worker thread.
    /// </summary>
    public delegate void AsynchronousAction(AsynchronousActionArgument anArgument);
}
