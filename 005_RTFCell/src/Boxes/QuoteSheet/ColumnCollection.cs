using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Charting;
using CydaRo.Client.Plugins;
using CydaRo.Com.CydaroUI.ObjectViews;

namespace GALNENIA.Cells.Boxes.QuoteSheet
{
    /// <summary>
    /// The columns of a quote sheet or block chart, one for each of the cell's overlays, each drawn in its box chart.
    /// </summary>
    public class ColumnCollection : GridColumnCollection
    {
        public int IndexOf(CydaRo.SDK.Plugins.Overlay overlay, int nStart)
        {
            for (int i = nStart; i < Count; i++)
            {
                OverlayDisplayColumn column = this[i] as OverlayDisplayColumn;
                if (column != null && column.Process == overlay)
                    return i;
            }
            return -1;
        }

        private IBoxChart GetBoxChart(int nColumn)
        {
            OverlayDisplayColumn column = this[nColumn] as OverlayDisplayColumn;
            OverlayInstance instance = (column != null) ? column.OverlayInstance : null;
            return (instance != null) ? instance.BoxChart : null;
        }

        /// <summary>
        /// Readies the box charts to draw in their container.
        /// </summary>
        public void UpdateData(OverlayDraw draw, ChartContainerInfo containerInfo)
        {
            for (int i = 0; i < Count; i++)
            {
                IBoxChart chart = GetBoxChart(i);
                if (chart != null)
                    chart.Init(containerInfo);
            }
        }

        public void StartDataUpdate()
        {
            for (int i = 0; i < Count; i++)
            {
                IBoxChart chart = GetBoxChart(i);
                if (chart != null)
                    chart.BeginSizing();
            }
        }

        /// <summary>
        /// Sizes the box charts for the row being drawn.
        /// </summary>
        public void UpdateData(OverlayDraw draw, bool bUpdateRange, OverlaySize size)
        {
            for (int i = 0; i < Count; i++)
            {
                IBoxChart chart = GetBoxChart(i);
                if (chart != null)
                    chart.UpdateSizing(draw, bUpdateRange, size);
            }
        }

        /// <summary>
        /// Ends sizing; true if a box chart needs the rows laid out again.
        /// </summary>
        public bool EndDataUpdate()
        {
            bool bResize = false;
            for (int i = 0; i < Count; i++)
            {
                IBoxChart chart = GetBoxChart(i);
                if (chart != null && chart.EndSizing())
                    bResize = true;
            }
            return bResize;
        }
    }
}
