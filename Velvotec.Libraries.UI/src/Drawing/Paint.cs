/*
 * Callback shape for drawing on a Graphics within a target rectangle.
 */
namespace Velvotec.Libraries.UI.Drawing {
    using System.Drawing;
    
    public delegate void Paint(Graphics aGraphics, Rectangle aTargetBounds);
}
