using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Plugins;

namespace CydaRo.Com.CydaroUI.ObjectViews
{
    /// <summary>
    /// Read-only cell showing the value an overlay computes for a row: each row keeps the overlay's own data,
    /// drawn by the overlay in the cell's box.
    /// </summary>
    public class OverlayDisplayCell : TextCell
    {
        private Overlay m_process;

        public OverlayDisplayCell(Overlay process)
            : base(CellStyle.SingleLine | CellStyle.ReadOnly)
        {
            m_process = process;
        }

        public Overlay Process
        {
            get { return m_process; }
        }

        public OverlayInstance OverlayInstance
        {
            get { return (m_process != null) ? m_process.Instance : null; }
        }

        public override ObjectInstanceData CreateData()
        {
            OverlayInstance instance = OverlayInstance;
            return (instance != null) ? instance.CreateData() : base.CreateData();
        }

        public override void Draw(CellDraw cellDraw)
        {
            OverlayDraw draw = cellDraw as OverlayDraw;
            if (draw == null || TextData != null)
            {
                base.Draw(cellDraw);
                return;
            }
            m_process.BeginDraw(draw);
            try
            {
                draw.Draw(m_process);
            }
            finally
            {
                m_process.EndDraw();
            }
        }

        public override void UpdateSorting(CellDraw cellDraw)
        {
            OverlayDraw draw = cellDraw as OverlayDraw;
            if (draw == null || m_process.OverlayPlugin == null)
                return;
            draw.Instance = OverlayInstance;
            m_process.OverlayPlugin.UpdateSortValue(draw);
        }

        public override Font Font
        {
            get { return (TextData != null || Parent == null) ? base.Font : Parent.CellFont(this, false); }
        }

        public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
        {
            return (TextData != null) ? base.GetMinHeight(graphics, displayInfo, nWidth) : Font.Height + 4;
        }

        public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            CellInstanceData data = Data as CellInstanceData;
            return (TextData != null || data == null) ? base.GetMinWidth(graphics, displayInfo) : Canvas.MeasureText(graphics, data.DisplayText, Font, StringFormat).Width + 4;
        }
    }
}
