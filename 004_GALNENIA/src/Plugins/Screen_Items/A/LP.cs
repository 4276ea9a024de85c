using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;
using GALNENIA.Cells.Basic;

namespace A
{
    internal class LP
    {
        private CommonCellEditor topControl;
        private MP editPanel;
        private SplitterPanel splitterPanel;

        public LP(SplitterPanel panel)
        {
            splitterPanel = panel;
            splitterPanel.Layout += new LayoutEventHandler(OnPanelLayout);

            topControl = new CommonCellEditor();

            splitterPanel.SuspendLayout();

            topControl.Location = new Point(0, 0);
            topControl.Margin = new Padding(0);
            topControl.MinimumSize = new Size(315, 190);
            topControl.Name = NQ.A(6701);
            topControl.Size = new Size(355, 190);
            topControl.TabIndex = 0;

            editPanel = new MP(splitterPanel);
            editPanel.PageStyle = 1;
            editPanel.PageBounds = new Rectangle(9, 192, 340, 96);

            splitterPanel.Controls.Add(topControl);
            splitterPanel.Margin = new Padding(0);
            splitterPanel.MinimumSize = new Size(315, 188);
            splitterPanel.Name = NQ.A(6730);
            splitterPanel.Size = new Size(355, 297);
            splitterPanel.ResumeLayout(false);

            topControl.ObjectEditorHandler = new ObjectEditorHandler(editPanel);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [XmlIgnore]
        public IObjectEditParent EditParent
        {
            get { return topControl.EditObjectParent; }
            set { topControl.EditObjectParent = value; }
        }

        public CommonCellEditor TopControl
        {
            get { return topControl; }
        }

        public MP EditPanel
        {
            get { return editPanel; }
        }

        public SplitterPanel SplitterPanel
        {
            get { return splitterPanel; }
        }

        private void OnPanelLayout(object sender, LayoutEventArgs e)
        {
            if (topControl != null && editPanel != null)
            {
                Rectangle client = splitterPanel.ClientRectangle;
                Rectangle bounds = editPanel.PageBounds;

                int nMargin = bounds.Left - client.Left;
                int nScaledMargin = Canvas.ScaleXToY(nMargin);

                topControl.Width = Math.Max(0, client.Right - topControl.Left);

                bounds.Y = topControl.Bottom;
                bounds.Width = Math.Max(0, client.Right - nMargin + 3 - bounds.Left);
                bounds.Height = Math.Max(0, client.Bottom - nScaledMargin - bounds.Top);

                editPanel.PageBounds = bounds;
            }
        }

        internal void UpdateClipState()
        {
            if (editPanel != null)
            {
                editPanel.UpdateClipState();
            }
        }
    }
}
