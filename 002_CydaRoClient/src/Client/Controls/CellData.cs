using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Controls;

namespace CydaRo.Client
{
    /// <summary>
    /// The cell of a client <see cref="CellControl"/>: chooses one overlay.
    /// </summary>
    public class CellData : OverlayComboBoxCell, IOverlayCell
    {
        public CellData()
        {
        }

        public CellData(CellStyle cellStyle) : base(cellStyle)
        {
        }

        public Overlay Overlay
        {
            get
            {
                OverlayCellData data = OverlayData;
                return (data != null) ? data.Overlay : null;
            }
            set
            {
                OverlayCellData data = OverlayData;
                if (data != null)
                {
                    data.Overlay = value;
                }
            }
        }
    }
}
