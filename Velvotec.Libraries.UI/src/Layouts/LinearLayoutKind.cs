/*
 * Two orientations for a linear layout; Horizon is 0, the default.
 */
namespace Velvotec.Libraries.UI.Layouts {
  public enum LinearLayoutKind {
    Horizon,
    Vertical,
  }
}
