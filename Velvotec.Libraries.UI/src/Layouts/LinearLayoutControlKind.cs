/*
 * Per-control option in a linear layout; None is 0, so it is the enum's default.
 */
namespace Velvotec.Libraries.UI.Layouts {
  public enum LinearLayoutControlKind {
    None = 0,
    Fill = 1,
  }
}
