using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// An owner-drawn grid of rows and columns of cells, with an active row and column.
	/// The columns hold the cells; each row binds its cell data to them while it is drawn or used.
	/// </summary>
	[ToolboxItem(false)]
	public class CellGrid : UserControl, ICellGrid, IServiceProvider, IWindowsFormsEditorService
	{
		public const int BadIndex = -1;

		private GridColumnCollection m_columns;
		private GridRowCollection m_rows;
		private CellGridStyle m_style = CellGridStyle.ShowSelection | CellGridStyle.NeedsUpdate;
		private int m_activeRow = BadIndex;
		private int m_activeColumn = BadIndex;
		private GridRow m_currentRow;
		private CellDraw m_cellDraw;
		private Color m_gridLinesColor = SystemColors.ControlLight;
		private Font m_boldFont;
		private Size m_totalSize = Size.Empty;
		private readonly HashSet<GridColumn> m_autoColumns = new HashSet<GridColumn>();
		private Cell m_mouseCell;
		private Rectangle m_mouseCellBounds;
		private IScrollContainer m_scrollContainer;
		private Point m_scrollPos;
		private Color m_emptyColor = Color.Empty;
		private Color m_labelBackColor = Color.Empty;
		private Color m_labelTextColor = Color.Empty;
		private int m_alternateRows = 1;
		private int m_lockedColumns;

		public event EventHandler<CellEventArgs> SelectionChangedEvent;

		public CellGrid()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
			AutoScroll = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_boldFont != null)
			{
				m_boldFont.Dispose();
				m_boldFont = null;
			}
			base.Dispose(disposing);
		}

		#region Columns and rows

		protected virtual GridColumnCollection CreateColumns()
		{
			return new GridColumnCollection();
		}

		protected virtual GridRowCollection CreateRows()
		{
			return new GridRowCollection(this);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public GridColumnCollection Columns
		{
			get
			{
				if (m_columns == null)
					m_columns = CreateColumns();
				return m_columns;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public GridRowCollection Rows
		{
			get
			{
				if (m_rows == null)
					m_rows = CreateRows();
				return m_rows;
			}
			set
			{
				if (ReferenceEquals(m_rows, value))
					return;
				m_rows = value;
				m_activeRow = BadIndex;
				m_currentRow = null;
				NeedsUpdate = true;
				Invalidate();
			}
		}

		[Browsable(false)]
		public int ColumnCount
		{
			get { return Columns.ColumnCount; }
		}

		[Browsable(false)]
		public int RowCount
		{
			get { return Rows.RowCount; }
		}

		public void AddColumn(GridColumn column)
		{
			InsertColumn(ColumnCount, column);
		}

		public void InsertColumn(int nColumn, GridColumn column)
		{
			column.Parent = this;
			Columns.Insert(nColumn, column);
			for (int n = 0; n < RowCount; n++)
			{
				GridRow row = GetRow(n);
				if (row.Columns == Columns)
					row.AddCellData(nColumn);
			}
			NeedsUpdate = true;
			Invalidate();
		}

		public void RemoveColumn(int nColumn, bool bUpdate)
		{
			GridColumn column = GetColumn(nColumn);
			if (column == null)
				return;
			for (int n = 0; n < RowCount; n++)
			{
				GridRow row = GetRow(n);
				if (row.Columns == Columns)
					row.RemoveCellData(nColumn);
			}
			Columns.RemoveAt(nColumn);
			column.Parent = null;
			m_autoColumns.Remove(column);
			if (m_activeColumn >= ColumnCount)
				m_activeColumn = ColumnCount - 1;
			NeedsUpdate = true;
			if (bUpdate)
				UpdateAll();
			else
				Invalidate();
		}

		public void MoveColumn(int nFrom, int nTo)
		{
			GridColumn column = GetColumn(nFrom);
			if (column == null || nTo < 0 || nTo >= ColumnCount)
				return;
			Columns.RemoveAt(nFrom);
			Columns.Insert(nTo, column);
			for (int n = 0; n < RowCount; n++)
			{
				GridRow row = GetRow(n);
				if (row.Columns == Columns)
					row.MoveCellData(nFrom, nTo);
			}
			NeedsUpdate = true;
			Invalidate();
		}

		public void DeleteAllColumns()
		{
			for (int n = ColumnCount - 1; n >= 0; n--)
				RemoveColumn(n, false);
		}

		public GridColumn GetColumn(int nColumn)
		{
			return (nColumn >= 0 && nColumn < ColumnCount) ? Columns.GetColumn(nColumn) : null;
		}

		public Cell GetCell(int nColumn)
		{
			GridColumn column = GetColumn(nColumn);
			return (column != null) ? column.Cell : null;
		}

		public GridRow GetRow(int nRow)
		{
			return Rows.GetRow(nRow);
		}

		public void AddRow(GridRow row)
		{
			AddRow(row, true);
		}

		public void AddRow(GridRow row, bool bActivate)
		{
			InsertRow(BadIndex, row, bActivate);
		}

		public void InsertRow(int nRow, GridRow row)
		{
			InsertRow(nRow, row, true);
		}

		public void InsertRow(int nRow, GridRow row, bool bActivate)
		{
			if (row.Columns == null)
				row.Columns = Columns;
			GridRow active = ActiveRow;
			nRow = (nRow == BadIndex) ? Rows.AddRow(row) : Rows.InsertRow(nRow, row);
			m_activeRow = (active != null) ? Rows.GetRowIndex(active) : BadIndex;
			NeedsUpdate = true;
			if (bActivate)
				ActiveRowIndex = nRow;
			Invalidate();
		}

		public void RemoveRow(int nRow, bool bUpdate)
		{
			GridRow active = ActiveRow;
			GridRow row = Rows.RemoveRow(nRow);
			if (row == null)
				return;
			if (ReferenceEquals(row, m_currentRow))
				m_currentRow = null;
			if (ReferenceEquals(row, active))
				m_activeRow = Math.Min(nRow, RowCount - 1);
			else
				m_activeRow = (active != null) ? Rows.GetRowIndex(active) : BadIndex;
			row.Dispose();

			GridRow newActive = ActiveRow;
			if (newActive != null)
			{
				newActive.Selected = true;
				ActivateRow(newActive);
			}
			NeedsUpdate = true;
			if (bUpdate)
				UpdateAll();
			else
				Invalidate();
		}

		public void DeleteAllRows()
		{
			EndCellEdit();
			for (int n = RowCount - 1; n >= 0; n--)
				GetRow(n).Dispose();
			Rows.Clear();
			m_activeRow = BadIndex;
			m_currentRow = null;
			NeedsUpdate = true;
			Invalidate();
		}

		public void MoveRow(int nFrom, int nTo, bool bActivate)
		{
			GridRow active = ActiveRow;
			Rows.MoveRow(nFrom, nTo);
			m_activeRow = (active != null) ? Rows.GetRowIndex(active) : BadIndex;
			NeedsUpdate = true;
			if (bActivate)
				ActiveRowIndex = nTo;
			Invalidate();
		}

		public void UpdateRow(int nRow, bool bSave)
		{
			GridRow row = GetRow(nRow);
			if (row == null)
				return;
			ActivateRow(row);
			row.UpdateData(bSave);
			ActivateRow(ActiveRow);
			InvalidateRow(nRow, false);
		}

		public void UpdateGridRow(int nRow, bool bMeasure)
		{
			if (nRow < 0 || nRow >= RowCount)
				return;
			if (bMeasure)
				NeedsUpdate = true;
			ActiveRowIndex = nRow;
			EnsureVisible(nRow);
			Invalidate();
		}

		public void EditActiveRowItem(bool bEdit)
		{
			int nRow = m_activeRow;
			if (nRow >= RowCount)
				nRow = RowCount - 1;
			if (nRow < 0 && RowCount > 0)
				nRow = 0;
			ActiveRowIndex = nRow;
			if (bEdit)
			{
				Cell cell = Cell;
				if (cell != null && cell.Data != null)
					cell.Edit();
			}
		}

		public void InvalidateRow(int nRow, bool bUpdate)
		{
			GridRow row = GetRow(nRow);
			if (row == null)
				return;
			Rectangle rc = RowToClient(row);
			rc.X = 0;
			rc.Width = ClientSize.Width;
			Invalidate(rc);
			if (bUpdate)
				Update();
		}

		public bool IsVisibleRow(GridRow row)
		{
			if (row == null || row.Top == GridRow.BadTop)
				return false;
			Rectangle rc = RowToClient(row);
			return rc.Bottom >= HeaderHeight && rc.Top < ClientSize.Height;
		}

		[Browsable(false)]
		public int FirstRow
		{
			get
			{
				for (int r = 0; r < RowCount; r++)
					if (IsVisibleRow(GetRow(r)))
						return r;
				return BadIndex;
			}
		}

		[Browsable(false)]
		public int LastRow
		{
			get
			{
				int nLast = BadIndex;
				for (int r = FirstRow; r != BadIndex && r < RowCount && IsVisibleRow(GetRow(r)); r++)
					nLast = r;
				return nLast;
			}
		}

		public int GetRowFromPoint(Point pt, out Rectangle rcRow)
		{
			int nRow = RowFromPoint(pt);
			rcRow = (nRow != BadIndex) ? RowToClient(GetRow(nRow)) : Rectangle.Empty;
			return nRow;
		}

		public int GetColumnFromPoint(Point pt, out Rectangle rcColumn)
		{
			int nRow = RowFromPoint(pt);
			return ColumnFromPoint((nRow != BadIndex) ? nRow : 0, pt, out rcColumn);
		}

		public void EnsureVisible(int nRow)
		{
			GridRow row = GetRow(nRow);
			if (row == null || !IsHandleCreated)
				return;
			if (NeedsUpdate)
				RefreshGrid();
			int top = -ScrollPosition.Y;
			int visible = ClientSize.Height - HeaderHeight;
			int y = top;
			if (row.Top < top)
				y = row.Top;
			else if (row.Top + row.Height > top + visible)
				y = row.Top + row.Height - visible;
			if (y == top)
				return;
			if (ScrollsContainer)
			{
				m_scrollPos.Y = Math.Max(y, 0);
				UpdateScroll();
			}
			else
				AutoScrollPosition = new Point(-AutoScrollPosition.X, Math.Max(y, 0));
		}

		#endregion

		#region Active row and column

		private void ActivateRow(GridRow row)
		{
			if (row != null)
			{
				row.Activate();
				m_currentRow = row;
			}
		}

		private void EndCellEdit()
		{
			Cell cell = Cell;
			if (cell != null && cell.Editing)
				cell.EndEdit(true);
		}

		protected virtual void OnSelectionChanged(CellEventArgs e)
		{
			EventHandler<CellEventArgs> handler = SelectionChangedEvent;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// The selected row; setting it binds a row's cell data to the columns, leaving the selection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public GridRow ActiveRow
		{
			get { return GetRow(m_activeRow); }
			set { ActivateRow(value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public int ActiveRowIndex
		{
			get { return m_activeRow; }
			set
			{
				int nRow = (value >= 0 && value < RowCount) ? value : BadIndex;
				GridRow row = GetRow(nRow);
				if (nRow != m_activeRow)
				{
					GridRow old = ActiveRow;
					if (old != null)
					{
						old.Selected = false;
						InvalidateRow(m_activeRow, false);
					}
					m_activeRow = nRow;
					if (row != null)
					{
						row.Selected = true;
						if (m_activeColumn == BadIndex)
							m_activeColumn = row.DefaultColumnIndex;
						InvalidateRow(nRow, false);
					}
					ActivateRow(row);
					OnSelectionChanged(new CellEventArgs());
				}
				else
					ActivateRow(row);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public int ActiveColumnIndex
		{
			get { return m_activeColumn; }
			set
			{
				if (value != m_activeColumn)
				{
					m_activeColumn = (value >= 0 && value < ColumnCount) ? value : BadIndex;
					InvalidateRow(m_activeRow, false);
				}
			}
		}

		private int ActiveCellColumn
		{
			get
			{
				if (AllowColumnFocus && m_activeColumn != BadIndex)
					return m_activeColumn;
				GridRow row = ActiveRow;
				return (row != null) ? row.DefaultColumnIndex : BadIndex;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public Cell Cell
		{
			get
			{
				GridColumn column = GetColumn(ActiveCellColumn);
				return (column != null) ? column.Cell : null;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public virtual bool AllowColumnFocus
		{
			get { return true; }
		}

		#endregion

		#region Style

		private bool GetStyle(CellGridStyle style)
		{
			return (m_style & style) != 0;
		}

		private void SetStyle(CellGridStyle style, bool bSet)
		{
			if (bSet)
				m_style |= style;
			else
				m_style &= ~style;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public CellGridStyle Style
		{
			get { return m_style; }
			set
			{
				m_style = value | CellGridStyle.NeedsUpdate;
				Invalidate();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public bool NeedsUpdate
		{
			get { return GetStyle(CellGridStyle.NeedsUpdate); }
			set { SetStyle(CellGridStyle.NeedsUpdate, value); }
		}

		[DefaultValue(false)]
		public bool ShowGridLines
		{
			get { return GetStyle(CellGridStyle.ShowGridLines); }
			set { SetStyle(CellGridStyle.ShowGridLines, value); NeedsUpdate = true; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool ShowColumnHeader
		{
			get { return GetStyle(CellGridStyle.ShowColumnHeader); }
			set { SetStyle(CellGridStyle.ShowColumnHeader, value); NeedsUpdate = true; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool ShowRowHeader
		{
			get { return GetStyle(CellGridStyle.ShowRowHeader); }
			set { SetStyle(CellGridStyle.ShowRowHeader, value); NeedsUpdate = true; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool AlternateRowColors
		{
			get { return GetStyle(CellGridStyle.AlternateRowColors); }
			set { SetStyle(CellGridStyle.AlternateRowColors, value); Invalidate(); }
		}

		[DefaultValue(true)]
		public bool ShowSelection
		{
			get { return GetStyle(CellGridStyle.ShowSelection); }
			set { SetStyle(CellGridStyle.ShowSelection, value); Invalidate(); }
		}

		[DefaultValue(false)]
		public bool LockColumns
		{
			get { return GetStyle(CellGridStyle.LockColumns); }
			set { SetStyle(CellGridStyle.LockColumns, value); Invalidate(); }
		}

		[DefaultValue(0)]
		public int LockedColumns
		{
			get { return m_lockedColumns; }
			set { m_lockedColumns = value; Invalidate(); }
		}

		[DefaultValue(1)]
		public int AlternateRows
		{
			get { return m_alternateRows; }
			set { m_alternateRows = Math.Max(value, 1); Invalidate(); }
		}

		public Color EmptyColor
		{
			get { return m_emptyColor.IsEmpty ? BackColor : m_emptyColor; }
			set { m_emptyColor = value; Invalidate(); }
		}

		public Color LabelBackColor
		{
			get { return m_labelBackColor; }
			set { m_labelBackColor = value; Invalidate(); }
		}

		public Color LabelTextColor
		{
			get { return m_labelTextColor; }
			set { m_labelTextColor = value; Invalidate(); }
		}

		public Color GridLinesColor
		{
			get { return m_gridLinesColor; }
			set { m_gridLinesColor = value; Invalidate(); }
		}

		[Browsable(false)]
		public virtual bool ForceButtonHeight
		{
			get { return true; }
		}

		private int GridGap
		{
			get { return ShowGridLines ? 1 : 0; }
		}

		private int HeaderHeight
		{
			get { return ShowColumnHeader ? Font.Height + 6 : 0; }
		}

		private int RowHeaderWidth
		{
			get { return ShowRowHeader ? TextRenderer.MeasureText("0000", Font).Width : 0; }
		}

		private Font BoldFont
		{
			get
			{
				if (m_boldFont == null)
					m_boldFont = new Font(Font, FontStyle.Bold);
				return m_boldFont;
			}
		}

		#endregion

		#region Layout

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public virtual Size DesiredSize
		{
			get
			{
				if (NeedsUpdate)
					RefreshGrid();
				Size border = Size - ClientSize;
				return new Size(m_totalSize.Width + RowHeaderWidth + border.Width,
					m_totalSize.Height + HeaderHeight + border.Height);
			}
		}

		public void RefreshGrid()
		{
			if (IsHandleCreated)
			{
				using (Graphics g = CreateGraphics())
					LayoutGrid(g);
			}
			else
			{
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bitmap))
					LayoutGrid(g);
			}
		}

		public void UpdateAll()
		{
			if (NeedsUpdate)
				RefreshGrid();
			Invalidate();
			Update();
		}

		public void UpdateAll(bool bForce)
		{
			if (bForce || NeedsUpdate)
				RefreshGrid();
			Invalidate();
		}

		public void UpdateAll(Graphics g, bool bForce)
		{
			if (bForce || NeedsUpdate)
				LayoutGrid(g);
			Invalidate();
		}

		private void LayoutGrid(Graphics g)
		{
			int gap = GridGap;
			int cols = ColumnCount;
			int[] widths = new int[cols];
			bool anyAuto = false;

			for (int c = 0; c < cols; c++)
			{
				GridColumn col = GetColumn(c);
				if (col.Width == GridColumn.DefaultWidth)
					m_autoColumns.Add(col);
				if (!m_autoColumns.Contains(col))
				{
					widths[c] = col.Width;
					continue;
				}
				anyAuto = true;
				int w = Math.Max(col.MinWidth, 8);
				if (ShowColumnHeader && !string.IsNullOrEmpty(col.Caption))
					w = Math.Max(w, TextRenderer.MeasureText(g, col.Caption, Font).Width + 8);
				widths[c] = w;
			}

			int rows = RowCount;
			if (anyAuto)
			{
				for (int r = 0; r < rows; r++)
				{
					GridRow row = GetRow(r);
					ActivateRow(row);
					for (int c = 0; c < cols; c++)
					{
						GridColumn col = GetColumn(c);
						Cell cell = col.Cell;
						if (m_autoColumns.Contains(col) && cell != null && cell.Data != null)
							widths[c] = Math.Max(widths[c], cell.UpdateMinWidth(g, row.DisplayInfo));
					}
				}
			}

			int total = 0;
			int lastAuto = BadIndex;
			int padded = 0;
			for (int c = 0; c < cols; c++)
			{
				GridColumn col = GetColumn(c);
				if (!col.HasWidth)
					continue;
				total += widths[c] + gap;
				if (m_autoColumns.Contains(col))
				{
					lastAuto = c;
					if (col.PadWidth)
						padded++;
				}
			}

			int extra = ClientSize.Width - RowHeaderWidth - total;
			if (extra > 0 && lastAuto != BadIndex)
			{
				for (int c = 0; c < cols; c++)
				{
					GridColumn col = GetColumn(c);
					if (!col.HasWidth || !m_autoColumns.Contains(col))
						continue;
					if (padded > 0 ? col.PadWidth : c == lastAuto)
					{
						int add = (padded > 0) ? extra / padded : extra;
						widths[c] += add;
						total += add;
					}
				}
			}
			for (int c = 0; c < cols; c++)
			{
				GridColumn col = GetColumn(c);
				if (m_autoColumns.Contains(col))
					col.Width = widths[c];
			}

			int buttonHeight = PSSDK.DefaultButtonSize.Height;
			int y = 0;
			for (int r = 0; r < rows; r++)
			{
				GridRow row = GetRow(r);
				row.Index = r;
				ActivateRow(row);
				int h = row.GetMinHeight(g, Font, total);
				if (!row.FixedHeight)
				{
					h = Math.Max(h, Font.Height + 4);
					for (int c = 0; c < cols; c++)
					{
						GridColumn col = GetColumn(c);
						Cell cell = col.Cell;
						if (col.HasWidth && cell != null && cell.Data != null)
							h = Math.Max(h, cell.GetMinHeight(g, row.DisplayInfo, Math.Max(col.Width, 1)));
					}
					if (ForceButtonHeight)
						h = Math.Max(h, buttonHeight);
				}
				h = Math.Max(h, row.MinHeight);
				row.Bounds = new Rectangle(0, y, total, h);
				y += h + gap;
			}

			m_totalSize = new Size(total, y);
			Size scrollSize = (y + HeaderHeight > 0) ? new Size(total + RowHeaderWidth, y + HeaderHeight) : Size.Empty;
			if (AutoScrollMinSize != scrollSize)
				AutoScrollMinSize = scrollSize;
			NeedsUpdate = false;
			if (ScrollsContainer)
				UpdateScroll();
			ActivateRow(ActiveRow);
		}

		private Rectangle RowToClient(GridRow row)
		{
			Rectangle rc = row.Bounds;
			rc.Offset(ScrollPosition.X + RowHeaderWidth, ScrollPosition.Y + HeaderHeight);
			return rc;
		}

		private int RowFromPoint(Point pt)
		{
			if (pt.Y < HeaderHeight)
				return BadIndex;
			int y = pt.Y - ScrollPosition.Y - HeaderHeight;
			int gap = GridGap;
			for (int r = 0; r < RowCount; r++)
			{
				GridRow row = GetRow(r);
				if (y >= row.Top && y < row.Top + row.Height + gap)
					return r;
			}
			return BadIndex;
		}

		private Rectangle GetCellBounds(int nRow, int nColumn)
		{
			GridRow row = GetRow(nRow);
			if (row == null || nColumn < 0 || nColumn >= ColumnCount)
				return Rectangle.Empty;
			Rectangle rc = RowToClient(row);
			int gap = GridGap;
			for (int c = 0; c < nColumn; c++)
			{
				GridColumn col = GetColumn(c);
				if (col.HasWidth)
					rc.X += col.Width + gap;
			}
			rc.Width = GetColumn(nColumn).HasWidth ? GetColumn(nColumn).Width : 0;
			return rc;
		}

		private int ColumnFromPoint(int nRow, Point pt, out Rectangle rcCell)
		{
			for (int c = 0; c < ColumnCount; c++)
			{
				rcCell = GetCellBounds(nRow, c);
				if (rcCell.Width > 0 && pt.X >= rcCell.Left && pt.X < rcCell.Right + GridGap)
					return c;
			}
			rcCell = Rectangle.Empty;
			return BadIndex;
		}

		private void SetCellFocus(int nColumn)
		{
			for (int c = 0; c < ColumnCount; c++)
			{
				Cell cell = GetColumn(c).Cell;
				if (cell != null)
					cell.Focus = (c == nColumn);
			}
		}

		#endregion

		#region Scrolling

		/// <summary>
		/// Whether the grid scrolls itself; when not, a scroll container shows the scroll bars.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowScroll
		{
			get { return AutoScroll; }
			set { AutoScroll = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public IScrollContainer ScrollContainer
		{
			get { return m_scrollContainer; }
			set { m_scrollContainer = value; }
		}

		private bool ScrollsContainer
		{
			get { return m_scrollContainer != null && !AutoScroll; }
		}

		private Point ScrollPosition
		{
			get { return ScrollsContainer ? new Point(-m_scrollPos.X, -m_scrollPos.Y) : AutoScrollPosition; }
		}

		/// <summary>
		/// Gives the scroll container the size of the grid; true if its scroll bars changed.
		/// </summary>
		public bool UpdateScroll()
		{
			if (NeedsUpdate)
				RefreshGrid();
			if (m_scrollContainer == null)
				return false;
			m_scrollContainer.CustomScrollArea = new Size(m_totalSize.Width + RowHeaderWidth, m_totalSize.Height + HeaderHeight);
			return m_scrollContainer.UpdateScrollBars();
		}

		public void OnHScrollPositionChanged(ScrollEventArgs e)
		{
			m_scrollPos.X = e.NewValue;
			Invalidate();
		}

		public void OnVScrollPositionChanged(ScrollEventArgs e)
		{
			m_scrollPos.Y = e.NewValue;
			Invalidate();
		}

		#endregion

		#region Drawing

		protected virtual CellDraw GetCellDraw()
		{
			return (m_cellDraw != null) ? m_cellDraw : new CellDraw();
		}

		protected void SetCellDraw(CellDraw cellDraw)
		{
			m_cellDraw = cellDraw;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public CellDraw CellDraw
		{
			get { return m_cellDraw; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (NeedsUpdate)
				LayoutGrid(e.Graphics);

			CellDraw cellDraw = (m_cellDraw != null) ? m_cellDraw : GetCellDraw();
			bool owned = !ReferenceEquals(cellDraw, m_cellDraw);
			Graphics savedGraphics = cellDraw.Graphics;
			try
			{
				if (owned)
				{
					cellDraw.BackColor = BackColor;
					cellDraw.TextColor = ForeColor;
				}
				cellDraw.Graphics = e.Graphics;
				cellDraw.Font = Font;
				cellDraw.ClipBounds = e.ClipRectangle;
				cellDraw.GridGap = GridGap;
				cellDraw.GridLinesColor = m_gridLinesColor;
				cellDraw.AlternateRows = AlternateRowColors;
				if (!m_labelBackColor.IsEmpty)
					cellDraw.LabelBackColor = m_labelBackColor;
				if (!m_labelTextColor.IsEmpty)
					cellDraw.LabelTextColor = m_labelTextColor;
				cellDraw.StartColumn = 0;
				DrawRows(cellDraw, e.ClipRectangle);
				DrawHeaders(cellDraw);
			}
			finally
			{
				if (owned)
					cellDraw.Dispose();
				else
					cellDraw.Graphics = savedGraphics;
				SetCellFocus(Focused ? ActiveCellColumn : BadIndex);
				ActivateRow(ActiveRow);
			}
			base.OnPaint(e);
		}

		private void DrawRows(CellDraw cellDraw, Rectangle clip)
		{
			Graphics g = cellDraw.Graphics;
			int gap = GridGap;
			int headerHeight = HeaderHeight;
			int rowHeaderWidth = RowHeaderWidth;
			bool focused = ContainsFocus;
			int focusColumn = AllowColumnFocus ? m_activeColumn : BadIndex;
			int bottom = headerHeight;

			int nBand = 0;
			cellDraw.ResetAlternatingRow();
			for (int r = 0; r < RowCount; r++)
			{
				GridRow row = GetRow(r);
				Rectangle rc = RowToClient(row);
				bottom = rc.Bottom + gap;
				if (rc.Top > ClientSize.Height)
					break;
				if (rc.Bottom + gap >= headerHeight && rc.IntersectsWith(Rectangle.Inflate(clip, 0, gap)))
				{
					bool active = (r == m_activeRow);
					ActivateRow(row);
					SetCellFocus(active ? focusColumn : BadIndex);
					cellDraw.CellBounds = rc;
					cellDraw.Enabled = Enabled;
					cellDraw.Selected = active && ShowSelection;
					cellDraw.Focused = active && focused;
					row.Draw(cellDraw);
					DrawLockedColumns(cellDraw, row, rc);
					if (gap > 0)
						Canvas.DrawLine(g, cellDraw.GridLinesPen, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
					if (rowHeaderWidth > 0)
					{
						cellDraw.CellBounds = new Rectangle(0, rc.Top, rowHeaderWidth, rc.Height + gap);
						row.DrawHeader(cellDraw);
					}
					if (rc.Right < ClientSize.Width)
					{
						using (Brush back = new SolidBrush(EmptyColor))
							g.FillRectangle(back, rc.Right + gap, rc.Top, ClientSize.Width - rc.Right - gap, rc.Height + gap);
					}
				}
				if (!(row is LabelRow) && ++nBand < m_alternateRows)
					continue;
				nBand = 0;
				row.BumpAlternating(cellDraw);
			}
			if (bottom < ClientSize.Height)
			{
				using (Brush back = new SolidBrush(EmptyColor))
					g.FillRectangle(back, 0, bottom, ClientSize.Width, ClientSize.Height - bottom);
			}
		}

		/// <summary>
		/// Draws the locked first columns of a row where they stay while the grid scrolls across.
		/// </summary>
		private void DrawLockedColumns(CellDraw cellDraw, GridRow row, Rectangle rcRow)
		{
			int nWidth = LockedWidth;
			if (nWidth <= 0)
				return;
			Graphics g = cellDraw.Graphics;
			Region clip = g.Clip;
			g.SetClip(new Rectangle(RowHeaderWidth, rcRow.Top, nWidth, rcRow.Height));
			cellDraw.CellBounds = new Rectangle(RowHeaderWidth, rcRow.Top, rcRow.Width, rcRow.Height);
			row.Draw(cellDraw);
			cellDraw.CellBounds = rcRow;
			g.Clip = clip;
		}

		private int LockedWidth
		{
			get
			{
				if (!LockColumns || ScrollPosition.X == 0)
					return 0;
				int nWidth = 0;
				for (int c = 0; c < m_lockedColumns && c < ColumnCount; c++)
					if (GetColumn(c).HasWidth)
						nWidth += GetColumn(c).Width + GridGap;
				return nWidth;
			}
		}

		private void DrawHeaders(CellDraw cellDraw)
		{
			int headerHeight = HeaderHeight;
			if (headerHeight <= 0)
				return;
			Graphics g = cellDraw.Graphics;
			int gap = GridGap;
			int x = ScrollPosition.X + RowHeaderWidth;
			bool enabled = Enabled;
			for (int c = 0; c < ColumnCount; c++)
			{
				GridColumn col = GetColumn(c);
				if (!col.HasWidth)
					continue;
				cellDraw.CellBounds = new Rectangle(x, 0, col.Width + gap, headerHeight);
				cellDraw.Enabled = enabled;
				col.DrawHeader(cellDraw);
				x += col.Width + gap;
			}
			int locked = LockedWidth;
			for (int c = 0, lx = RowHeaderWidth; locked > 0 && c < m_lockedColumns && c < ColumnCount; c++)
			{
				GridColumn col = GetColumn(c);
				if (!col.HasWidth)
					continue;
				cellDraw.CellBounds = new Rectangle(lx, 0, col.Width + gap, headerHeight);
				col.DrawHeader(cellDraw);
				lx += col.Width + gap;
			}
			if (x < ClientSize.Width)
				g.FillRectangle(SystemBrushes.Control, x, 0, ClientSize.Width - x, headerHeight);
			if (RowHeaderWidth > 0)
				g.FillRectangle(SystemBrushes.Control, 0, 0, RowHeaderWidth, headerHeight);
		}

		#endregion

		#region User input

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
			}
			Cell cell = Cell;
			if (cell != null && cell.Data != null && cell.IsInputKey(keyData))
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			Cell cell = Cell;
			if (cell != null && m_activeRow != BadIndex)
			{
				ActivateRow(ActiveRow);
				if (cell.Data != null)
				{
					SetCellFocus(ActiveCellColumn);
					cell.OnKeyDown(GetCellBounds(m_activeRow, ActiveCellColumn), e);
				}
			}
			if (!e.Handled)
			{
				int page = Math.Max(1, (ClientSize.Height - HeaderHeight) / Math.Max(Font.Height + 4, 1));
				switch (e.KeyCode)
				{
					case Keys.Up:
						e.Handled = MoveActiveRow(Math.Max(m_activeRow - 1, 0));
						break;
					case Keys.Down:
						e.Handled = MoveActiveRow(Math.Min(m_activeRow + 1, RowCount - 1));
						break;
					case Keys.PageUp:
						e.Handled = MoveActiveRow(Math.Max(m_activeRow - page, 0));
						break;
					case Keys.PageDown:
						e.Handled = MoveActiveRow(Math.Min(m_activeRow + page, RowCount - 1));
						break;
					case Keys.Home:
						e.Handled = MoveActiveRow(0);
						break;
					case Keys.End:
						e.Handled = MoveActiveRow(RowCount - 1);
						break;
					case Keys.Left:
						e.Handled = MoveActiveColumn(-1);
						break;
					case Keys.Right:
						e.Handled = MoveActiveColumn(1);
						break;
				}
			}
			base.OnKeyDown(e);
		}

		private bool MoveActiveRow(int nRow)
		{
			if (nRow < 0 || nRow >= RowCount)
				return false;
			if (nRow != m_activeRow)
			{
				EndCellEdit();
				ActiveRowIndex = nRow;
				EnsureVisible(nRow);
			}
			return true;
		}

		private bool MoveActiveColumn(int nDir)
		{
			if (!AllowColumnFocus)
				return false;
			for (int c = m_activeColumn + nDir; c >= 0 && c < ColumnCount; c += nDir)
			{
				GridColumn col = GetColumn(c);
				if (col.HasWidth && !col.NoFocus && col.Cell != null)
				{
					EndCellEdit();
					ActiveColumnIndex = c;
					return true;
				}
			}
			return false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (CanFocus && !ContainsFocus)
				Focus();
			int nRow = RowFromPoint(e.Location);
			if (nRow != BadIndex)
			{
				Rectangle rcCell;
				int nColumn = ColumnFromPoint(nRow, e.Location, out rcCell);
				GridColumn col = GetColumn(nColumn);
				bool focusColumn = AllowColumnFocus && col != null && !col.NoFocus && nColumn != m_activeColumn;
				if (nRow != m_activeRow || focusColumn)
				{
					EndCellEdit();
					if (focusColumn)
						ActiveColumnIndex = nColumn;
					ActiveRowIndex = nRow;
					Update();
				}
				ActivateRow(GetRow(nRow));
				if (col != null && col.Cell != null && col.Cell.Data != null)
				{
					m_mouseCell = col.Cell;
					m_mouseCellBounds = rcCell;
					SetCellFocus(ActiveCellColumn);
					Capture = false;
					m_mouseCell.OnMouseDown(rcCell, e);
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_mouseCell != null && Capture)
			{
				ActivateRow(ActiveRow);
				m_mouseCell.OnMouseMove(m_mouseCellBounds, e);
			}
			else if (m_activeRow != BadIndex && RowFromPoint(e.Location) == m_activeRow)
			{
				Rectangle rcCell;
				GridColumn col = GetColumn(ColumnFromPoint(m_activeRow, e.Location, out rcCell));
				if (col != null && col.Cell != null && col.Cell.Data != null)
				{
					ActivateRow(ActiveRow);
					col.Cell.OnMouseMove(rcCell, e);
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_mouseCell != null)
			{
				Cell cell = m_mouseCell;
				m_mouseCell = null;
				ActivateRow(ActiveRow);
				cell.OnMouseUp(m_mouseCellBounds, e);
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			int nRow = RowFromPoint(e.Location);
			if (nRow != BadIndex && nRow == m_activeRow)
			{
				Rectangle rcCell;
				GridColumn col = GetColumn(ColumnFromPoint(nRow, e.Location, out rcCell));
				if (col != null && col.Cell != null && col.Cell.Data != null)
				{
					ActivateRow(ActiveRow);
					col.Cell.OnMouseDoubleClick(rcCell, e);
				}
			}
			base.OnMouseDoubleClick(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			InvalidateRow(m_activeRow, false);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			InvalidateRow(m_activeRow, false);
		}

		protected override void OnResize(EventArgs e)
		{
			NeedsUpdate = true;
			base.OnResize(e);
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			if (m_boldFont != null)
			{
				m_boldFont.Dispose();
				m_boldFont = null;
			}
			NeedsUpdate = true;
			base.OnFontChanged(e);
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			Columns.OnSystemColorsChanged(e);
			for (int r = 0; r < RowCount; r++)
				GetRow(r).OnSystemColorsChanged(e);
			base.OnSystemColorsChanged(e);
		}

		#endregion

		#region ICellParent Members

		public virtual void CellChanged(Cell cell, CellChangeStyle change)
		{
			NeedsUpdate = true;
			Invalidate();
		}

		public virtual CellDropStyle CellDropDownStyle(Cell cell)
		{
			return CellDropStyle.Cell;
		}

		public virtual Font CellFont(Cell cell, bool bBold)
		{
			return bBold ? BoldFont : Font;
		}

		public virtual Control CellParentControl(Cell cell)
		{
			return this;
		}

		public virtual IDataLink CellSelfLink(Cell cell)
		{
			return null;
		}

		public virtual void CopyCell(Cell cell)
		{
		}

		public virtual bool EditCell(Cell cell)
		{
			return false;
		}

		public virtual bool IsCellEnabled(Cell cell)
		{
			return Enabled && (m_currentRow == null || m_currentRow.Enabled);
		}

		public virtual void ParseCell(Cell cell)
		{
			NeedsUpdate = true;
			Invalidate();
		}

		public virtual void PasteCell(Cell cell)
		{
		}

		public virtual void PickCell(Cell cell)
		{
		}

		#endregion

		object IServiceProvider.GetService(Type serviceType)
		{
			return (serviceType == typeof(IWindowsFormsEditorService)) ? this : null;
		}

		void IWindowsFormsEditorService.CloseDropDown()
		{
			DropDownForm.CloseDropDown(this);
		}

		void IWindowsFormsEditorService.DropDownControl(Control control)
		{
			DropDownForm.DropDownControl(this, control);
		}

		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
		{
			return DropDownForm.ShowDropDown(this, dialog);
		}
	}
}
