using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A grid row that keeps one cell data for each column and draws it with the column's cell.
	/// </summary>
	public class CellRow : GridRow
	{
		private GridColumnCollection m_columns;
		private readonly List<CellInstanceData> m_data = new List<CellInstanceData>();

		public CellRow()
		{
		}

		#region Columns and cell data

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public override GridColumnCollection Columns
		{
			get { return m_columns; }
			set
			{
				m_columns = value;
				m_data.Clear();
				if (m_columns != null)
				{
					for (int n = 0; n < m_columns.ColumnCount; n++)
					{
						m_data.Add(null);
						CreateCellData(n);
					}
				}
			}
		}

		public override void CreateCellData(int nColumn)
		{
			if (nColumn < 0 || nColumn >= m_data.Count)
				return;
			Cell cell = m_columns.GetCell(nColumn);
			m_data[nColumn] = (cell != null) ? cell.CreateData() as CellInstanceData : null;
		}

		public override void DestroyCellData(int nColumn)
		{
			if (nColumn < 0 || nColumn >= m_data.Count)
				return;
			CellInstanceData data = m_data[nColumn];
			if (data != null)
				data.Dispose();
			m_data[nColumn] = null;
		}

		public override void AddCellData(int nColumn)
		{
			if (nColumn < 0 || nColumn > m_data.Count)
				return;
			m_data.Insert(nColumn, null);
			CreateCellData(nColumn);
		}

		public override void RemoveCellData(int nColumn)
		{
			if (nColumn < 0 || nColumn >= m_data.Count)
				return;
			DestroyCellData(nColumn);
			m_data.RemoveAt(nColumn);
		}

		public override void MoveCellData(int nSourceColumn, int nDestColumn)
		{
			if (nSourceColumn < 0 || nSourceColumn >= m_data.Count || nDestColumn < 0 || nDestColumn >= m_data.Count)
				return;
			CellInstanceData data = m_data[nSourceColumn];
			m_data.RemoveAt(nSourceColumn);
			m_data.Insert(nDestColumn, data);
		}

		public override void SetCellData(int nColumn, CellInstanceData data)
		{
			if (nColumn >= 0 && nColumn < m_data.Count)
				m_data[nColumn] = data;
		}

		public override CellInstanceData GetCellData(int nColumn)
		{
			return (nColumn >= 0 && nColumn < m_data.Count) ? m_data[nColumn] : null;
		}

		public override Cell GetCell(int nColumn)
		{
			return (m_columns != null && nColumn >= 0 && nColumn < m_columns.ColumnCount) ? m_columns.GetCell(nColumn) : null;
		}

		public override int GetCellColumn(Cell cell)
		{
			return (m_columns != null) ? m_columns.GetCellColumn(cell) : BadIndex;
		}

		#endregion

		#region Setting cell values

		public void SetText(int nColumn, string sText)
		{
			CellInstanceData data = GetCellData(nColumn);
			if (data != null)
				data.Text = sText;
		}

		public void SetNoLineBreaksText(int nColumn, string sText, bool bNoLineBreaks)
		{
			TextCellData data = GetCellData(nColumn) as TextCellData;
			if (data != null)
				data.NoLineBreaks = bNoLineBreaks;
			SetText(nColumn, sText);
		}

		public void SetNumeric(int nColumn, double dValue)
		{
			NumericCellData data = GetCellData(nColumn) as NumericCellData;
			if (data != null)
				data.Value = dValue;
			else
				SetText(nColumn, dValue.ToString(CultureInfo.CurrentCulture));
		}

		public void SetDateTime(int nColumn, DateTime dt, bool bShowTime, bool bShowSeconds)
		{
			string text = dt.ToShortDateString();
			if (bShowTime)
				text += " " + (bShowSeconds ? dt.ToLongTimeString() : dt.ToShortTimeString());
			SetText(nColumn, text);
		}

		#endregion

		#region Drawing and layout

		public override void Activate()
		{
			if (m_columns == null)
				return;
			int cols = Math.Min(m_columns.ColumnCount, m_data.Count);
			for (int n = 0; n < cols; n++)
			{
				GridColumn gc = m_columns.GetColumn(n);
				if (gc.Cell != null)
					gc.CellData = m_data[n];
			}
		}

		public override void Draw(CellDraw cellDraw)
		{
			if (m_columns == null)
				return;
			Activate();

			Graphics g = cellDraw.Graphics;
			Rectangle rcRow = cellDraw.CellBounds;
			Rectangle r = rcRow;
			Rectangle hitRect = cellDraw.ClipBounds;
			bool bEnabled = cellDraw.Enabled;
			bool bFocused = cellDraw.Focused;
			bool bSelected = cellDraw.Selected;
			bool bGridEnabled = Enabled && bEnabled;
			int nGap = cellDraw.GridGap;
			int right = r.Right;

			r.Width = 0;
			for (int n = cellDraw.StartColumn; n < m_columns.ColumnCount; n++)
			{
				GridColumn gc = m_columns.GetColumn(n);
				if (!gc.HasWidth)
					continue;
				r.Width = gc.Width + nGap;
				if (r.Right >= hitRect.Left)
				{
					r.Width -= nGap;
					bool selected = Selected || gc.Selected;
					cellDraw.CellBounds = r;
					cellDraw.Enabled = bGridEnabled && gc.Enabled;
					cellDraw.Selected = bSelected && selected;
					cellDraw.Focused = bFocused && selected && gc.Focused;

					if (gc.Cell != null && gc.CellData != null)
						DrawColumn(cellDraw, gc);
					else
						g.FillRectangle(cellDraw.ActiveBackBrush, r);

					if (nGap > 0)
					{
						Canvas.DrawLine(g, cellDraw.GridLinesPen, r.Right, r.Top, r.Right, r.Bottom);
						r.Width += nGap;
					}
				}
				r.X = r.Right;
				if (r.X > right)
					break;
			}

			cellDraw.CellBounds = rcRow;
			cellDraw.Enabled = bEnabled;
			cellDraw.Focused = bFocused;
			cellDraw.Selected = bSelected;
		}

		public virtual void DrawColumn(CellDraw cellDraw, GridColumn column)
		{
			column.Draw(cellDraw);
		}

		public override void OnSystemColorsChanged(EventArgs e)
		{
			if (m_columns != null)
				m_columns.OnSystemColorsChanged(e);
		}

		#endregion

		protected override bool PerformDisposeOperation()
		{
			for (int n = 0; n < m_data.Count; n++)
				DestroyCellData(n);
			return base.PerformDisposeOperation();
		}
	}
}
