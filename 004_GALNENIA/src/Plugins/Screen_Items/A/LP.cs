using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;

namespace A
{
    internal class LP
    {
        private KQ topControl;
        private MP editPanel;
        private SplitterPanel splitterPanel;

        public LP(SplitterPanel panel)
        {
            splitterPanel = panel;
            splitterPanel.Layout += new LayoutEventHandler(OnPanelLayout);

            topControl = new KQ();

            splitterPanel.SuspendLayout();

            topControl.Location = new Point(0, 0);
            topControl.Margin = new Padding(0);
            topControl.MinimumSize = new Size(315, 190);
            topControl.Name = NQ.A(6701);
            topControl.Size = new Size(355, 190);
            topControl.TabIndex = 0;

            editPanel = new MP(splitterPanel);
            editPanel.A = 1;
            editPanel.A = new Rectangle(9, 192, 340, 96);

            splitterPanel.Controls.Add(topControl);
            splitterPanel.Margin = new Padding(0);
            splitterPanel.MinimumSize = new Size(315, 188);
            splitterPanel.Name = NQ.A(6730);
            splitterPanel.Size = new Size(355, 297);
            splitterPanel.ResumeLayout(false);

            topControl.A = editPanel;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [XmlIgnore]
        public IObjectEditParent EditParent
        {
            get { return topControl.A; }
            set { topControl.A = value; }
        }

        public KQ TopControl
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
                Rectangle bounds = editPanel.A;

                int nMargin = bounds.Left - client.Left;
                int nScaledMargin = Canvas.ScaleXToY(nMargin);

                topControl.Width = Math.Max(0, client.Right - topControl.Left);

                bounds.Y = topControl.Bottom;
                bounds.Width = Math.Max(0, client.Right - nMargin + 3 - bounds.Left);
                bounds.Height = Math.Max(0, client.Bottom - nScaledMargin - bounds.Top);

                editPanel.A = bounds;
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
