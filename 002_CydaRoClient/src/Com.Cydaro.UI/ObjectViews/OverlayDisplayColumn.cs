using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;

namespace CydaRo.Com.CydaroUI.ObjectViews
{
    /// <summary>
    /// Grid column whose caption, caption levels, enabled state, hidden state and width follow the
    /// overlay held by its cell. Cell must be an OverlayDisplayCell.
    /// </summary>
    public class OverlayDisplayColumn : GridColumn
    {
        public OverlayDisplayColumn(Overlay process)
        {
            Cell = new OverlayDisplayCell(process);
        }
        public OverlayDisplayColumn(Overlay process, GridColumnStyle wColumn)
            : base(wColumn)
        {
            Cell = new OverlayDisplayCell(process);
        }
        public override string Caption
        {
            get
            {
                Overlay process = Process;

                if (process != null)
                    return process.Caption;
                else
                    return base.Caption;
            }
        }
        public override int CaptionLevels
        {
            get
            {
                Overlay process = Process;

                if (process != null)
                    return process.Levels;
                else
                    return base.CaptionLevels;
            }
        }
        public override CellInstanceData CellData
        {
            get
            {
                return base.CellData;
            }
            set
            {
                // The data is set on the base first, then passed to the overlay instance when one
                // exists.
                base.CellData = value;

                OverlayDisplayCell displayCell = Cell as OverlayDisplayCell;
                OverlayInstance processInstance = displayCell.OverlayInstance;

                if (processInstance != null)
                    processInstance.Data = CellData;
            }
        }
        public override bool Enabled
        {
            get
            {
                // The column is enabled only when both the column and its overlay are enabled.
                // Without an overlay it is always disabled.
                if (base.Enabled == true)
                {
                    Overlay process = Process;

                    if (process != null)
                        return process.Enabled;
                }

                return false;
            }
            set
            {
                base.Enabled = value;
            }
        }
        public override bool Hidden
        {
            get
            {
                Overlay process = Process;

                if (process != null)
                    return process.Hidden;

                // A column with no overlay is hidden.
                return true;
            }
        }
        public Overlay Process
        {
            get
            {
                OverlayDisplayCell displayCell = Cell as OverlayDisplayCell;

                return displayCell.Process;
            }
        }
        public OverlayInstance OverlayInstance
        {
            get
            {
                OverlayDisplayCell displayCell = Cell as OverlayDisplayCell;

                return displayCell.OverlayInstance;
            }
        }
        public override int Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // The width is read back through Width after the base setter runs. Any adjustment
                // the base makes is what the overlay stores.
                base.Width = value;

                Overlay process = Process;

                if (process != null)
                    process.Width = Width;
            }
        }
    }
}
