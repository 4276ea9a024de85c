using System;
using System.Drawing;

using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Shows the results of a row of conditions as marks: green when true, red when false, gray when undefined.
	/// </summary>
	public class ConditionCell : Cell
	{
		private const int MarkSize = 9;
		private const int MarkGap = 2;

		public ConditionCell()
		{
		}

		public ConditionCell(CellStyle style)
			: base(style)
		{
		}

		public ConditionCellData ConditionData
		{
			get { return Data as ConditionCellData; }
		}

		public override ObjectInstanceData CreateData()
		{
			return new ConditionCellData();
		}

		public override void Draw(CellDraw cellDraw)
		{
			Rectangle rcCell = cellDraw.CellBounds;
			if (!rcCell.IntersectsWith(cellDraw.ClipBounds))
				return;

			Graphics g = cellDraw.Graphics;
			g.FillRectangle(cellDraw.ActiveBackBrush, rcCell);

			ConditionCellData data = ConditionData;
			if (data == null || data.Count == 0)
				return;

			bool enabled = cellDraw.Enabled && Enabled;
			int count = data.Count;
			int width = count * (MarkSize + MarkGap) - MarkGap;
			int left;
			switch (StringAlignment)
			{
				case StringAlignment.Center:
					left = rcCell.Left + (rcCell.Width - width) / 2;
					break;
				case StringAlignment.Far:
					left = rcCell.Right - GapX - width;
					break;
				default:
					left = rcCell.Left + GapX;
					break;
			}
			int top = rcCell.Top + (rcCell.Height - MarkSize) / 2;

			uint conditions = data.Conditions;
			for (int i = count - 1; i >= 0; i--)
			{
				uint value = data.GetNext(ref conditions);
				Color color;
				if (!enabled)
					color = SystemColors.GrayText;
				else if (value == ConditionCellData.True)
					color = Color.LimeGreen;
				else if (value == ConditionCellData.False)
					color = Color.Red;
				else
					color = Color.Silver;
				Rectangle rcMark = new Rectangle(left + i * (MarkSize + MarkGap), top, MarkSize, MarkSize);
				using (Brush brush = new SolidBrush(color))
					g.FillRectangle(brush, rcMark);
				g.DrawRectangle(SystemPens.ControlDark, rcMark);
			}
		}

		public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
		{
			return MarkSize + 2 * GapY;
		}

		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
			ConditionCellData data = ConditionData;
			int count = (data != null) ? Math.Max((int)data.Count, 1) : 1;
			return count * (MarkSize + MarkGap) - MarkGap + 2 * GapX;
		}
	}
}
