using System;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Provides a vector list of GridColumn-type columns for use in the
    /// CellGrid class (treegrid, datagrid, etc)
    /// </summary>
    [Serializable()]
    public class GridColumnCollection : PSList<GridColumn>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the GridColumnCollection class.
        /// </summary>
        public GridColumnCollection()
        {
        }
        #endregion

        #region Column Collection Functions, Properties
        /// <summary>
        /// Gets the number of columns in the list
        /// </summary>
        public int ColumnCount
        {
            get { return Count; }
        }

        /// <summary>
        /// Gets a pointer to the table column cell object. If the
        /// index is out of range (or the list is empty) an exception
        /// will be thrown.
        /// </summary>
        /// <param name="nColumn">Column index from the (visual) left</param>
        /// <returns>Cell reference for the send column</returns>
        public virtual Cell GetCell(int nColumn)
        {
            // GetColumn throws for an index out of range, so no cell is ever returned for a
            // missing column.
            GridColumn col = GetColumn(nColumn);
            return col.Cell;
        }

        /// <summary>
        /// Gets the column index of the first column hosting the current
        /// cell instance.
        /// </summary>
        /// <param name="cell">Cell instance to look for</param>
        /// <returns>-1 if the instance was not found, zero index of column otherwise</returns>
        public virtual int GetCellColumn(Cell cell)
        {
            GridColumn col;
            int nColumns = Count;
            // This is a linear scan by reference. Only the first match is returned, so a cell
            // shared by several columns reports the leftmost one.
            for (int i=0; i<nColumns; i++)
            {
                col = this[i];
                if (col.Cell == cell)
                    return i;
            }
            // An empty list also returns -1.
            return -1;
        }
        /// <summary>
        /// Gets the specified grid collection object. If the index
        /// is out of range (or the list is empty) an exception will
        /// be thrown.
        /// </summary>
        /// <param name="nColumn">Column index from the (visual) left</param>
        /// <returns>Object for the send column</returns>
        public virtual GridColumn GetColumn(int nColumn)
        {
            // Bounds are checked here, so callers get a PSSDKException with InvalidObject for any
            // bad index, including on an empty list.
            if (nColumn >= 0 && nColumn < Count)
                return this[nColumn];

            // Error!
            throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }

        /// <summary>
        /// Gets the column index of the specified column.
        /// </summary>
        /// <param name="column">Column to search for</param>
        /// <returns>-1 if the column was not found, zero index of column otherwise</returns>
        public virtual int GetColumnIndex(GridColumn column)
        {
            return IndexOf(column);
        }

        /// <summary>
        /// Gets the total width of all columns in the list plus the allocated
        /// space between them.
        /// </summary>
        /// <param name="nGridGap">Amount between columns in pixels</param>
        /// <returns>Total width of all columns</returns>
        public virtual int GetTotalWidth(int nGridGap)
        {
            GridColumn col;
            int nColumns = Count;
            int nTotal = 0;
            for (int i=0; i<nColumns; i++)
            {
                col = this[i];
                // Columns without a width add neither width nor gap. The gap is added after every
                // counted column, including the last. For example, widths 50 and 80 with a gap of
                // 4 give 54 + 84 = 138.
                if (col.HasWidth)
                    nTotal += col.Width + nGridGap;
            }
            return nTotal;
        }

        /// <summary>
        /// Called when system colors have changed.
        /// </summary>
        public virtual void OnSystemColorsChanged(EventArgs e)
        {
            GridColumn col;
            // Count is read once, so the loop assumes no column is added or removed while
            // notifying.
            for (int i=0, nTotal=Count; i<nTotal; i++)
            {
                col = this[i];
                col.OnSystemColorsChanged(e);
            }
        }


        /// <summary>
        /// Removes all columns from the grid collection list.
        /// </summary>
        public virtual void RemoveAllColumns ()
        {
            GridColumn col;
            for (int i=0, nTotal=Count; i<nTotal; i++)
            {
                col = this[i];
                // Each column is detached before the list is emptied. After Clear the columns
                // could no longer be reached to reset their Parent.
                col.Parent = null;
            }
            Clear();
            TrimExcess();
        }
        #endregion
    }
}
