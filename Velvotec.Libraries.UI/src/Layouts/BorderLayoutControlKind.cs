/*
 * Five border regions; the relative names are aliases that share the compass names' values.
 */
namespace Velvotec.Libraries.UI.Layouts {
  public enum BorderLayoutControlKind {
    North = 0,
    South = 8,
    West = 1,
    East = 4,
    Center = 2,
    PageStart = North,
    PageEnd = South,
    LineStart = West,
    LineEnd = East,
  }
}
