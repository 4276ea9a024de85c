/*
 * Owner-draws a property cell as a sample of a chart line. It clears the text area, and then, only
 * when the cell's plugin is a ChartLinePlugin, it draws a horizontal line across the middle using
 * that plugin's dash style, thickness and color. The minimum size hints are derived from the SDK's
 * default button size.
 */
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Resources;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Controls
{
    public class ChartLineCell : PluginCell
    {
        public ChartLineCell()
        { }
        public ChartLineCell(CellStyle style)
            : base(style)
        { }

        protected override bool HasOwnerDraw
        {
            get { return true; }
        }

        protected override void OnDrawCell(CellDraw cellDraw, Rectangle textRect)
        {
            Graphics gr = cellDraw.Graphics;
            Rectangle rect = cellDraw.CellBounds;

            // The background is cleared first, passing the disabled state, so the line is drawn
            // onto a fresh area even when no ChartLinePlugin is attached.
            Canvas.FillRectangle(gr, cellDraw.ActiveBackColor, textRect, !cellDraw.Enabled);

            PluginCellData data = PluginData;

            ChartLinePlugin plugin = data.Plugin as ChartLinePlugin;
            if (plugin != null)
            {
                LineRenderer lineRenderer = new LineRenderer();
                lineRenderer.AllowGradient = false;
                lineRenderer.DashStyle = plugin.DashStyle;
                lineRenderer.Thickness = plugin.Thickness;
                // The cell's active text color is passed together with the plugin color, and
                // LineRenderer settles the color that is actually used.
                lineRenderer.FixColor(plugin.Color, cellDraw.ActiveTextColor);

                lineRenderer.BeginDraw();

                // Builds three points at the vertical middle, inset 2 pixels at each end. For a
                // textRect with Left 10, Width 40, Top 0 and Height 20, the points are (12,10),
                // (30,10) and (48,10).
                Point[] points = new Point[3];
                int y = textRect.Top + (textRect.Height / 2);

                points[0].X = textRect.Left + 2;
                points[0].Y = y;
                points[1].X = textRect.Left + (textRect.Width / 2);
                points[1].Y = y;
                points[2].X = textRect.Right - 2;
                points[2].Y = y;

                lineRenderer.DrawLine(gr, points);

                lineRenderer.EndDraw();
            }
        }

        public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
        {
            return PSSDK.DefaultButtonSize.Height;
        }

        public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            Size sz = PSSDK.DefaultButtonSize;

            // The minimum width is room for three default buttons plus 14 pixels of margin and the
            // system border width. For example, with buttons 23 wide and a border of 1, the result
            // is 10 + 69 + 1 + 4 = 84.
            return 10 + (sz.Width * 3) + SystemInformation.BorderSize.Width + 4;
        }
    }
}
