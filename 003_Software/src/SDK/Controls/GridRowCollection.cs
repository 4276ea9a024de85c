using System;
using System.Collections.Generic;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// The rows of a cell grid, in display order.
	/// </summary>
	public class GridRowCollection
	{
		private readonly CellGrid m_grid;
		private readonly List<GridRow> m_rows = new List<GridRow>();

		public GridRowCollection(CellGrid grid)
		{
			m_grid = grid;
		}

		public CellGrid Grid
		{
			get { return m_grid; }
		}

		public virtual int RowCount
		{
			get { return m_rows.Count; }
		}

		public virtual GridRow GetRow(int nRow)
		{
			if (nRow >= 0 && nRow < m_rows.Count)
				return m_rows[nRow];
			return null;
		}

		public virtual int GetRowIndex(GridRow row)
		{
			return m_rows.IndexOf(row);
		}

		public virtual int AddRow(GridRow row)
		{
			m_rows.Add(row);
			Reindex(m_rows.Count - 1);
			return m_rows.Count - 1;
		}

		public virtual int InsertRow(int nRow, GridRow row)
		{
			if (nRow < 0 || nRow > m_rows.Count)
				nRow = m_rows.Count;
			m_rows.Insert(nRow, row);
			Reindex(nRow);
			return nRow;
		}

		public virtual GridRow RemoveRow(int nRow)
		{
			GridRow row = GetRow(nRow);
			if (row != null)
			{
				m_rows.RemoveAt(nRow);
				row.Index = GridRow.BadIndex;
				Reindex(nRow);
			}
			return row;
		}

		public virtual void MoveRow(int nFrom, int nTo)
		{
			GridRow row = GetRow(nFrom);
			if (row == null || nTo < 0 || nTo >= m_rows.Count || nFrom == nTo)
				return;
			m_rows.RemoveAt(nFrom);
			m_rows.Insert(nTo, row);
			Reindex(Math.Min(nFrom, nTo));
		}

		public virtual void Clear()
		{
			foreach (GridRow row in m_rows)
				row.Index = GridRow.BadIndex;
			m_rows.Clear();
		}

		protected void Reindex(int nFirst)
		{
			for (int i = Math.Max(nFirst, 0); i < m_rows.Count; i++)
				m_rows[i].Index = i;
		}
	}
}
