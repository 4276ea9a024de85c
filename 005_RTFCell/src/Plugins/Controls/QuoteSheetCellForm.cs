/*
 * Hosts a tabbed editor for one cell plugin. It has seven tab pages, each holding a child settings
 * panel or an item list with its toolbar. Setting Plugin, PluginContainer, Initialized or
 * EditParent on the form passes the value on to the matching children. UpdateData runs the panels,
 * then re-enables controls and recomputes the form's desired size from every page. Undo requests
 * are sent to one of three lists by item type. The selected tab is kept in a static shared by all
 * instances, so each new form opens on the last tab chosen.
 */
namespace A {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Undo;
    using CydaRo.SDK.Plugins;
    using GALNENIA.Cells.Boxes;

    /// <summary>
    /// Acts as item-tools parent for its lists and as undo parent for clipped or moved list items.
    /// </summary>
    internal class QuoteSheetCellForm : PluginUserControl, IItemToolsParent, IObjectItemUndoParent {
        IContainer components = null;
        private System.Windows.Forms.TabControl m_tabsetMain;
        private System.Windows.Forms.TabPage m_tabBaseCell;
        private System.Windows.Forms.TabPage m_tabData;
        private System.Windows.Forms.TabPage m_tabLinkDataAs;
        private System.Windows.Forms.TabPage m_tabOverlays;
        private System.Windows.Forms.TabPage m_tabSymbols;
        private System.Windows.Forms.TabPage m_tabSettings;
        private System.Windows.Forms.TabPage m_tabOverlaysSort;
        private A.QuoteSheetPropertiesForm m_uiBaseCell;
        private CydaRo.SDK.Plugins.CellDataSettings m_uiData;
        private CydaRo.SDK.Plugins.CellLinkDataAsSettings m_uiLinkDataAs;
        private CydaRo.SDK.Plugins.OverlayList m_listOverlays;
        private CydaRo.SDK.Controls.ItemTools m_toolsOverlays;
        private SymbolSectionsList m_listSymbols;
        private CydaRo.SDK.Controls.ItemTools m_toolsSymbols;
        private QuoteSheetCellControl m_uiMain;
        private OverlaySortList m_listOverlaysSort;
        private CydaRo.SDK.Controls.ItemTools m_toolsOverlaysSort;

        //----init-----------------------------------------------------------------
        public QuoteSheetCellForm() {
            SuspendLayout();
            InitializeComponent();
            ResumeLayout(true);}
        //-------------------------------------------------------------------------
        public QuoteSheetCellForm(GALNENIA.Cells.Boxes.QuoteSheet.QuoteSheetCell cell) {
            // Layout stays suspended until captions and list/toolbar wiring are done, so the form
            // lays out once at the end.
            SuspendLayout();
            InitializeComponent();

            //Text
            m_tabBaseCell.Text = PropertyCaption.Colors;
            m_tabData.Text = PropertyCaption.Data;
            m_tabLinkDataAs.Text = PropertyCaption.LinkDataAs;

            //overlays
            m_tabOverlays.Text = PropertyCaption.Overlays;
            // Each list and its toolbar point at each other, and this form is named
            // ItemToolsParent only for overlays and symbols; the sort list gets no parent, so its
            // toolbar actions never reach OnDeleteItem here.
            m_listOverlays.ItemTools = m_toolsOverlays;
            m_listOverlays.ItemToolsParent = this;
            m_toolsOverlays.ToolsParent = m_listOverlays;

            //symbols
            m_tabSymbols.Text = PropertyCaption.Pages;
            m_listSymbols.ItemTools = m_toolsSymbols;
            m_listSymbols.ItemToolsParent = this;
            // Only the symbols toolbar sets a minimum item count (1); the overlay and sort
            // toolbars keep their default.
            m_toolsSymbols.MinimumItems = 1;
            m_toolsSymbols.ToolsParent = m_listSymbols;

            //settings
            m_tabSettings.Text = PropertyCaption.Settings;

            //overlays sort order
            m_tabOverlaysSort.Text = Resources.sSortOrder;
            m_listOverlaysSort.ItemTools = m_toolsOverlaysSort;
            m_toolsOverlaysSort.ToolsParent = m_listOverlaysSort;

            //initialize page
            Page = PageLastSelected;

            // Page must be set before this call so the restored tab is in place when layout
            // resumes.
            ResumeLayout(true);}
        /// <summary>
        /// Static, so the value is shared by every instance. Page casts it straight to
        /// SelectedIndex, so enum values must match tab order 0 to 6 as added in
        /// InitializeComponent.
        /// </summary>
        static private CellFormPage s_pageLastSelected = CellFormPage.F;
        //-------------------------------------------------------------------------
        protected override void Dispose(System.Boolean disposing){
            // Only designer-held components are disposed here; child controls are disposed by the
            // base through the Controls collection.
            if( disposing && components != null ) components.Dispose();
            base.Dispose(disposing);}

        //-------------------------------------------------------------------------
        private void InitializeComponent() {
            this.m_tabsetMain = new System.Windows.Forms.TabControl();
            this.m_tabBaseCell = new System.Windows.Forms.TabPage();
            this.m_uiBaseCell = new A.QuoteSheetPropertiesForm();
            this.m_tabData = new System.Windows.Forms.TabPage();
            this.m_uiData = new CydaRo.SDK.Plugins.CellDataSettings();
            this.m_tabLinkDataAs = new System.Windows.Forms.TabPage();
            this.m_uiLinkDataAs = new CydaRo.SDK.Plugins.CellLinkDataAsSettings();
            this.m_tabOverlays = new System.Windows.Forms.TabPage();
            this.m_listOverlays = new CydaRo.SDK.Plugins.OverlayList();
            this.m_toolsOverlays = new CydaRo.SDK.Controls.ItemTools();
            this.m_tabSymbols = new System.Windows.Forms.TabPage();
            this.m_listSymbols = new A.SymbolSectionsList();
            this.m_toolsSymbols = new CydaRo.SDK.Controls.ItemTools();
            this.m_tabSettings = new System.Windows.Forms.TabPage();
            this.m_uiMain = new A.QuoteSheetCellControl();
            this.m_tabOverlaysSort = new System.Windows.Forms.TabPage();
            this.m_listOverlaysSort = new A.OverlaySortList();
            this.m_toolsOverlaysSort = new CydaRo.SDK.Controls.ItemTools();
            this.m_tabsetMain.SuspendLayout();
            this.m_tabBaseCell.SuspendLayout();
            this.m_tabData.SuspendLayout();
            this.m_tabLinkDataAs.SuspendLayout();
            this.m_tabOverlays.SuspendLayout();
            this.m_tabSymbols.SuspendLayout();
            this.m_tabSettings.SuspendLayout();
            this.m_tabOverlaysSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabsetMain
            // 
            this.m_tabsetMain.Controls.Add(this.m_tabBaseCell);
            this.m_tabsetMain.Controls.Add(this.m_tabData);
            this.m_tabsetMain.Controls.Add(this.m_tabLinkDataAs);
            this.m_tabsetMain.Controls.Add(this.m_tabOverlays);
            this.m_tabsetMain.Controls.Add(this.m_tabSymbols);
            this.m_tabsetMain.Controls.Add(this.m_tabSettings);
            this.m_tabsetMain.Controls.Add(this.m_tabOverlaysSort);
            this.m_tabsetMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabsetMain.Location = new System.Drawing.Point(0, 0);
            this.m_tabsetMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabsetMain.Name = "m_tabsetMain";
            this.m_tabsetMain.Padding = new System.Drawing.Point(0, 0);
            this.m_tabsetMain.SelectedIndex = 0;
            this.m_tabsetMain.Size = new System.Drawing.Size(400, 404);
            this.m_tabsetMain.TabIndex = 0;
            this.m_tabsetMain.SelectedIndexChanged += new System.EventHandler(this.m_tabsetMain_SelectedIndexChanged);
            // 
            // m_tabBaseCell
            // 
            this.m_tabBaseCell.Controls.Add(this.m_uiBaseCell);
            this.m_tabBaseCell.Location = new System.Drawing.Point(4, 22);
            this.m_tabBaseCell.Name = "m_tabBaseCell";
            this.m_tabBaseCell.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.m_tabBaseCell.Size = new System.Drawing.Size(392, 378);
            this.m_tabBaseCell.TabIndex = 0;
            this.m_tabBaseCell.Text = "Settings";
            // 
            // m_uiBaseCell
            // 
            this.m_uiBaseCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_uiBaseCell.Location = new System.Drawing.Point(0, 2);
            this.m_uiBaseCell.Name = "m_uiBaseCell";
            this.m_uiBaseCell.Size = new System.Drawing.Size(391, 374);
            this.m_uiBaseCell.TabIndex = 1;
            // 
            // m_tabData
            // 
            this.m_tabData.Controls.Add(this.m_uiData);
            this.m_tabData.Location = new System.Drawing.Point(4, 22);
            this.m_tabData.Name = "m_tabData";
            this.m_tabData.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.m_tabData.Size = new System.Drawing.Size(392, 378);
            this.m_tabData.TabIndex = 1;
            this.m_tabData.Text = "Data";
            // 
            // m_uiData
            // 
            this.m_uiData.BackColor = System.Drawing.SystemColors.Control;
            this.m_uiData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_uiData.Location = new System.Drawing.Point(0, 2);
            this.m_uiData.Name = "m_uiData";
            this.m_uiData.Size = new System.Drawing.Size(391, 374);
            this.m_uiData.TabIndex = 0;
            // 
            // m_tabLinkDataAs
            // 
            this.m_tabLinkDataAs.BackColor = System.Drawing.Color.Transparent;
            this.m_tabLinkDataAs.Controls.Add(this.m_uiLinkDataAs);
            this.m_tabLinkDataAs.Location = new System.Drawing.Point(4, 22);
            this.m_tabLinkDataAs.Name = "m_tabLinkDataAs";
            this.m_tabLinkDataAs.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.m_tabLinkDataAs.Size = new System.Drawing.Size(392, 378);
            this.m_tabLinkDataAs.TabIndex = 2;
            this.m_tabLinkDataAs.Text = "Link Data As";
            // 
            // m_uiLinkDataAs
            // 
            this.m_uiLinkDataAs.BackColor = System.Drawing.SystemColors.Control;
            this.m_uiLinkDataAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_uiLinkDataAs.Location = new System.Drawing.Point(0, 2);
            this.m_uiLinkDataAs.Name = "m_uiLinkDataAs";
            this.m_uiLinkDataAs.Size = new System.Drawing.Size(390, 374);
            this.m_uiLinkDataAs.TabIndex = 0;
            // 
            // m_tabOverlays
            // 
            this.m_tabOverlays.BackColor = System.Drawing.Color.Transparent;
            this.m_tabOverlays.Controls.Add(this.m_listOverlays);
            this.m_tabOverlays.Controls.Add(this.m_toolsOverlays);
            this.m_tabOverlays.Location = new System.Drawing.Point(4, 22);
            this.m_tabOverlays.Name = "m_tabOverlays";
            this.m_tabOverlays.Size = new System.Drawing.Size(392, 378);
            this.m_tabOverlays.TabIndex = 3;
            this.m_tabOverlays.Text = "Overlays";
            // 
            // m_listOverlays
            // 
            this.m_listOverlays.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listOverlays.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this.m_listOverlays.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listOverlays.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_listOverlays.Location = new System.Drawing.Point(0, 26);
            this.m_listOverlays.Name = "m_listOverlays";
            this.m_listOverlays.ShowSelection = true;
            this.m_listOverlays.Size = new System.Drawing.Size(391, 349);
            this.m_listOverlays.TabIndex = 3;
            // 
            // m_toolsOverlays
            // 
            this.m_toolsOverlays.Dock = System.Windows.Forms.DockStyle.None;
            this.m_toolsOverlays.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_toolsOverlays.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolsOverlays.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.m_toolsOverlays.Location = new System.Drawing.Point(0, 2);
            this.m_toolsOverlays.Name = "m_toolsOverlays";
            this.m_toolsOverlays.TabIndex = 2;
            this.m_toolsOverlays.TabStop = true;
            // 
            // m_tabSymbols
            // 
            this.m_tabSymbols.BackColor = System.Drawing.Color.Transparent;
            this.m_tabSymbols.Controls.Add(this.m_listSymbols);
            this.m_tabSymbols.Controls.Add(this.m_toolsSymbols);
            this.m_tabSymbols.Location = new System.Drawing.Point(4, 22);
            this.m_tabSymbols.Name = "m_tabSymbols";
            this.m_tabSymbols.Size = new System.Drawing.Size(392, 378);
            this.m_tabSymbols.TabIndex = 4;
            this.m_tabSymbols.Text = "Symbols";
            // 
            // m_listSymbols
            // 
            this.m_listSymbols.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listSymbols.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this.m_listSymbols.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listSymbols.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_listSymbols.Location = new System.Drawing.Point(0, 26);
            this.m_listSymbols.Name = "m_listSymbols";
            this.m_listSymbols.ShowSelection = true;
            this.m_listSymbols.Size = new System.Drawing.Size(391, 349);
            this.m_listSymbols.TabIndex = 3;
            // 
            // m_toolsSymbols
            // 
            this.m_toolsSymbols.Dock = System.Windows.Forms.DockStyle.None;
            this.m_toolsSymbols.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_toolsSymbols.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolsSymbols.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.m_toolsSymbols.Location = new System.Drawing.Point(0, 2);
            this.m_toolsSymbols.Name = "m_toolsSymbols";
            this.m_toolsSymbols.TabIndex = 2;
            this.m_toolsSymbols.TabStop = true;
            // 
            // m_tabSettings
            // 
            this.m_tabSettings.BackColor = System.Drawing.Color.Transparent;
            this.m_tabSettings.Controls.Add(this.m_uiMain);
            this.m_tabSettings.Location = new System.Drawing.Point(4, 22);
            this.m_tabSettings.Name = "m_tabSettings";
            this.m_tabSettings.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.m_tabSettings.Size = new System.Drawing.Size(392, 378);
            this.m_tabSettings.TabIndex = 5;
            this.m_tabSettings.Text = "Settings";
            // 
            // m_uiMain
            // 
            this.m_uiMain.BackColor = System.Drawing.SystemColors.Control;
            this.m_uiMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_uiMain.Location = new System.Drawing.Point(0, 2);
            this.m_uiMain.Name = "m_uiMain";
            this.m_uiMain.Size = new System.Drawing.Size(390, 374);
            this.m_uiMain.TabIndex = 0;
            // 
            // m_tabOverlaysSort
            // 
            this.m_tabOverlaysSort.BackColor = System.Drawing.Color.Transparent;
            this.m_tabOverlaysSort.Controls.Add(this.m_listOverlaysSort);
            this.m_tabOverlaysSort.Controls.Add(this.m_toolsOverlaysSort);
            this.m_tabOverlaysSort.Location = new System.Drawing.Point(4, 22);
            this.m_tabOverlaysSort.Name = "m_tabOverlaysSort";
            this.m_tabOverlaysSort.Size = new System.Drawing.Size(392, 378);
            this.m_tabOverlaysSort.TabIndex = 6;
            this.m_tabOverlaysSort.Text = "Overlay Sort Order";
            // 
            // m_listOverlaysSort
            // 
            this.m_listOverlaysSort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listOverlaysSort.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this.m_listOverlaysSort.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listOverlaysSort.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_listOverlaysSort.Location = new System.Drawing.Point(0, 26);
            this.m_listOverlaysSort.Name = "m_listOverlaysSort";
            this.m_listOverlaysSort.ShowSelection = true;
            this.m_listOverlaysSort.Size = new System.Drawing.Size(391, 349);
            this.m_listOverlaysSort.TabIndex = 3;
            // 
            // m_toolsOverlaysSort
            // 
            this.m_toolsOverlaysSort.Dock = System.Windows.Forms.DockStyle.None;
            this.m_toolsOverlaysSort.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_toolsOverlaysSort.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolsOverlaysSort.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.m_toolsOverlaysSort.Location = new System.Drawing.Point(0, 2);
            this.m_toolsOverlaysSort.Name = "m_toolsOverlaysSort";
            this.m_toolsOverlaysSort.TabIndex = 2;
            this.m_toolsOverlaysSort.TabStop = true;
            // 
            // QuoteSheetCellForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabsetMain);
            this.MinimumSize = new System.Drawing.Size(200, 50);
            this.Name = "PluginFileObjectBoxesTabPages";
            this.Size = new System.Drawing.Size(400, 404);
            this.m_tabsetMain.ResumeLayout(false);
            this.m_tabBaseCell.ResumeLayout(false);
            this.m_tabData.ResumeLayout(false);
            this.m_tabLinkDataAs.ResumeLayout(false);
            this.m_tabOverlays.ResumeLayout(false);
            this.m_tabOverlays.PerformLayout();
            this.m_tabSymbols.ResumeLayout(false);
            this.m_tabSymbols.PerformLayout();
            this.m_tabSettings.ResumeLayout(false);
            this.m_tabOverlaysSort.ResumeLayout(false);
            this.m_tabOverlaysSort.PerformLayout();
            this.ResumeLayout(false);

        }
        //---IPluginEditPage-------------------------------------------------------
        public override void EnableControls(){
            // Forwards to all seven child editors, including the three lists.
            base.EnableControls();
            m_uiBaseCell.EnableControls();
            m_uiData.EnableControls();
            m_uiLinkDataAs.EnableControls();
            m_listOverlays.EnableControls();
            m_listSymbols.EnableControls();
            m_uiMain.EnableControls();
            m_listOverlaysSort.EnableControls();}

        //-------------------------------------------------------------------------
        public override bool Sizable{
            // Always true, so the host may resize this page; CalcDesiredSize supplies the size it
            // asks for.
            get {return true;}}

        //-------------------------------------------------------------------------
        public override void UpdateData(bool bSave){
            // If Plugin is not a quote-sheet cell, Cell is null and nothing runs, not even the
            // base update.
            GALNENIA.Cells.Boxes.QuoteSheet.QuoteSheetCell cell = Cell;
            if( cell != null ){
                // Only the four settings panels take UpdateData; the three lists get their content
                // through SetObject in the Plugin setter.
                base.UpdateData(bSave);
                m_uiBaseCell.UpdateData(bSave);
                m_uiData.UpdateData(bSave);
                m_uiLinkDataAs.UpdateData(bSave);
                m_uiMain.UpdateData(bSave);
                // Runs after all panels have moved data, so enabling and sizing reflect the
                // updated values.
                EnableControls();
                CalcDesiredSize();}}

        //-------------------------------------------------------------------------
        public GALNENIA.Cells.Boxes.QuoteSheet.QuoteSheetCell Cell{
            // An 'as' cast, so any other plugin type or no plugin gives null instead of throwing.
            get {return (base.Plugin as GALNENIA.Cells.Boxes.QuoteSheet.QuoteSheetCell);}}

        //-------------------------------------------------------------------------
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override CydaRo.SDK.Controls.IPluginEditParent EditParent {
            get {return base.EditParent;}
            set {
                // The same edit parent becomes the undo parent of all three lists, so their item
                // edits can be recorded for undo.
                base.EditParent = value;
                m_listOverlays.UndoParent = value;
                m_listSymbols.UndoParent = value;
                m_listOverlaysSort.UndoParent = value;}}
    
        //-------------------------------------------------------------------------
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Initialized {
            // Sent to the base and the four panels only; the lists are not told.
            set {
                base.Initialized = value;
                m_uiBaseCell.Initialized = value;
                m_uiData.Initialized = value;
                m_uiLinkDataAs.Initialized = value;
                m_uiMain.Initialized = value;}
            get {return base.Initialized;}}

        //-------------------------------------------------------------------------
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        override public Plugin Plugin {
            // Only a setter is overridden; reads come from the base. Panels take the value as
            // Plugin, while the three lists reload from it through SetObject.
            set {
                base.Plugin = value;
                m_uiBaseCell.Plugin = value;
                m_listOverlays.SetObject(value);
                m_uiData.Plugin = value;
                m_uiLinkDataAs.Plugin = value;
                m_listSymbols.SetObject(value);
                m_uiMain.Plugin = value;
                m_listOverlaysSort.SetObject(value);}}
        //-------------------------------------------------------------------------
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        override public CydaRo.SDK.Plugins.IPluginContainer PluginContainer {
            // Passed to the four settings panels; the lists do not receive the container.
            set {
                base.PluginContainer = value;
                m_uiBaseCell.PluginContainer = value;
                m_uiData.PluginContainer = value;
                m_uiLinkDataAs.PluginContainer = value;
                m_uiMain.PluginContainer = value;}}
        //----IItemToolsParent---------------------------------------------------
        public bool CanCopyItem(System.Object sender){
            // Copy is refused for every list, whatever the sender.
            return false;}
        //-------------------------------------------------------------------------
        public bool CanPasteItem(System.Object sender){
            // Paste is likewise refused for every list.
            return false;}
        //-------------------------------------------------------------------------
        public System.Object ItemParent{
            // Items edited through the toolbars belong to the current plugin.
            get {return Plugin;}}
        //-------------------------------------------------------------------------
        public void OnCopyItem(System.Object sender){}
        //-------------------------------------------------------------------------
        public void OnDeleteItem(System.Object sender){
            // After an overlay is deleted, the sort list is rebuilt from the plugin so it matches
            // the overlay list again; deletes from other lists change nothing here.
            if( m_listOverlays == sender ){
                m_listOverlaysSort.SetObject(Plugin);}}
        //-------------------------------------------------------------------------
        public void OnInsertItem(System.Object sender){}
        //-------------------------------------------------------------------------
        public void OnMoveItemDown(System.Object sender){}
        //-------------------------------------------------------------------------
        public void OnMoveItemUp(System.Object sender){}
        //-------------------------------------------------------------------------
        public void OnPasteItem(System.Object sender){}

        #region IObjectItemUndoParent Members

        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo){
            // The type of the first clipped object picks the list. For example, undoing an overlay
            // delete carries an Overlay, so the overlay list restores it. Any other type throws
            // NotImplemented.
            System.Type type = undo.GetObjectType(0);
            if( type == typeof(CydaRo.SDK.Plugins.Overlay) ){
                m_listOverlays.UndoItemClip(bInsert, undo);}
            else if( type == typeof(CydaRo.Client.Plugins.OverlaySort) ){
                m_listOverlaysSort.UndoItemClip(bInsert, undo);}
            else if( type == typeof(CydaRo.Client.Plugins.SymbolSectionsPage) ){
                m_listSymbols.UndoItemClip(bInsert, undo);}
            else{
                throw(new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotImplemented));}}
        //-------------------------------------------------------------------------
        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo){
            // Same routing as UndoItemClip, but keyed on the move record's ItemType.
            System.Type type = undo.ItemType;
            if( type == typeof(CydaRo.SDK.Plugins.Overlay) ){
                m_listOverlays.UndoItemMove(bRedo, undo);}
            else if( type == typeof(CydaRo.Client.Plugins.OverlaySort) ){
                m_listOverlaysSort.UndoItemMove(bRedo, undo);}
            else if( type == typeof(CydaRo.Client.Plugins.SymbolSectionsPage) ){
                m_listSymbols.UndoItemMove(bRedo, undo);}
            else{
                throw(new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotImplemented));}}

        #endregion

        //----private-----------------------------------------------------------
        internal CellFormPage Page {
            // A direct cast between the enum and the tab index, with no range check in either
            // direction.
            get {return (CellFormPage)m_tabsetMain.SelectedIndex;}
            set {m_tabsetMain.SelectedIndex = (int)value;}}
        //-------------------------------------------------------------------------
        protected static CellFormPage PageLastSelected {
            // Only reads and writes the shared static, so a change here affects every form.
            get {return s_pageLastSelected;}
            set {s_pageLastSelected = value;}}
        //----------------------------------------------------------------------
        private void CalcDesiredSize(){
            //difference between the client size and the tab page size
            Size sizeDiff = ClientSize - m_tabSettings.DisplayRectangle.Size;
            // sizeDiff is the frame around a tab page's content. Each page's desired content size
            // plus that frame is passed in turn into ConstrainSize, which builds up one size for
            // the whole form.
            Size size = Size.Empty;
            base.ConstrainSize(ref size, m_uiBaseCell.DesiredSize + sizeDiff);
            base.ConstrainSize(ref size, m_uiData.DesiredSize + sizeDiff);
            base.ConstrainSize(ref size, m_uiLinkDataAs.DesiredSize + sizeDiff);
            // List pages add the vertical gap from toolbar top to list top. With the designer
            // layout (toolbar at y 2, list at y 26) that adds 24 pixels of height.
            base.ConstrainSize(ref size, new Size(0, m_listOverlays.Top - m_toolsOverlays.Top) + m_listOverlays.DesiredSize + sizeDiff);
            base.ConstrainSize(ref size, new Size(0, m_listSymbols.Top - m_toolsSymbols.Top) + m_listSymbols.DesiredSize + sizeDiff);
            base.ConstrainSize(ref size, m_uiMain.DesiredSize + sizeDiff);
            base.ConstrainSize(ref size, new Size(0, m_listOverlaysSort.Top - m_toolsOverlaysSort.Top) + m_listOverlaysSort.DesiredSize + sizeDiff);
            DesiredSize = size;}

        /// <summary>
        /// Stores every tab change, so the next form opened, in this or any other cell, starts on
        /// that page.
        /// </summary>
        private void m_tabsetMain_SelectedIndexChanged(object sender, EventArgs e) {
            PageLastSelected = (CellFormPage)m_tabsetMain.SelectedIndex;
        }
    }
}
