/*
 * Alignment choices for a flow layout, implicitly numbered 0, 1 and 2.
 */
namespace Velvotec.Libraries.UI.Layouts {
  public enum FlowLayoutKind {
    Left,
    Center,
    Right,
  }
}
