using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace CydaRo.Com.CydaroUI.ObjectViews
{
    /// <summary>
    /// Read-only cell showing the value an overlay computes for a row.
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
    }
}
