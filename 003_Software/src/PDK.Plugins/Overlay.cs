/*
 * Grid row for one overlay in an OverlayList: column 0 holds an enabled checkbox and column 1 the
 * overlay's plugin cell. Cell operations are forwarded to the plugin manager for the overlay's
 * first plugin. UpdateData moves the enabled state and the plugin display between the row and the
 * overlay in either direction. The row needs its parent list and an Overlay as Object, and the
 * parameterless constructor leaves the list unset.
 */
namespace CydaRo.SDK.Plugins
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Drawing;

    public sealed class OverlayItem : ObjectItem
    {
        private OverlayList m_listParent;

        public OverlayItem()
        {
        }

        public OverlayItem(OverlayList parent)
        {
            m_listParent = parent;
        }

        /// <summary>
        /// The base call saves the checkbox into the overlay through UpdateData(true); only a
        /// change in the enabled column then also tells the list to apply the new state.
        /// </summary>
        public override void CellChanged(Cell cell, CellChangeStyle change)
        {
            if (change != CellChangeStyle.Data)
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);

            base.CellChanged(cell, change);

            CheckboxCell cellEnabled = m_listParent.EnabledCell;

            if (cell == cellEnabled)
            {
                Overlay ovEnable = Object as Overlay;
                CheckboxCellData dataEnabled = EnabledData;

                m_listParent.SetObjectEnabled(ovEnable, dataEnabled.Checked);
            }
        }

        public override void CopyCell(Cell cell)
        {
            Overlay ovCopy = Object as Overlay;

            // Plugin index 0 is used for every operation forwarded to the plugin manager.
            Plugin pCopy = ovCopy.GetPlugin(0);

            PSSDK.PluginManager.CopyPlugin(pCopy);
        }

        public override bool EditCell(Cell cell)
        {
            Overlay ovEdit = Object as Overlay;

            return PSSDK.PluginManager.EditPlugin(m_listParent, ovEdit, 0, true, ovEdit.Name);
        }

        public override void ParseCell(Cell cell)
        {
            Overlay ovParse = Object as Overlay;
            PluginCellData dataPlugin = OverlayData;
            
            PSSDK.PluginManager.ParsePlugin(ovParse, 0, dataPlugin.Text);
        }

        public override void PasteCell(Cell cell)
        {
            Overlay ovPaste = Object as Overlay;

            PSSDK.PluginManager.PastePlugin(ovPaste, 0);
        }

        /// <summary>
        /// Editing starts in column 1, the overlay cell.
        /// </summary>
        public override int DefaultColumnIndex
        {
            get { return 1; }
        }

        public override bool EditNew
        {
            get { return true; }
        }

        public CheckboxCellData EnabledData
        {
            get { return GetCellData(0) as CheckboxCellData; }
        }

        public PluginCellData OverlayData
        {
            get { return GetCellData(1) as PluginCellData; }
        }

        public override void UpdateClipState()
        {
            PluginCell cellOverlay = m_listParent.OverlayCell;

            if (cellOverlay != null)
            {
                Overlay ovCell = Object as Overlay;

                cellOverlay.UpdateClipState(ovCell, 0);
            }
        }

        /// <summary>
        /// With bSave true, the checkbox state is copied into the row and the overlay. With false,
        /// the overlay's state is loaded into the checkbox and the plugin cell is refreshed from
        /// the overlay's type and styles.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            Overlay ovUpdate = Object as Overlay;
            CheckboxCellData dataEnabled = EnabledData;

            if (bSave)
            {
                Enabled = dataEnabled.Checked;
                ovUpdate.Enabled = Enabled;
            }
            else
            {
                Enabled = ovUpdate.Enabled;
                dataEnabled.Checked = Enabled;

                PluginCellData dataOverlay = OverlayData;
                PluginCell cellOverlay = m_listParent.OverlayCell;

                dataOverlay.Update(cellOverlay, ovUpdate, ovUpdate.PluginType, ovUpdate.OverlayStyles);
            }
        }
    }
}
