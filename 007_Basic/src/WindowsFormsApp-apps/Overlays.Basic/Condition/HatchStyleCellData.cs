using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CydaRo.SDK.Controls;

namespace A
{
    /// <summary>
    /// Combo box cell data holding a hatch style.
    /// </summary>
    internal class HatchStyleCellData : ComboBoxCellData
    {
        private HatchStyle m_hatchStyle = HatchStyle.Cross;

        public HatchStyleCellData()
        { }

        public HatchStyle HatchStyle { get {
            return m_hatchStyle; }
            set { m_hatchStyle = value; } }

    }
}
