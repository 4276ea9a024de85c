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

        protected override string LinkAsColorText
        {
            get
            {
                return global::A.OM.sLinkDataAsColor;
            }
        }

        protected override string LinkAsNameText
        {
            get
            {
                return global::A.OM.sLinkDataAsName;
            }
        }

        protected override string LinkedText
        {
            get
            {
                return global::A.OM.sAllowDataLinking;
            }
        }

        protected override bool Linked
        {
            get
            {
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
            if ((plugin != null) && (this.m_colorCell != null))
            {
                this.m_DataLink = plugin.SelfDataLink as DataLinkOwner;
                if (this.m_DataLink != null)
                {
                    IDataLink link = this.m_DataLink.Link;
                    if (bSave)
                    {
                        string name = this.m_textCell.Text.Trim();
                        this.m_textCell.Text = name;
                        this.m_DataLink.Name = name;
                        this.m_DataLink.Color = this.m_colorCell.Color;
                        this.m_DataLink.Linked = this.m_eckCell.Checked;
                        this.m_eckCell.Checked = this.Linked;
                    }
                    else
                    {
                        this.m_eckCell.Checked = this.Linked;
                        this.m_textCell.Text = this.m_DataLink.Name;
                        this.m_colorCell.Color = this.m_DataLink.Color;
                    }
                }
                this.EnableControls();
            }
        }
    }
}
