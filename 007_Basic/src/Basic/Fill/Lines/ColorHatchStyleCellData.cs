/*
 * Combo-box cell data that holds one chart point type, defaulting to Dot.
 * ColorHatchStyleCellProperty reads and writes it through MarkerData.
 */
namespace GALNENIA.Overlays.Basic.Fill
{
    using CydaRo.SDK;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Plugins;
    using System.Drawing.Design;
    using System.Windows.Forms;

    public class MarkerCellData : ComboBoxCellData
    {
        private PointType m_pointType = PointType.Dot;

        public MarkerCellData()
        {
        }

        public PointType PointType
        {
            get
            {
                return this.m_pointType;
            }
            set
            {
                this.m_pointType = value;
            }
        }
    }
}
