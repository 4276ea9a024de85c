using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace A
{
    /// <summary>
    /// List item for a chart point type.
    /// </summary>
    internal class PointTypeItem : IComparable<PointTypeItem>
    {
        private PointType m_pointType = PointType.Dot;

        public PointTypeItem(PointType pointType) { this.m_pointType = pointType; }

        public static int ItemHeight { get {
            return ChartManager.TotalThumbHeight; } }

        [System.Reflection.Obfuscation(Exclude = true)]
        public override string ToString() { return this.DisplayText; }

        [System.Reflection.Obfuscation(Exclude = true)]
        public PointType PointType { get {
            return m_pointType; } }

        public string DisplayText { get {
            return string.Empty; } }

        public int CompareTo(PointTypeItem other)
        {
            return this.m_pointType.CompareTo(other.m_pointType);
        }

        public static void DrawItem(Graphics graphics, PointType pointType, Rectangle bounds, Color foreColor, Color backColor, bool enabled, bool focused)
        {
            PointRenderer renderer = null;
            try
            {
                renderer = new PointRenderer();
                renderer.Type = pointType;
                renderer.Fill = PointFill.Solid;
                renderer.FillColor = foreColor;
                int height = bounds.Height;
                int width = bounds.Width;
                Point center = new Point(bounds.Left + width / 2, bounds.Top + height / 2);
                int size = Math.Min(width, height) - 2;
                Canvas.FillRectangle(graphics, backColor, bounds, !enabled);
                renderer.DrawPoint(graphics, center, size, size);
                if (focused)
                {
                    Canvas.DrawFocus(graphics, bounds);
                }
            }
            finally
            {
                if (renderer != null)
                    renderer.Dispose();
            }
        }
    }
}
