/*
 * A tabbed property editor for a ChartCell, with six pages: colors, data, link-data-as, pieces,
 * panes and general settings. Plugin-framework properties (EditParent, Initialized, Plugin,
 * PluginContainer) and the EnableControls and UpdateData calls are forwarded to the child controls
 * on those pages. Undo records for clipped or moved items are routed to the pieces or panes grid
 * by the item type they carry. The last chosen tab is kept in a static field shared by every
 * instance, so the cell constructor reopens the editor on that tab.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Plugins;
using GALNENIA.Cells.Charts.Chart;

namespace A
{
	internal class OS : PluginUserControl, IObjectItemUndoParent
	{
		#region Selected Tab Page

		/// <summary>
		/// Static, so a tab chosen in any editor instance carries over to the next one built with a
		/// cell.
		/// </summary>
		private static SixWayOption _LastSelectedPage =
			SixWayOption.First;
		/// <summary>
		/// The cast treats the tab index as the enum's underlying value, so it depends on the order
		/// in which InitializeComponent adds the pages.
		/// </summary>
		internal SixWayOption SelectedPage
		{
			get { return (SixWayOption)pageTabs.SelectedIndex; }
			set { pageTabs.SelectedIndex = (int)value; }
		}
		private void OnPageTabsSelectedIndexChanged(object sender, EventArgs e)
		{
			// Records every tab change, including the one made when the cell constructor restores
			// the page.
			LastSelectedPage = (SixWayOption)pageTabs.SelectedIndex;
		}

		#endregion

		#region Parents

		/// <summary>
		/// Only the object type at index 0 is checked. ChartSymbol goes to the pieces grid and
		/// Overlay to the panes grid; any other type throws InvalidIndex.
		/// </summary>
		public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
		{
			Type itemType = undo.GetObjectType(0);
			if (itemType == typeof(ChartSymbol))
			{
				piecesGrid.UndoItemClip(bInsert, undo);
				return;
			}
			// ITEM CLIP = OVERLAY
			if (itemType == typeof(Overlay))
			{
				panesGrid.UndoItemClip(bInsert, undo);
				return;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}
		/// <summary>
		/// Uses the same routing as UndoItemClip, but reads the type from ItemType.
		/// </summary>
		public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
		{
			Type itemType = undo.ItemType;
			if (itemType == typeof(ChartSymbol))
			{
				piecesGrid.UndoItemMove(bRedo, undo);
				return;
			}
			// ITEM MOVE = OVERLAY
			if (itemType == typeof(Overlay))
			{
				panesGrid.UndoItemMove(bRedo, undo);
				return;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		#endregion

		#region Derived From PluginUserControl

		/// <summary>
		/// Overrides IUndoParent
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override IPluginEditParent EditParent
		{
			get
			{
				return base.EditParent;
			}
			set
			{
				base.EditParent = value;
				
				// Both grids take the edit parent as their undo parent, so their item edits are
				// recorded with the same host.
				piecesGrid.UndoParent = value;
				panesGrid.UndoParent = value;
			}
		}

		/// <summary>
		/// Overrides PluginUserControl
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool Initialized
		{
			get
			{
				return base.Initialized;
			}
			set
			{
				// Only the four settings controls get the flag; the grids do not.
				base.Initialized = value;
				
				((PluginUserControl)colorsSettings).Initialized = value;
				((PluginUserControl)dataSettings).Initialized = value;
				((PluginUserControl)linkDataAs).Initialized = value;
				generalSettings.Initialized = value;		
			}
		}
		/// <summary>
		/// Overrides PluginUserControl
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Plugin Plugin
		{
			set
			{
				// The base is set first, then the four settings controls, and then both grids are
				// bound to the new plugin through SetObject.
				base.Plugin = value;
				
				((PluginUserControl)colorsSettings).Plugin = value;
				((PluginUserControl)dataSettings).Plugin = value;
				((PluginUserControl)linkDataAs).Plugin = value;
				generalSettings.Plugin = value;
				
				// UPDATE THE BINDING TO THE SCRIPT
				piecesGrid.SetObject(value);
				panesGrid.SetObject(value);
			}
		}
			
		/// <summary>
		/// Overrides PluginUserControl
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[XmlIgnore]
		public override IPluginContainer PluginContainer
		{
			set
			{
				base.PluginContainer = value;
				
				((PluginUserControl)colorsSettings).PluginContainer = value;
				((PluginUserControl)dataSettings).PluginContainer = value;
				((PluginUserControl)linkDataAs).PluginContainer = value;
				generalSettings.PluginContainer = value;		
			}
		}

		#endregion

		#region Accessors

		/// <summary>
		/// Overrides PluginUserControl
		/// </summary>
		public override bool Sizable
		{
			// Always true, so the host may resize this control; UpdateDesiredSize supplies the
			// preferred size.
			get	{ return true; }
		}
		/// <summary>
		/// Overrides PluginUserControl
		/// </summary>
		public override void EnableControls()
		{
			((PluginUserControl)colorsSettings).EnableControls();
			((PluginUserControl)dataSettings).EnableControls();
			((PluginUserControl)linkDataAs).EnableControls();
			generalSettings.EnableControls();
			
			// The grids refresh their own controls after the settings controls have done so.
			piecesGrid.EnableControls();
			panesGrid.EnableControls();
		}
		
		/// <summary>
		/// The chart cell being edited
		/// </summary>
		public ChartCell Cell
		{
			// Null when the plugin is not a ChartCell.
			get { return Plugin as ChartCell; }
		}
		/// <summary>
		/// Overrides PluginUserControl
		/// </summary>
		/// <param name="bSave"></param>
		public override void UpdateData(bool bSave)
		{
			ChartCell cell = this.Cell;
			// With no ChartCell, nothing is loaded or saved, not even in the base.
			if (cell == null)
				return;

			base.UpdateData(bSave);
			
			((PluginUserControl)colorsSettings).UpdateData(bSave);
			((PluginUserControl)dataSettings).UpdateData(bSave);
			((PluginUserControl)linkDataAs).UpdateData(bSave);
			generalSettings.UpdateData(bSave);
			
			// Controls are re-enabled after every child has loaded or saved, and the size is
			// recomputed last because page contents may have changed.
			EnableControls();
			UpdateDesiredSize();
		}

		#endregion

		#region Size Displays

		protected static SixWayOption LastSelectedPage
		{
			get { return OS._LastSelectedPage; }
			set { OS._LastSelectedPage = value; }
		}

		// UPDATE SIZE OF WINDOW BASED ON CONTENTS
		private void UpdateDesiredSize()
		{
			// The chrome around a page is the client size minus the settings page's display area.
			// With the designer sizes, 350x353 minus 340x323 (the 342x327 page less its 0,2,2,2
			// padding) gives 10x30.
			Size Size		= ClientSize - settingsPage.DisplayRectangle.Size;
			Size SizeDesired= Size.Empty;
			// Starting from Size.Empty, each page's needed size plus the chrome is passed to
			// ConstrainSize, which updates SizeDesired by reference.
			base.ConstrainSize(ref SizeDesired, ((PluginUserControl)colorsSettings).DesiredSize + Size);
			base.ConstrainSize(ref SizeDesired, ((PluginUserControl)dataSettings).DesiredSize + Size);
			base.ConstrainSize(ref SizeDesired, ((PluginUserControl)linkDataAs).DesiredSize + Size);
			// Grid pages add the gap from the toolbar top to the grid top, 26 - 2 = 24 in the
			// designer, so the toolbar above the grid is counted.
			base.ConstrainSize(ref SizeDesired, new Size(0, piecesGrid.Top - pieceTools.Top) + ((CellGrid)piecesGrid).DesiredSize + Size);
			base.ConstrainSize(ref SizeDesired, new Size(0, panesGrid.Top - paneTools.Top) + ((CellGrid)panesGrid).DesiredSize + Size);
			base.ConstrainSize(ref SizeDesired, generalSettings.DesiredSize + Size);
			DesiredSize		= SizeDesired;
		}

		#endregion

		#region IDisposable

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region auto generated code

		private System.ComponentModel.IContainer components;
		private TabControl pageTabs;
		private TabPage colorsPage;
		private TabPage dataPage;
		private TabPage linkPage;
		private TabPage piecesPage;
		private TabPage panesPage;
		private TabPage settingsPage;
		private CellLinkDataAsSettings linkDataAs;
		private ChartDisplaySettings generalSettings;
		private ChartColorPropertyForm colorsSettings;
		private ChartCellPropertyListForm dataSettings;
		private IS piecesGrid;
		private ItemTools pieceTools;
		private ChartPropertyListForm panesGrid;
		private ItemTools paneTools;
		
		/// <summary>
		/// Names and default captions come from XT.A offsets; the cell constructor later replaces
		/// the tab captions with PropertyCaption values.
		/// </summary>
		private void InitializeComponent()
		{
			pageTabs = new TabControl();
			colorsPage = new TabPage();
			colorsSettings = new ChartColorPropertyForm();
			dataPage = new TabPage();
			dataSettings = new ChartCellPropertyListForm();
			linkPage = new TabPage();
			linkDataAs = new CellLinkDataAsSettings();
			piecesPage = new TabPage();
			piecesGrid = new IS();
			pieceTools = new ItemTools();
			panesPage = new TabPage();
			panesGrid = new ChartPropertyListForm();
			paneTools = new ItemTools();
			settingsPage = new TabPage();
			generalSettings = new ChartDisplaySettings();
			pageTabs.SuspendLayout();
			colorsPage.SuspendLayout();
			dataPage.SuspendLayout();
			linkPage.SuspendLayout();
			piecesPage.SuspendLayout();
			panesPage.SuspendLayout();
			settingsPage.SuspendLayout();
			base.SuspendLayout();
			pageTabs.Controls.Add(colorsPage);
			pageTabs.Controls.Add(dataPage);
			pageTabs.Controls.Add(linkPage);
			pageTabs.Controls.Add(piecesPage);
			pageTabs.Controls.Add(panesPage);
			pageTabs.Controls.Add(settingsPage);
			pageTabs.Dock = DockStyle.Fill;
			pageTabs.Location = new Point(0, 0);
			pageTabs.Margin = new Padding(0);
			pageTabs.Name = XT.A(1708);
			pageTabs.Padding = new Point(0, 0);
			pageTabs.SelectedIndex = 0;
			pageTabs.Size = new Size(350, 353);
			pageTabs.TabIndex = 0;
			pageTabs.SelectedIndexChanged += new EventHandler(OnPageTabsSelectedIndexChanged);
			colorsPage.BackColor = Color.Transparent;
			colorsPage.Controls.Add(colorsSettings);
			colorsPage.Location = new Point(4, 22);
			colorsPage.Name = XT.A(1729);
			colorsPage.Padding = new Padding(0, 2, 1, 2);
			colorsPage.Size = new Size(342, 327);
			colorsPage.TabIndex = 1;
			colorsPage.Text = XT.A(1750);
			colorsSettings.Dock = DockStyle.Fill;
			colorsSettings.Location = new Point(0, 2);
			colorsSettings.Name = XT.A(1763);
			colorsSettings.Size = new Size(341, 323);
			colorsSettings.TabIndex = 0;
			dataPage.BackColor = Color.Transparent;
			dataPage.Controls.Add(dataSettings);
			dataPage.Location = new Point(4, 22);
			dataPage.Name = XT.A(1790);
			dataPage.Padding = new Padding(0, 2, 1, 2);
			dataPage.Size = new Size(342, 327);
			dataPage.TabIndex = 2;
			dataPage.Text = XT.A(1807);
			dataSettings.BackColor = SystemColors.Control;
			dataSettings.Dock = DockStyle.Fill;
			dataSettings.Location = new Point(0, 2);
			dataSettings.Name = XT.A(1816);
			dataSettings.Size = new Size(341, 323);
			dataSettings.TabIndex = 0;
			linkPage.BackColor = Color.Transparent;
			linkPage.Controls.Add(linkDataAs);
			linkPage.Location = new Point(4, 22);
			linkPage.Name = XT.A(1841);
			linkPage.Padding = new Padding(0, 2, 2, 2);
			linkPage.Size = new Size(342, 327);
			linkPage.TabIndex = 3;
			linkPage.Text = XT.A(1862);
			linkDataAs.BackColor = SystemColors.Control;
			linkDataAs.Dock = DockStyle.Fill;
			linkDataAs.Location = new Point(0, 2);
			linkDataAs.Name = XT.A(1887);
			linkDataAs.Size = new Size(340, 323);
			linkDataAs.TabIndex = 0;
			piecesPage.BackColor = Color.Transparent;
			piecesPage.Controls.Add(piecesGrid);
			piecesPage.Controls.Add(pieceTools);
			piecesPage.Location = new Point(4, 22);
			piecesPage.Name = XT.A(1916);
			piecesPage.Size = new Size(342, 327);
			piecesPage.TabIndex = 5;
			piecesPage.Text = XT.A(1935);
			piecesGrid.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
			piecesGrid.AutoScrollMinSize = new Size(0, 19);
			piecesGrid.BorderStyle = BorderStyle.Fixed3D;
			piecesGrid.Font = new Font(XT.A(1946), 8.25f);
			piecesGrid.Location = new Point(0, 26);
			piecesGrid.Name = XT.A(1987);
			piecesGrid.ShowSelection = true;
			piecesGrid.Size = new Size(341, 298);
			piecesGrid.TabIndex = 1;
			pieceTools.Dock = DockStyle.None;
			pieceTools.GripMargin = new Padding(0);
			pieceTools.GripStyle = ToolStripGripStyle.Hidden;
			pieceTools.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			pieceTools.Location = new Point(0, 2);
			pieceTools.Name = XT.A(2004);
			pieceTools.TabIndex = 0;
			pieceTools.TabStop = true;
			panesPage.BackColor = Color.Transparent;
			panesPage.Controls.Add(panesGrid);
			panesPage.Controls.Add(paneTools);
			panesPage.Location = new Point(4, 22);
			panesPage.Name = XT.A(2023);
			panesPage.Size = new Size(342, 327);
			panesPage.TabIndex = 5;
			panesPage.Text = XT.A(2042);
			panesGrid.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
			panesGrid.AutoScrollMinSize = new Size(0, 19);
			panesGrid.BorderStyle = BorderStyle.Fixed3D;
			panesGrid.Font = new Font(XT.A(1946), 8.25f);
			panesGrid.Location = new Point(0, 26);
			panesGrid.Name = XT.A(2053);
			panesGrid.ShowSelection = true;
			panesGrid.Size = new Size(341, 298);
			panesGrid.TabIndex = 1;
			paneTools.Dock = DockStyle.None;
			paneTools.GripMargin = new Padding(0);
			paneTools.GripStyle = ToolStripGripStyle.Hidden;
			paneTools.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			paneTools.Location = new Point(0, 2);
			paneTools.Name = XT.A(2070);
			paneTools.TabIndex = 0;
			paneTools.TabStop = true;
			settingsPage.BackColor = Color.Transparent;
			settingsPage.Controls.Add(generalSettings);
			settingsPage.Location = new Point(4, 22);
			settingsPage.Name = XT.A(2089);
			settingsPage.Padding = new Padding(0, 2, 2, 2);
			settingsPage.Size = new Size(342, 327);
			settingsPage.TabIndex = 6;
			settingsPage.Text = XT.A(2114);
			generalSettings.BackColor = SystemColors.Control;
			generalSettings.Dock = DockStyle.Fill;
			generalSettings.Location = new Point(0, 2);
			generalSettings.Name = XT.A(2131);
			generalSettings.Size = new Size(340, 323);
			generalSettings.TabIndex = 0;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Control;
			base.Controls.Add(pageTabs);
			MinimumSize = new Size(200, 50);
			base.Name = XT.A(2148);
			base.Size = new Size(350, 353);
			pageTabs.ResumeLayout(false);
			colorsPage.ResumeLayout(false);
			dataPage.ResumeLayout(false);
			linkPage.ResumeLayout(false);
			piecesPage.ResumeLayout(false);
			piecesPage.PerformLayout();
			panesPage.ResumeLayout(false);
			panesPage.PerformLayout();
			settingsPage.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the layout only, with no captions, toolbar wiring or page restore.
		/// </summary>
		public OS() : base()
		{
			SuspendLayout();
			InitializeComponent();
			ResumeLayout(true);
		}
		public OS(ChartCell cell) : base()
		{
			SuspendLayout();
			InitializeComponent();
			colorsPage.Text			= PropertyCaption.Colors;
			dataPage.Text		= PropertyCaption.Data;
			linkPage.Text		= PropertyCaption.LinkDataAs;
			piecesPage.Text		= PropertyCaption.Pages;
			
			// Each grid and its toolbar are linked both ways before the last page is restored.
			piecesGrid.ItemTools	= pieceTools;
			pieceTools.MinimumItems	= 1;
			pieceTools.ToolsParent	= piecesGrid;
			panesPage.Text		= PropertyCaption.Panes;
			
			panesGrid.ItemTools		= paneTools;
			paneTools.MinimumItems	= 1;
			paneTools.ToolsParent	= panesGrid;
			settingsPage.Text			= PropertyCaption.Settings;
			// Runs after InitializeComponent has set index 0, so a remembered tab replaces the
			// default.
			SelectedPage	= OS.LastSelectedPage;
			ResumeLayout(true);
		}

		#endregion
	}
}
