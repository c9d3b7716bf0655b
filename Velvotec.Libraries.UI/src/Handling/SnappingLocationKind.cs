/*
 * Names four edge positions for snapping, with explicit values 0, 1, 2 and 4.
 */
namespace Velvotec.Libraries.UI.Handling {
  public enum SnappingLocationKind {
    Right = 0,
    Left = 1,
    Top = 2,
    Bottom = 4,
  }
}
