/*
 * Height sizing modes for list controls; ShortestFixed is 4, the others 0 to 2.
 */
namespace Velvotec.Libraries.UI.Lists {
  public enum ListControlHeightSizingKind {
    Fixed,
    Free,
    LongestFixed,
    ShortestFixed = 4,
  }
}
