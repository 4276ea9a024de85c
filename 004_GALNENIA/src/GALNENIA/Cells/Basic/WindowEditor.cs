namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Objects;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CydaRo.Cells.Basic;

    internal class WindowEditor : CellParentControlBase
    {
        private IContainer components;
        private TabControl tabControl;
        private TabPage dataPage;
        private CO dataControl;
        private static CQ defaultTab;

        public WindowEditor()
        {
            SuspendLayout();
            InitializeComponent();
            dataPage.Text = PropertyCaption.Data;
            SelectedTab = Default;
            base.UseSize = Size;
            InUpdate = true;
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tabControl = new TabControl();
            dataPage = new TabPage();
            dataControl = new CO();
            tabControl.SuspendLayout();
            dataPage.SuspendLayout();
            SuspendLayout();
            tabControl.Controls.Add(dataPage);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Margin = new Padding(0);
            tabControl.MinimumSize = new System.Drawing.Size(300, 0x19);
            tabControl.Name = NQ.A(7440);
            tabControl.Padding = new System.Drawing.Point(0, 0);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(0x155, 0x67);
            tabControl.TabIndex = 0;
            tabControl.SelectedIndexChanged += new EventHandler(TabControlSelectedIndexChanged);
            dataPage.Controls.Add(dataControl);
            dataPage.Location = new System.Drawing.Point(4, 0x16);
            dataPage.Name = NQ.A(0x1820);
            dataPage.Padding = new Padding(0, 2, 1, 2);
            dataPage.Size = new System.Drawing.Size(0x14d, 0x4d);
            dataPage.TabIndex = 1;
            dataPage.Text = NQ.A(0x1831);
            dataControl.BackColor = System.Drawing.SystemColors.Control;
            dataControl.Dock = DockStyle.Fill;
            dataControl.Location = new System.Drawing.Point(0, 2);
            dataControl.Name = NQ.A(0x183a);
            dataControl.Size = new System.Drawing.Size(0x14c, 0x49);
            dataControl.TabIndex = 0;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl);
            Margin = new Padding(0);
            MinimumSize = new System.Drawing.Size(200, 50);
            Name = NQ.A(7463);
            Size = new System.Drawing.Size(0x155, 0x67);
            tabControl.ResumeLayout(false);
            dataPage.ResumeLayout(false);
            ResumeLayout(false);
        }
        
        internal CQ SelectedTab
        {
            get
            {
                return (CQ)tabControl.SelectedIndex;
            }
            set
            {
                tabControl.SelectedIndex = (int)value;
            }
        }

        protected static CQ Default
        {
            get
            {
                return defaultTab;
            }
            set
            {
                defaultTab = value;
            }
        }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool InUpdate
        {
            get
            {
                return base.InUpdate;
            }
            set
            {
                base.InUpdate = value;
                dataControl.Initialized = value;
            }
        }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override NamedObject NamedObject
        {
            get
            {
                return dataControl.OH;
            }
            set
            {
                WindowObject windowObject = value as WindowObject;
                dataControl.OH = windowObject;
                SwitchCheckStates(false);
            }
        }

        [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override IObjectEditParent EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;
                dataControl.EditParent = (IPropertyEditParent)value;
            }
        }

        public override void UpdateControl()
        {
            base.UpdateControl();
            dataControl.EnableControls();
        }

        public override void AddObject(object link)
        {
        }

        private void TabControlSelectedIndexChanged(object sender, EventArgs e)
        {
            Default = (CQ)tabControl.SelectedIndex;
        }

        public override void RefreshItems()
        {
        }

        public override void SwitchCheckStates(bool bSave)
        {
            WindowObject objectValue = NamedObject as WindowObject;
            if (objectValue != null)
            {
                base.SwitchCheckStates(bSave);
                dataControl.UpdateData(bSave);
            }
            UpdateControl();
        }
    }
}
