namespace Velvotec.Libraries.UI
{
    /// <summary>
    /// Lays nothing out: every child stays where it was put (Anchor and Dock still apply).
    /// </summary>
    public class NullLayoutEngine : LayoutEngine
    {
        protected override void ProcessLayout()
        {
        }
    }
}
