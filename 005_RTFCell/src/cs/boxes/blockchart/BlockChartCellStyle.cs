using System;

namespace GALNENIA.Cells.Boxes.BlockChart
{
  /// <summary>
  /// The options of a block chart cell.
  /// </summary>
  [Flags]
  public enum BlockChartCellStyle
  {
    None = 0x0000,
    CursorTracking = 0x0001,
    ShowGridLines = 0x0002,
    ShowUpdates = 0x0004,
    Sort = 0x0008,
    UpdateSort = 0x0010
  }
}
