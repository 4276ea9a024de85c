/*
 * Concrete linking panel that binds the base controls to the CellLinkOwner exposed as a
 * CellPlugin's SelfCellLink, using OM property names. UpdateData copies data in either direction,
 * and NamesEditable reads the owner's Linked flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;

using A;

namespace CydaRo.SDK.Plugins
{
    public class CellLinkCellAsSettings : CellLinkAsSettings
    {
        #region Constructors

        public CellLinkCellAsSettings()
        {
        }

        #endregion

        #region Properties

        protected override string AllowCellLinkingAsPropertyName
        {
            get { return OM.sAllowCellLinking; }
        }

        public CellLinkOwner CellLink
        {
            get { return m_cellLink; }
        }

        protected override string LinkColorAsPropertyName
        {
            get { return OM.sLinkCellAsColor; }
        }
        
        protected override bool NamesEditable
        {
            // False while no owner has been fetched by UpdateData, so it also reads false before
            // the first load.
            get { return ((m_cellLink != null) && (m_cellLink.Linked)); }
        }

        protected override string LinkCellAsNameAsPropertyName
        {
            get { return OM.sLinkCellAsName; }
        }


        #endregion

        #region CellLinkAsSettings Overrides


        /// <summary>
        /// With bSave true, the trimmed name, color and checkbox state are written to the owner.
        /// The checkbox is then reset from NamesEditable, so it shows Linked as read back from the
        /// owner. With bSave false, the controls are filled from the owner. When the plugin is not
        /// a CellPlugin nothing happens. When SelfCellLink is not a CellLinkOwner, the data step is
        /// skipped but EnableControls still runs.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            CellPlugin cell = Plugin as CellPlugin;
            if ((cell != null) && (colorCell != null))
            {
                m_cellLink = cell.SelfCellLink as CellLinkOwner;
                if (m_cellLink != null)
                {
                    if (bSave)
                    {
                        // Example: " Pivot " is saved as "Pivot", and the text box is updated to
                        // match.
                        string string0 = nameTextBox.Text.Trim();
                        nameTextBox.Text = string0;
                        m_cellLink.Name = string0;
                        m_cellLink.Color = colorCell.Color;
                        m_cellLink.Linked = allowLinkingCheckBox.Checked;
                        allowLinkingCheckBox.Checked = NamesEditable;
                    }
                    else
                    {
                        allowLinkingCheckBox.Checked = NamesEditable;
                        nameTextBox.Text = m_cellLink.Name;
                        colorCell.Color = m_cellLink.Color;
                    }
                }
                EnableControls();
            }
        }
        #endregion

        #region Variables Declarations

        /// <summary>
        /// Refetched on every UpdateData call; it stays null until the first call or when the link
        /// is not a CellLinkOwner.
        /// </summary>
        CellLinkOwner m_cellLink;

        #endregion
    }
}
