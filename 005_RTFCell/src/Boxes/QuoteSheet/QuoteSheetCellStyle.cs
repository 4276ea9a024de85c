using System;

namespace GALNENIA.Cells.Boxes.QuoteSheet
{
    /// <summary>
    /// The options of a quote sheet cell.
    /// </summary>
    [Flags]
    public enum QuoteSheetCellStyle
    {
        None = 0x0000,
        AlternateRowColors = 0x0001,
        LockColumns = 0x0002,
        CursorTracking = 0x0004,
        Sort = 0x0008,
        UpdateSort = 0x0010,
        ShowCaptions = 0x0020,
        ShowGridLines = 0x0040,
        ShowRowNumbers = 0x0080,
        ShowUpdates = 0x0100
    }
}
