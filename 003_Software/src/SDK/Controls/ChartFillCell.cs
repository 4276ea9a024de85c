/*
 * Previews a chart fill plugin inside a PluginCell. HasOwnerDraw returns true, so PluginCell.Draw
 * hands the text area to OnDrawCell, which paints the fill described by the cell's ChartFillPlugin
 * with a FillRenderer. The size methods allow for three buttons and no color slot.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	public class ChartFillCell : PluginCell
	{
		//
		// Ctors
		//
		public ChartFillCell()
			: base()
		{
		}

		public ChartFillCell(CellStyle style)
			: base(style)
		{
		}

		//
		// Public methods
		//

		protected override void OnDrawCell(CellDraw cellDraw, Rectangle rc)
		{
			Graphics g = cellDraw.Graphics;
			Rectangle rcCell = cellDraw.CellBounds;

			Canvas.FillRectangle(g, cellDraw.ActiveBackColor,
				rc, !cellDraw.Enabled);

			PluginCellData pcd = this.PluginData;
			ChartFillPlugin sp = pcd.Plugin as ChartFillPlugin;
			// Other plugin types leave only the background painted.
			if (sp != null)
			{
				rc.Inflate(-2, -2);

				FillRenderer fs = null;
				try
				{
					fs = new FillRenderer();

					FillType ft = sp.FillType;
					fs.Type = ft;

					Color foreColor = cellDraw.ActiveTextColor;

					fs.FixColor(sp.Color, foreColor);

					// Non-solid fills need more settings: a gradient runs over the rectangle's
					// height, with RangeMax at the top and RangeMin at the bottom, and a hatch
					// takes the plugin's hatch style.
					if (ft != FillType.Solid)
					{
						switch (ft)
						{
							case FillType.Gradient:
								fs.RangeMax = rc.Top;
								fs.RangeMin = rc.Bottom;
								break;
							case FillType.Hatched:
								fs.HatchStyle = sp.HatchStyle;
								break;
						}

						// secondary color
						Color backColor = Canvas.GetHalfColor(foreColor);
						// When halving the text color returns the same ARGB value, the secondary
						// fallback is half the background color instead.
						if (backColor.ToArgb() == foreColor.ToArgb())
							backColor = Canvas.GetHalfColor(cellDraw.ActiveBackColor);

						fs.FixColor2(sp.Color2, backColor);
					}

					fs.FillRectangle(g, rc);
				}
				finally
				{
					// The renderer is disposed even when drawing throws.
					if (fs != null)
						fs.Dispose();
				}
			}
		}

		protected override bool HasOwnerDraw
		{
			get
			{
				return true;
			}
		}

		public override int GetMinHeight(Graphics graphics,
			IDisplayInfo displayInfo, int nWidth)
		{
			Size sButton = PSSDK.DefaultButtonSize;
			int bw = sButton.Width;
			int bh = sButton.Height;

			return bh;
		}

		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
			Size sButton = PSSDK.DefaultButtonSize;
			int bw = sButton.Width;

			int nBorder = SystemInformation.BorderSize.Width;
			// The same sum as PluginCell with three buttons and no color slot; 16-pixel buttons
			// and a 1-pixel border give 10 + 48 + 1 + 4 = 63.
			int nWidth = 10 + bw * 3 + nBorder + 4;

			return nWidth;
		}
	}
}
