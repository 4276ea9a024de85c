/*
 * Settings page that edits a cell plugin's own data link: its name, its color and whether linking
 * is on. The three overridden property names give the base page the keys it uses for these
 * settings, and NamesEditable follows the link's Linked flag. UpdateData copies the controls into
 * the link when saving and copies the link into the controls when loading.
 */
namespace CydaRo.SDK.Plugins
{
    using CydaRo.SDK.Links;
    using System;
    using System.Windows.Forms;

    public class CellLinkDataAsSettings : CellLinkAsSettings
    {
        private DataLinkOwner m_DataLink;

        public CellLinkDataAsSettings()
        {
        }

        protected override string LinkColorAsPropertyName
        {
            get
            {
                return global::A.OM.sLinkDataAsColor;
            }
        }

        protected override string LinkCellAsNameAsPropertyName
        {
            get
            {
                return global::A.OM.sLinkDataAsName;
            }
        }

        protected override string AllowCellLinkingAsPropertyName
        {
            get
            {
                return global::A.OM.sAllowDataLinking;
            }
        }

        protected override bool NamesEditable
        {
            get
            {
                // True only when the last UpdateData found a DataLinkOwner and that owner is
                // linked.
                return ((this.m_DataLink != null) && this.m_DataLink.Linked);
            }
        }

        public DataLinkOwner DataLink
        {
            get
            {
                return this.m_DataLink;
            }
        }

        public override void UpdateData(bool bSave)
        {
            CellPlugin plugin = this.Plugin as CellPlugin;
            if ((plugin != null) && (this.colorCell != null))
            {
                // Fetched again on each call so the field tracks the current plugin; it is null
                // when SelfDataLink is not a DataLinkOwner.
                this.m_DataLink = plugin.SelfDataLink as DataLinkOwner;
                if (this.m_DataLink != null)
                {
                    IDataLink link = this.m_DataLink.Link;
                    if (bSave)
                    {
                        // The trimmed name is written back to the text box so the control shows
                        // what was stored.
                        string name = this.nameTextBox.Text.Trim();
                        this.nameTextBox.Text = name;
                        this.m_DataLink.Name = name;
                        this.m_DataLink.Color = this.colorCell.Color;
                        this.m_DataLink.Linked = this.allowLinkingCheckBox.Checked;
                        // Read back from the link after Linked is set, so the box shows the value
                        // the link now holds.
                        this.allowLinkingCheckBox.Checked = this.NamesEditable;
                    }
                    else
                    {
                        this.allowLinkingCheckBox.Checked = this.NamesEditable;
                        this.nameTextBox.Text = this.m_DataLink.Name;
                        this.colorCell.Color = this.m_DataLink.Color;
                    }
                }
                // Runs on both save and load, even when no link was found.
                this.EnableControls();
            }
        }
    }
}
