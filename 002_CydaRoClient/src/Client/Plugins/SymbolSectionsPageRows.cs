using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Controls;
using CydaRo.Com.CydaroUI.ObjectViews;

namespace CydaRo.Client.Plugins
{
    /// <summary>
    /// The row layout of a symbol sections page: a row for each section and for each of its symbols,
    /// in the order of the sections or, while sorted, by the values of the sort overlays.
    /// </summary>
    [Serializable]
    public class SymbolSectionsPageRows : GridRowCollection
    {
        private List<GridRow> m_unsorted;

        public SymbolSectionsPageRows()
            : base(null)
        {
        }

        public int IndexOf(SymbolSection section, int nStart)
        {
            for (int i = nStart; i < RowCount; i++)
            {
                SymbolSectionRow row = GetRow(i) as SymbolSectionRow;
                if (row != null && row.Section == section)
                    return i;
            }
            return -1;
        }

        public int IndexOf(ISymbol symbol, IMarketObject market, int nStart)
        {
            for (int i = nStart; i < RowCount; i++)
            {
                A.SymbolRow row = GetRow(i) as A.SymbolRow;
                if (row != null && row.Symbol.MarketObject == market && row.Symbol.CompareTo(symbol) == 0)
                    return i;
            }
            return -1;
        }

        public void SetRowColumns(GridColumnCollection columns)
        {
            for (int i = 0; i < RowCount; i++)
            {
                GridRow row = GetRow(i);
                if (row.Columns != columns)
                    row.Columns = columns;
            }
        }

        public void CreateColumnData(int nColumn)
        {
            for (int i = 0; i < RowCount; i++)
                GetRow(i).CreateCellData(nColumn);
        }

        public void DestroyColumnData(int nColumn)
        {
            for (int i = 0; i < RowCount; i++)
                GetRow(i).DestroyCellData(nColumn);
        }

        /// <summary>
        /// Puts the rows back in the order they had before they were sorted.
        /// </summary>
        public void UpdateValid()
        {
            if (m_unsorted == null)
                return;
            int n = 0;
            foreach (GridRow row in m_unsorted)
            {
                int i = GetRowIndex(row);
                if (i >= 0)
                    MoveRow(i, n++);
            }
            m_unsorted = null;
        }

        /// <summary>
        /// Sorts the symbol rows of each section by the enabled sort overlays; true if the order changed.
        /// </summary>
        public bool UpdateGraphics(IChartDraw draw, PSList<OverlaySort> sorts)
        {
            List<GridRow> rows = new List<GridRow>();
            for (int i = 0; i < RowCount; i++)
                rows.Add(GetRow(i));
            if (m_unsorted == null)
                m_unsorted = new List<GridRow>(rows);
            GridColumnCollection cols = null;
            foreach (GridRow row in rows)
            {
                if (row.Columns != null)
                {
                    cols = row.Columns;
                    break;
                }
            }
            List<int> columns = new List<int>();
            List<SortOrder> orders = new List<SortOrder>();
            foreach (OverlaySort sort in sorts)
            {
                for (int c = 0; cols != null && sort.Enabled && sort.SortOrder != SortOrder.None && c < cols.Count; c++)
                {
                    OverlayDisplayColumn col = cols[c] as OverlayDisplayColumn;
                    if (col != null && col.Process == sort.Overlay)
                    {
                        columns.Add(c);
                        orders.Add(sort.SortOrder);
                    }
                }
            }
            foreach (GridRow row in rows)
            {
                A.SymbolRow symbolRow = row as A.SymbolRow;
                if (symbolRow != null)
                    symbolRow.UpdateSorting(draw);
            }
            Comparison<GridRow> compare = (a, b) =>
            {
                for (int k = 0; k < columns.Count; k++)
                {
                    CellInstanceData da = a.GetCellData(columns[k]), db = b.GetCellData(columns[k]);
                    int n = (da == null || db == null) ? (da == null ? 1 : 0) - (db == null ? 1 : 0) : da.CompareTo(db);
                    if (n != 0)
                        return (orders[k] == SortOrder.Descending) ? -n : n;
                }
                return m_unsorted.IndexOf(a) - m_unsorted.IndexOf(b);
            };
            bool bChanged = false;
            for (int start = 0; start < rows.Count; )
            {
                int end = start;
                while (end < rows.Count && rows[end] is A.SymbolRow)
                    end++;
                if (end == start)
                {
                    start++;
                    continue;
                }
                List<GridRow> run = rows.GetRange(start, end - start);
                run.Sort(compare);
                for (int i = 0; i < run.Count; i++)
                {
                    int from = GetRowIndex(run[i]);
                    if (from != start + i)
                    {
                        MoveRow(from, start + i);
                        bChanged = true;
                    }
                }
                start = end;
            }
            return bChanged;
        }
    }
}
