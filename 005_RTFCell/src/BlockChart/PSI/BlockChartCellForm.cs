/*
 * Edits a block-chart cell plugin through six tab pages, each hosting one sub-editor. Setting
 * Plugin, PluginContainer, Initialized or EditParent passes the value on to the sub-editors that
 * take it. UpdateData loads or saves the sub-editors, refreshes enabled state, then computes a
 * desired size that fits every page. Clip and move undo requests go to the overlay or sections
 * list according to item type. The selected tab is kept in a static field, so a form built with
 * the cell constructor opens on the last tab chosen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALNENIA.Cells.Boxes.BlockChart;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;
using CydaRo.Client;
using CydaRo.SDK.Plugins;


namespace A
{
	internal class BlockChartCellForm : PluginUserControl, CydaRo.SDK.Undo.IObjectItemUndoParent
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl _tabControl;
		private System.Windows.Forms.TabPage _pageColors;
		private System.Windows.Forms.TabPage _pageData;
		private System.Windows.Forms.TabPage _pageLinkDataAs;
		private System.Windows.Forms.TabPage _pageOverlays;
		private System.Windows.Forms.TabPage _pageSections;
		private System.Windows.Forms.TabPage _pageSettings;
		private GALNENIA.Cells.Boxes.BlockChart.PropertyForm _colorList;
		private CellDataSettings _cellDataSettings;
		private CellLinkDataAsSettings _cellLinkDataAsSettings;
		private OverlayList _overlayList;
		private ItemTools _overlayTools;
		private A.SymbolSectionsList _sectionsList;
		private ItemTools _sectionsTools;
		private A.BlockChartCellControl _reportTemplateControl;
        //**********************************************
        public BlockChartCellForm()
            : base()
		{
			// Layout is suspended while the child controls are built, and one layout pass runs at
			// the end.
			this.SuspendLayout();
			InitializeComponent();
            this.ResumeLayout(true);
        }
		//**********************************************
        public BlockChartCellForm(GALNENIA.Cells.Boxes.BlockChart.BlockChartCell cell)
            : base()
		{
			this.SuspendLayout();
			InitializeComponent();
			// These captions replace the literal tab texts that InitializeComponent just assigned.
			_pageColors.Text=CydaRo.SDK.PropertyCaption.Colors;
			_pageData.Text=CydaRo.SDK.PropertyCaption.Data;
			_pageLinkDataAs.Text=CydaRo.SDK.PropertyCaption.LinkDataAs;
			_pageOverlays.Text=CydaRo.SDK.PropertyCaption.Overlays;
			// The list and its toolbar are linked in both directions so toolbar commands act on
			// this list.
			this._overlayList.ItemTools=_overlayTools;
			_overlayTools.ToolsParent = (IItemToolsParent)_overlayList;
			_pageSections.Text=CydaRo.SDK.PropertyCaption.Pages;
			this._sectionsList.ItemTools=_sectionsTools;
			// Only the sections toolbar is given a minimum item count; the overlay toolbar keeps
			// the ItemTools default.
			_sectionsTools.MinimumItems=1;
			_sectionsTools.ToolsParent = (IItemToolsParent)_sectionsList;
			_pageSettings.Text=CydaRo.SDK.PropertyCaption.Settings;
			// Restores the tab last selected in any instance; a change of index here raises
			// SelectedIndexChanged, which stores the same value back.
			Index=SavedPageIndex;
			this.ResumeLayout(true);
		}
		//**********************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
		//**********************************************
        private void InitializeComponent()
        {
            this._tabControl = new System.Windows.Forms.TabControl();
            this._pageColors = new System.Windows.Forms.TabPage();
            this._colorList = new GALNENIA.Cells.Boxes.BlockChart.PropertyForm();
            this._pageData = new System.Windows.Forms.TabPage();
            this._cellDataSettings = new CellDataSettings();
            this._pageLinkDataAs = new System.Windows.Forms.TabPage();
            this._cellLinkDataAsSettings = new CellLinkDataAsSettings();
            this._pageOverlays = new System.Windows.Forms.TabPage();
            this._overlayList = new OverlayList();
            this._overlayTools = new ItemTools();
            this._pageSections = new System.Windows.Forms.TabPage();
            this._sectionsList = new A.SymbolSectionsList();
            this._sectionsTools = new ItemTools();
            this._pageSettings = new System.Windows.Forms.TabPage();
            this._reportTemplateControl = new A.BlockChartCellControl();
            _tabControl.SuspendLayout();
            this._pageColors.SuspendLayout();
            this._pageData.SuspendLayout();
            this._pageLinkDataAs.SuspendLayout();
            this._pageOverlays.SuspendLayout();
            this._pageSections.SuspendLayout();
            this._pageSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            _tabControl.Controls.Add(this._pageColors);
            _tabControl.Controls.Add(this._pageData);
            _tabControl.Controls.Add(this._pageLinkDataAs);
            _tabControl.Controls.Add(this._pageOverlays);
            _tabControl.Controls.Add(this._pageSections);
            _tabControl.Controls.Add(this._pageSettings);
            _tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _tabControl.Location = new System.Drawing.Point(0, 0);
            _tabControl.Margin = new System.Windows.Forms.Padding(0);
            _tabControl.Name = "_tabControl";
            _tabControl.Padding = new System.Drawing.Point(0, 0);
            _tabControl.SelectedIndex = 0;
            _tabControl.Size = new System.Drawing.Size(400, 353);
            _tabControl.TabIndex = 0;
            this._tabControl.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
            // 
            // _pageColors
            // 
            this._pageColors.BackColor = System.Drawing.Color.Transparent;
            this._pageColors.Controls.Add(this._colorList);
            this._pageColors.Location = new System.Drawing.Point(4, 22);
            this._pageColors.Name = "_pageColors";
            this._pageColors.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this._pageColors.Size = new System.Drawing.Size(392, 327);
            this._pageColors.TabIndex = 0;
            this._pageColors.Text = "Colors";
            // 
            // _colorList
            // 
            this._colorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._colorList.Location = new System.Drawing.Point(0, 2);
            this._colorList.Name = "_colorList";
            this._colorList.Size = new System.Drawing.Size(391, 323);
            this._colorList.TabIndex = 1;
            // 
            // _pageData
            // 
            this._pageData.BackColor = System.Drawing.Color.Transparent;
            this._pageData.Controls.Add(this._cellDataSettings);
            this._pageData.Location = new System.Drawing.Point(4, 22);
            this._pageData.Name = "a";
            this._pageData.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this._pageData.Size = new System.Drawing.Size(392, 327);
            this._pageData.TabIndex = 1;
            this._pageData.Text = "Data";
            // 
            // _cellDataSettings
            // 
            this._cellDataSettings.BackColor = System.Drawing.SystemColors.Control;
            this._cellDataSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cellDataSettings.Location = new System.Drawing.Point(0, 2);
            this._cellDataSettings.Name = "_cellDataSettings";
            this._cellDataSettings.Size = new System.Drawing.Size(391, 323);
            this._cellDataSettings.TabIndex = 0;
            // 
            // _pageLinkDataAs
            // 
            this._pageLinkDataAs.BackColor = System.Drawing.Color.Transparent;
            this._pageLinkDataAs.Controls.Add(this._cellLinkDataAsSettings);
            this._pageLinkDataAs.Location = new System.Drawing.Point(4, 22);
            this._pageLinkDataAs.Name = "b";
            this._pageLinkDataAs.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this._pageLinkDataAs.Size = new System.Drawing.Size(392, 327);
            this._pageLinkDataAs.TabIndex = 2;
            this._pageLinkDataAs.Text = "Link Data As";
            // 
            // _cellLinkDataAsSettings
            // 
            this._cellLinkDataAsSettings.BackColor = System.Drawing.SystemColors.Control;
            this._cellLinkDataAsSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cellLinkDataAsSettings.Location = new System.Drawing.Point(0, 2);
            this._cellLinkDataAsSettings.Name = "_cellLinkDataAsSettings";
            this._cellLinkDataAsSettings.Size = new System.Drawing.Size(390, 323);
            this._cellLinkDataAsSettings.TabIndex = 0;
            // 
            // _pageOverlays
            // 
            this._pageOverlays.BackColor = System.Drawing.Color.Transparent;
            this._pageOverlays.Controls.Add(this._overlayList);
            this._pageOverlays.Controls.Add(this._overlayTools);
            this._pageOverlays.Location = new System.Drawing.Point(4, 22);
            this._pageOverlays.Name = "c";
            this._pageOverlays.Size = new System.Drawing.Size(392, 327);
            this._pageOverlays.TabIndex = 3;
            this._pageOverlays.Text = "Overlays";
            // 
            // _overlayList
            // 
            this._overlayList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._overlayList.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this._overlayList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._overlayList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._overlayList.Location = new System.Drawing.Point(0, 26);
            this._overlayList.Name = "_overlayList";
            this._overlayList.ShowSelection = true;
            this._overlayList.Size = new System.Drawing.Size(391, 298);
            this._overlayList.TabIndex = 3;
            // 
            // _overlayTools
            // 
            this._overlayTools.Dock = System.Windows.Forms.DockStyle.None;
            this._overlayTools.GripMargin = new System.Windows.Forms.Padding(0);
            this._overlayTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._overlayTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._overlayTools.Location = new System.Drawing.Point(0, 2);
            this._overlayTools.Name = "_overlayTools";
            this._overlayTools.TabIndex = 2;
            this._overlayTools.TabStop = true;
            // 
            // _pageSections
            // 
            this._pageSections.BackColor = System.Drawing.Color.Transparent;
            this._pageSections.Controls.Add(this._sectionsList);
            this._pageSections.Controls.Add(this._sectionsTools);
            this._pageSections.Location = new System.Drawing.Point(4, 22);
            this._pageSections.Name = "d";
            this._pageSections.Size = new System.Drawing.Size(392, 327);
            this._pageSections.TabIndex = 4;
            this._pageSections.Text = "Pages";
            // 
            // _sectionsList
            // 
            this._sectionsList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._sectionsList.AutoScrollMinSize = new System.Drawing.Size(0, 19);
            this._sectionsList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._sectionsList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._sectionsList.Location = new System.Drawing.Point(0, 26);
            this._sectionsList.Name = "_sectionsList";
            this._sectionsList.ShowSelection = true;
            this._sectionsList.Size = new System.Drawing.Size(391, 298);
            this._sectionsList.TabIndex = 3;
            // 
            // _sectionsTools
            // 
            this._sectionsTools.Dock = System.Windows.Forms.DockStyle.None;
            this._sectionsTools.GripMargin = new System.Windows.Forms.Padding(0);
            this._sectionsTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._sectionsTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._sectionsTools.Location = new System.Drawing.Point(0, 2);
            this._sectionsTools.Name = "_sectionsTools";
            this._sectionsTools.TabIndex = 2;
            this._sectionsTools.TabStop = true;
            // 
            // _pageSettings
            // 
            this._pageSettings.BackColor = System.Drawing.Color.Transparent;
            this._pageSettings.Controls.Add(this._reportTemplateControl);
            this._pageSettings.Location = new System.Drawing.Point(4, 22);
            this._pageSettings.Name = "e";
            this._pageSettings.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this._pageSettings.Size = new System.Drawing.Size(392, 327);
            this._pageSettings.TabIndex = 5;
            this._pageSettings.Text = "Settings";
            // 
            // _reportTemplateControl
            // 
            this._reportTemplateControl.BackColor = System.Drawing.SystemColors.Control;
            this._reportTemplateControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._reportTemplateControl.Location = new System.Drawing.Point(0, 2);
            this._reportTemplateControl.Name = "_reportTemplateControl";
            this._reportTemplateControl.Size = new System.Drawing.Size(390, 323);
            this._reportTemplateControl.TabIndex = 0;
            // 
            // BlockChartCellUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_tabControl);
            this.MinimumSize = new System.Drawing.Size(200, 50);
            this.Name = "BlockChartCellUserControl";
            this.Size = new System.Drawing.Size(400, 353);
            _tabControl.ResumeLayout(false);
            this._pageColors.ResumeLayout(false);
            this._pageData.ResumeLayout(false);
            this._pageLinkDataAs.ResumeLayout(false);
            this._pageOverlays.ResumeLayout(false);
            this._pageOverlays.PerformLayout();
            this._pageSections.ResumeLayout(false);
            this._pageSections.PerformLayout();
            this._pageSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		//**********************************************
		private static CellFormPage sm_iPageIndex = CellFormPage.F;
		//**********************************************
		public void UndoItemClip(bool bInsert,CydaRo.SDK.Undo.ObjectItemClipUndo undo)
    	{
			// Only the first item's type picks the target list, so every item in one clip undo is
			// sent to the same list.
			System.Type itemType=undo.GetObjectType(0);
			// Any type other than Overlay or SymbolSectionsPage throws NotImplemented.
			if(itemType==typeof(CydaRo.SDK.Plugins.Overlay))
				this._overlayList.UndoItemClip(bInsert,undo);
			else if(itemType==typeof(CydaRo.Client.Plugins.SymbolSectionsPage))
				this._sectionsList.UndoItemClip(bInsert,undo);
			else
				throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotImplemented);
		}
		//**********************************************
		public void UndoItemMove(bool bRedo,CydaRo.SDK.Undo.ObjectItemMoveUndo undo)
    	{
			// A move undo carries one ItemType for all of its items.
			System.Type itemType=undo.ItemType;
			if(itemType==typeof(CydaRo.SDK.Plugins.Overlay))
				this._overlayList.UndoItemMove(bRedo,undo);
			else if(itemType==typeof(CydaRo.Client.Plugins.SymbolSectionsPage))
				this._sectionsList.UndoItemMove(bRedo,undo);
			else
				throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotImplemented);
		}
		//**********************************************
		internal CellFormPage Index
    	{
    		get
    		{
    			// The enum is cast straight to and from the tab position, so CellFormPage values
    			// must follow the order pages were added: Colors 0, Data 1, LinkDataAs 2, Overlays
    			// 3, Sections 4, Settings 5.
    			return (CellFormPage)_tabControl.SelectedIndex;
    		}
    		set
    		{
				_tabControl.SelectedIndex=(int)value;
    		}
    	}
    	//**********************************************
    	public GALNENIA.Cells.Boxes.BlockChart.BlockChartCell BlockChartCell
		{
    		get
    		{
				// Null when no plugin is set or it is not a BlockChartCell; UpdateData then does
				// nothing.
				return Plugin as GALNENIA.Cells.Boxes.BlockChart.BlockChartCell;
    		}
    	}
		//**********************************************
    	protected static CellFormPage SavedPageIndex
    	{
    		get
    		{
    			return sm_iPageIndex;
    		}
    		set
    		{
    			sm_iPageIndex=value;
    		}
    	}
    	//**********************************************
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override CydaRo.SDK.Controls.IPluginEditParent EditParent
		{
			get
			{
				return base.EditParent;
			}
			set
			{
				// Both lists receive the parent as their undo parent; a non-null value that does
				// not implement IUndoParent throws InvalidCastException here.
				base.EditParent = value;
				_overlayList.UndoParent = (IUndoParent)value;
				_sectionsList.UndoParent = (IUndoParent)value;
			}
		}
		//**********************************************
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Initialized
		{
			get
			{
            	return base.Initialized;
            }
            set
            {
                // The overlay and sections lists are not given this flag.
                base.Initialized=value;
                _colorList.Initialized=value;
				_cellDataSettings.Initialized=value;
				_cellLinkDataAsSettings.Initialized=value;
				this._reportTemplateControl.Initialized=value;
        	}
		}
		//**********************************************
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Plugin Plugin
		{
			set
			{
				// The base is set first; the overlay and sections lists take the plugin through
				// SetObject instead of a Plugin property.
				base.Plugin = value;
                _colorList.Plugin=value;
				_cellDataSettings.Plugin=value;
				_cellLinkDataAsSettings.Plugin=value;
				_overlayList.SetObject(value);
				_sectionsList.SetObject(value);
				this._reportTemplateControl.Plugin=value;
			}
		}
		//**********************************************
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override IPluginContainer PluginContainer
		{
			set
			{
				base.PluginContainer = value;
                // The overlay and sections lists do not receive the container.
                _colorList.PluginContainer=(value);
				_cellDataSettings.PluginContainer=(value);
				_cellLinkDataAsSettings.PluginContainer=(value);
				this._reportTemplateControl.PluginContainer=(value);
			}
		}
		//**********************************************
		public override bool Sizable
    	{
    		get
    		{
    			// Tells the host that this editor may be resized.
    			return true;
    		}
    	}
    	//**********************************************
		public override void EnableControls()
		{
			base.EnableControls();
			_colorList.EnableControls();
			_cellDataSettings.EnableControls();
			_cellLinkDataAsSettings.EnableControls();
			_overlayList.EnableControls();
			_sectionsList.EnableControls();
			this._reportTemplateControl.EnableControls();
		}
    	//**********************************************
		private void SelectedIndexChanged(object sender,EventArgs e)
		{
            // Keeps the choice in the static field that the cell constructor reads.
            SavedPageIndex=(CellFormPage) _tabControl.SelectedIndex;
        }
		//**********************************************
		public override void UpdateData(bool bSave)
		{
            BlockChartCell cell=BlockChartCell;
            // With no block-chart cell, nothing is loaded or saved and the enabled state and
            // desired size are left unchanged.
            if(cell!=null)
            {
	       		base.UpdateData(bSave);
                _colorList.UpdateData(bSave);
				_cellDataSettings.UpdateData(bSave);
				_cellLinkDataAsSettings.UpdateData(bSave);
				this._reportTemplateControl.UpdateData(bSave);
	            // Enabled state and size are recomputed after the data transfer, because both may
	            // depend on the values just loaded.
	            EnableControls();
	           UpdateDesiredSize();
	        }
        }
        //**********************************************
        private void UpdateDesiredSize()
        {
            // The space outside a page's content area, which is the tab strip plus padding. With
            // the designer sizes, the control is 400x353 and the display rectangle is 392x327
            // minus padding (0,2,2,2), or 390x323, so border is 10x30.
            Size border=this.ClientSize-this._pageSettings.DisplayRectangle.Size;
			Size m=Size.Empty;
            // Starting from Size.Empty, each ConstrainSize call folds one page's required size,
            // plus the border, into m.
            base.ConstrainSize(ref m,this._colorList.DesiredSize+border);
            base.ConstrainSize(ref m,this._cellDataSettings.DesiredSize+border);
            base.ConstrainSize(ref m,this._cellLinkDataAsSettings.DesiredSize+border);
            // On the list pages, the distance from the toolbar top to the list top (26-2=24 at
            // design size) is added so the toolbar row is counted.
            base.ConstrainSize(ref m,new Size(0,this._overlayList.Top-this._overlayTools.Top)+this._overlayList.DesiredSize+border);
            base.ConstrainSize(ref m,new Size(0,this._sectionsList.Top-_sectionsTools.Top)+this._sectionsList.DesiredSize+border);
            base.ConstrainSize(ref m,this._reportTemplateControl.DesiredSize+border);
            DesiredSize=m;
        }
	}
}
