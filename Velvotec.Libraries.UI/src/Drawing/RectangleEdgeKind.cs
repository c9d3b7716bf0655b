namespace Velvotec.Libraries.UI.Drawing {
    /// <summary>
    /// This type enumerates the kinds of edge about a rectangle.
    /// </summary>
    public enum RectangleEdgeKind {
        /// <summary>
        /// Top
        /// </summary>
        Top = 0,
        
        /// <summary>
        /// Right
        /// </summary>
        Right = 1,
        
        /// <summary>
        /// Bottom
        /// </summary>
        Bottom = 2,
        
        /// <summary>
        /// Left
        /// </summary>
        Left = 3
    }
}
