namespace A {
    using CydaRo.SDK.Undo;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Plugins;
    using GALNENIA.Providers.ASCII;
    using System.Xml.Serialization;

    /// <summary>
    /// An edit page for the ASCII provider's intervals. It routes interval undo actions to its
    /// list.
    /// </summary>
    internal class IntervalsEditControl : PluginUserControl, IObjectItemUndoParent, IUndoParent {
        private IContainer components;
        private TabControl tabControl;
        private TabPage intervalsPage;
        private IntervalList intervalList;
        private ItemTools itemTools;
        /// <summary>
        /// This is static, so the last tab chosen is shared by every instance and restored when the
        /// next one is built.
        /// </summary>
        private static WY lastSelectedPage;
        public IntervalsEditControl() {
            base.SuspendLayout();
            InitializeComponent();
            // The list and its toolbar each need a reference to the other before use, so both
            // links are set here.
            intervalList.ItemTools = itemTools;
            itemTools.ToolsParent = intervalList;
            intervalsPage.Text = Resources.sIntervals;
            // Restoring the saved tab happens before layout resumes. Setting it also raises
            // SelectedIndexChanged, which writes the same value back.
            SelectedPage = LastSelectedPage;
            base.ResumeLayout(false);
        }
        static IntervalsEditControl() {
        }
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            tabControl = new TabControl();
            intervalsPage = new TabPage();
            intervalList = new IntervalList();
            itemTools = new ItemTools();
            tabControl.SuspendLayout();
            intervalsPage.SuspendLayout();
            base.SuspendLayout();
            tabControl.Controls.Add(intervalsPage);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(0, 0);
            tabControl.Margin = new Padding(0);
            tabControl.Name = YY.A(3288);
            tabControl.Padding = new Point(0, 0);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(263, 202);
            tabControl.TabIndex = 0;
            tabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);
            intervalsPage.BackColor = Color.Transparent;
            intervalsPage.Controls.Add(intervalList);
            intervalsPage.Controls.Add(itemTools);
            intervalsPage.Location = new Point(4, 22);
            intervalsPage.Name = YY.A(3309);
            intervalsPage.Size = new Size(255, 176);
            intervalsPage.TabIndex = 0;
            intervalsPage.Text = YY.A(3336);
            intervalList.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            intervalList.AutoScrollMinSize = new Size(0, 19);
            intervalList.BorderStyle = BorderStyle.Fixed3D;
            intervalList.Font = new Font(YY.A(618), 8.25f);
            intervalList.Location = new Point(0, 26);
            intervalList.Name = YY.A(3355);
            intervalList.ShowSelection = true;
            intervalList.Size = new Size(254, 148);
            intervalList.TabIndex = 2;
            itemTools.Dock = DockStyle.None;
            itemTools.GripMargin = new Padding(0);
            itemTools.GripStyle = ToolStripGripStyle.Hidden;
            itemTools.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            itemTools.Location = new Point(0, 2);
            itemTools.Name = YY.A(3380);
            itemTools.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(tabControl);
            this.MinimumSize = new Size(200, 50);
            base.Name = YY.A(3407);
            base.Size = new Size(263, 202);
            tabControl.ResumeLayout(false);
            intervalsPage.ResumeLayout(false);
            intervalsPage.PerformLayout();
            base.ResumeLayout(false);
        }
        /// <summary>
        /// Only the type of the first clipped object is checked. A clip of ASCIIInterval goes to
        /// the list, and any other type throws with code 56.
        /// </summary>
        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo) {
            System.Type objectType = undo.GetObjectType(0);
            if ((object)objectType == (object)typeof(ASCIIInterval)) {
                intervalList.UndoItemClip(bInsert, undo);
                return;
            }
            throw new CydaRo.SDK.PSSDKException((CydaRo.SDK.PSSDKExceptionCode)56);
        }
        /// <summary>
        /// Only moves of ASCIIInterval items are handled. Any other item type throws with code 56.
        /// </summary>
        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo) {
            System.Type itemType = undo.ItemType;
            if ((object)itemType == (object)typeof(ASCIIInterval)) {
                intervalList.UndoItemMove(bRedo, undo);
                return;
            }
            throw new CydaRo.SDK.PSSDKException((CydaRo.SDK.PSSDKExceptionCode)56);
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public WY SelectedPage {
            get {
                return (WY)tabControl.SelectedIndex;
            }
            set {
                tabControl.SelectedIndex = (int)value;
            }
        }
        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public static WY LastSelectedPage {
            get {
                return lastSelectedPage;
            }
            set {
                lastSelectedPage = value;
            }
        }
        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override IPluginEditParent EditParent {
            get {
                return base.EditParent;
            }
            // The new parent must also implement IUndoParent. Otherwise the cast below throws
            // after the base has already been updated.
            set {
                base.EditParent = value;
                intervalList.UndoParent = (IUndoParent)value;
            }
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Initialized {
            get {
                return base.Initialized;
            }
            set {
                base.Initialized = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore, Browsable(false)]
        public override Plugin Plugin {
            set {
                base.Plugin = value;
                // The list is rebound to the plugin every time the plugin is set.
                intervalList.SetObject(value);
            }
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override IPluginContainer PluginContainer {
            set {
                base.PluginContainer = value;
            }
        }
        public override bool Sizable {
            get {
                return true;
            }
        }
        public override void EnableControls() {
            intervalList.EnableControls();
        }
        /// <summary>
        /// The choice is saved in the static field, so later instances open on the same tab.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e) {
            LastSelectedPage = (WY)tabControl.SelectedIndex;
        }
        /// <summary>
        /// Data is exchanged only when the plugin is an ASCIIDataSource. For any other plugin, or
        /// null, nothing is saved, loaded or re-enabled.
        /// </summary>
        public override void UpdateData(bool bSave) {
            ASCIIDataSource dataSource = Plugin as ASCIIDataSource;
            if ((object)dataSource != null) {
                base.UpdateData(bSave);
                EnableControls();
            }
        }
    }
}
