/*
 * Sort modes for list columns; Check and ImageIndex take explicit values 4 and 8.
 */
using System;

namespace Velvotec.Libraries.UI.Lists {
  public enum SortKind {
    String,
    Number,
    DateTime,
    Check = 4,
    ImageIndex = 8,
  }
}
