/*
 * Wraps an SDK cell control so that it carries an overlay alongside its cell data. Both
 * constructors install a new CellData as the base cell before calling base.Init. Overlay and
 * Overlays forward to a separate ICellControlData object that is assigned through CellControlData.
 * UpdateData moves the overlay between that object and the cell, which must implement
 * IOverlayCell.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;

namespace CydaRo.Client
{
    /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl"]/*' />
    public class CellControl : CydaRo.SDK.Controls.CellControl, ICellControlData
    {
        private ICellControlData m_controlData;

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.CellControl"]/*' />
        public CellControl()
        {
            // The cell is assigned before Init, so base initialization works against this
            // CellData. The styled constructor keeps the same order.
            base.Cell = new CellData();
            base.Init();
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.CellControl(S.Controls.CellStyle)"]/*' />
        public CellControl(CellStyle cellStyle)
        {
            base.Cell = new CellData(cellStyle);
            base.Init();
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.Overlay"]/*' />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [XmlIgnore]
        public CydaRo.SDK.Plugins.Overlay Overlay
        {
            get
            {
                // The constructors leave m_controlData unassigned, so CellControlData must be set
                // before Overlay or Overlays is used.
                return m_controlData.Overlay;
            }
            set
            {
                m_controlData.Overlay = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.Overlays"]/*' />
        public CydaRo.SDK.Plugins.OverlayCollection Overlays
        {
            get
            {
                return m_controlData.Overlays;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.CellData"]/*' />
        public new CellData CellData
        {
            get
            {
                // The as cast yields null when the base cell is not a CellData. UpdateData relies
                // on that null to skip the transfer.
                return base.Cell as CellData;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.OverlayCell"]/*' />
        public IOverlayCell OverlayCell
        {
            get
            {
                // Like CellData, this is null when the base cell does not implement IOverlayCell.
                return base.Cell as IOverlayCell;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.CellControlData"]/*' />
        public ICellControlData CellControlData
        {
            get
            {
                return m_controlData;
            }
            set
            {
                m_controlData = value;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="CellControl.UpdateData"]/*' />
        public void UpdateData(bool bGet)
        {
            // Nothing happens unless control data is attached and the base cell is both a CellData
            // and an IOverlayCell.
            if (m_controlData != null)
            {
                CellData cellData = CellData;
                IOverlayCell overlayCell = OverlayCell;
                if (cellData != null && overlayCell != null)
                {
                    if (bGet)
                    {
                        // With bGet true the overlay flows from the cell into the control data,
                        // and the method returns without repainting.
                        Overlay = overlayCell.Overlay;
                        return;
                    }
                    // With bGet false the control data's overlay is pushed into the cell, and
                    // Invalidate repaints the control so the new overlay shows.
                    overlayCell.Overlay = Overlay;
                    base.Invalidate();
                }
            }
        }
    }

}
