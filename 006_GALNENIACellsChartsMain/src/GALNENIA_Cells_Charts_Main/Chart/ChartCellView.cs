using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using GALNENIA.Cells.Charts.Chart;
using System.Xml.Serialization;
namespace GALNENIA.Cells.Charts.Chart
{
	internal class ChartCellView : CellView, IMessageHandler, IScrollContainer, IChartCellView
	{
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem pageMenu;
		private ToolStripMenuItem nextPageMenuItem;
		private ToolStripMenuItem prevPageMenuItem;
		private ChartViewContent cellContent = new ChartViewContent();
		private ChartContentView m_View;
		public ChartCellView()
		{
			base.SuspendLayout();
			this.InitializeContent();
			base.ResumeLayout(false);
		}
		public ChartCellView(ICellView cellView)
		{
			base.SuspendLayout();
			this.InitializeCellView(cellView);
			this.InitializeContent();
			base.ResumeLayout(false);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pageMenu = new ToolStripMenuItem();
			this.nextPageMenuItem = new ToolStripMenuItem();
			this.prevPageMenuItem = new ToolStripMenuItem();
			this.pageMenu.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.nextPageMenuItem,
				this.prevPageMenuItem
			});
			this.pageMenu.ImageTransparentColor = SystemColors.ActiveBorder;
			this.pageMenu.Name = "pageMenu";
			this.pageMenu.Size = new Size(32, 19);
			this.pageMenu.Text = "&Page";
			this.nextPageMenuItem.Name = "nextPageMenuItem";
			this.nextPageMenuItem.ShortcutKeys = Keys.F9;
			this.nextPageMenuItem.Size = new Size(206, 22);
			this.nextPageMenuItem.Text = "&Next";
			this.nextPageMenuItem.Click += new EventHandler(this.NextPage);
			this.prevPageMenuItem.Name = "prevPageMenuItem";
			this.prevPageMenuItem.ShortcutKeys = (Keys.F9 | Keys.Shift);
			this.prevPageMenuItem.Size = new Size(206, 22);
			this.prevPageMenuItem.Text = "&Previous";
			this.prevPageMenuItem.Click += new EventHandler(this.PrevPage);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
		}
		public override void EndDraw()
		{
			if (base.CanDraw)
			{
				base.EndDraw();
				this.cellContent.InvalidateContainedView();
			}
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		public MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			if (code != MessageCode.UpdateUI)
			{
				return this.cellContent.OnMessage(code, m);
			}
			if (this.m_View != null)
			{
				this.m_View.ForceRedraw();
			}
			return null;
		}
		private void InitializeContent()
		{
			base.SuspendLayout();
			this.InitializeComponent();
			this.m_View = new ChartContentView(this);
			this.cellContent.SuspendLayout();
			this.cellContent.AllowScroll = false;
			this.cellContent.Location = new Point(0, 0);
			this.cellContent.Margin = new Padding(0);
			this.cellContent.Name = "chartViewContent";
			this.cellContent.ScrollContainer = this;
			this.cellContent.Size = new Size(177, 161);
			this.cellContent.TabIndex = 0;
			this.cellContent.TabStop = true;
			this.cellContent.Text = Resources.sChartCellView;
			this.cellContent.CView = this;
			CellViewHost cellView2 = base.ViewHost;
			cellView2.SuspendLayout();
			cellView2.HScrollPositionChanged += new ScrollEventHandler(this.OnHScrollPositionChanged);
			cellView2.VScrollPositionChanged += new ScrollEventHandler(this.OnVScrollPositionChanged);
			base.Name = "ChartCellView";
			base.Size = new Size(200, 200);
			base.ContentControl = this.cellContent;
			cellView2.ResumeLayout(false);
			this.cellContent.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		private void InitializeCellView(ICellView cellView)
		{
			if (cellView.GetControlAt(0) == null)
			{
				ExtendedNonclientToolStrip extendedNonclientToolStrip = new ExtendedNonclientToolStrip();
				extendedNonclientToolStrip.GripStyle = ToolStripGripStyle.Hidden;
				extendedNonclientToolStrip.Cell = this;
				extendedNonclientToolStrip.Name = "dataSourceStrip";
				extendedNonclientToolStrip.Size = new Size(357, 25);
				extendedNonclientToolStrip.TabIndex = 0;
				extendedNonclientToolStrip.TabStop = true;
				extendedNonclientToolStrip.Text = Resources.sChartDataTools;
				extendedNonclientToolStrip.Visible = true;
				cellView.AddControlAt(0, extendedNonclientToolStrip);
			}
			this.CView = cellView;
		}
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), XmlIgnore]
		public Size CustomScrollArea
		{
			get
			{
				CellViewHost cView = base.ViewHost;
				return cView.CustomScrollArea;
			}
			set
			{
				CellViewHost cView = base.ViewHost;
				cView.CustomScrollArea = value;
			}
		}
		public HScrollBar HScrollBar
		{
			get
			{
				CellViewHost cView = base.ViewHost;
				return cView.HScrollBar;
			}
		}
		public bool UpdateScrollBars()
		{
			CellViewHost cView = base.ViewHost;
			return cView.UpdateScrollBars();
		}
		public VScrollBar VScrollBar
		{
			get
			{
				CellViewHost cView = base.ViewHost;
				return cView.VScrollBar;
			}
		}
		public override void ForEachSymbolPage(Action<ISymbolPage> p)
		{
			ChartCell cell = this.cellContent.CCell;
			if (cell == null)
			{
				return;
			}
			PSList<ChartSymbolPage> chartSymbolPages = cell.ChartSymbolPages;
			if (chartSymbolPages == null)
			{
				return;
			}
			int count = chartSymbolPages.Count;
			for (int i = 0; i < count; i++)
			{
				ChartSymbolPage arg = chartSymbolPages[i];
				p(arg);
			}
		}
		[System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), XmlIgnore]
		public override ISymbolPage SelectedSymbolPage
		{
			get
			{
				ChartCell cell = this.cellContent.CCell;
				if (cell != null)
				{
					return cell.SelectedPage;
				}
				return null;
			}
			set
			{
				ChartCell cell = this.cellContent.CCell;
				if (cell == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
				}
				cell.SelectedPage = (value as ChartSymbolPage);
			}
		}
		public void OnCellParseCompose()
		{
		}
		public void OnCellParseQueryFormat()
		{
		}
		public bool OnCellParseReadFormat(object context)
		{
			if (this.cellContent != null && this.DesignMode)
			{
				this.cellContent.InnerCellParseReadFormat(false);
				return true;
			}
			return false;
		}
		public bool OnCellParseSelect()
		{
			if (this.cellContent != null && this.DesignMode)
			{
				this.cellContent.InnerCellParseReadFormat(false);
				return true;
			}
			return false;
		}
		private void UpdateMenuItemsText()
		{
			PSSDK.InitializeToolStripItem(this.pageMenu, string.Empty);
			PSSDK.InitializeToolStripItem(this.nextPageMenuItem, Resources.sNextPageTip);
			PSSDK.InitializeToolStripItem(this.prevPageMenuItem, Resources.sPreviousPageTip);
		}
		private void UpdateSettingsMenu(bool bSelected)
		{
			this.pageMenu.Visible = bSelected;
			if (bSelected)
			{
				SymbolPageHost cell = base.PageHost;
				this.nextPageMenuItem.Enabled = cell.CanAdvanceSymbolPage(true);
				this.prevPageMenuItem.Enabled = cell.CanAdvanceToPreviousSymbolPage(true);
				return;
			}
			this.nextPageMenuItem.Enabled = false;
			this.prevPageMenuItem.Enabled = false;
		}
		private void OnSelectionChange()
		{
			this.UpdateSettingsMenu(true);
		}
		internal ExtendedNonclientToolStrip ExtendedNonclientToolStrip
		{
			get
			{
				return base.ExtendedNonclientToolStrip(0) as ExtendedNonclientToolStrip;
			}
		}
		public CydaRo.Controls.ToolStripSettings DataToolStripSettings
		{
			get
			{
				return base.GetToolStripSettings(0, true);
			}
			set
			{
				base.SetToolStripSettings(0, value);
			}
		}
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), XmlIgnore]
		public IDataLink DataSource
		{
			get
			{
				ExtendedNonclientToolStrip extendedNonclientToolStrip = this.ExtendedNonclientToolStrip;
				if (extendedNonclientToolStrip != null)
				{
					return extendedNonclientToolStrip.DataSource;
				}
				return null;
			}
			set
			{
				ExtendedNonclientToolStrip extendedNonclientToolStrip = this.ExtendedNonclientToolStrip;
				if (extendedNonclientToolStrip != null)
				{
					extendedNonclientToolStrip.DataSource = value;
					return;
				}
				throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
			}
		}
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), XmlIgnore]
		public override Color BackColor
		{
			get
			{
				ChartCell cell = this.cellContent.CCell;
				if (cell != null)
				{
					return cell.BackColor;
				}
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), XmlIgnore]
		public override CellPlugin Cell
		{
			get
			{
				return this.cellContent.CCell;
			}
			set
			{
				this.cellContent.CCell = (value as ChartCell);
				base.UpdateSettingsMenu();
			}
		}
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), XmlIgnore]
		public override Color ForeColor
		{
			get
			{
				ChartCell cell = this.cellContent.CCell;
				if (cell != null)
				{
					return cell.TextColor;
				}
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), XmlIgnore]
		public DataLinkManager LinkManager
		{
			get
			{
				ExtendedNonclientToolStrip extendedNonclientToolStrip = this.ExtendedNonclientToolStrip;
				if (extendedNonclientToolStrip != null)
				{
					return extendedNonclientToolStrip.LinkManager;
				}
				return null;
			}
			set
			{
				ExtendedNonclientToolStrip extendedNonclientToolStrip = this.ExtendedNonclientToolStrip;
				if (extendedNonclientToolStrip != null)
				{
					extendedNonclientToolStrip.LinkManager = value;
					return;
				}
				throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);
			}
		}
		public override MenuStrip MenuStrip
		{
			get
			{
				MenuStrip menuStrip = new MenuStrip();
				this.OnSelectionChange();
				menuStrip.Items.AddRange(new ToolStripItem[]
				{
					this.pageMenu
				});
				return menuStrip;
			}
		}
		public Tracker Tracker
		{
			get
			{
				return this.cellContent.CellTracker;
			}
		}
		private void OnHScrollPositionChanged(object sender, ScrollEventArgs e)
		{
			this.cellContent.OnHScrollPositionChanged(e);
		}
		private void OnVScrollPositionChanged(object sender, ScrollEventArgs e)
		{
			this.cellContent.OnVScrollPositionChanged(e);
		}
		public void InvalidateContainedView(object content)
		{
			this.m_View.InvalidateContent(content);
			base.RefreshingView = true;
		}
		public void ForceRedraw()
		{
			this.m_View.ForceRedraw();
		}
		public override void InvalidateCell(bool bUpdate)
		{
			this.cellContent.InvalidateCell(bUpdate);
		}
		protected void ForceTrackerRefresh()
		{
			Tracker tracker = this.Tracker;
			if (tracker != null)
			{
				IDisplayInfo displayInfo = tracker.DisplayInfo;
				if (displayInfo != null)
				{
					displayInfo.RefreshValues();
				}
			}
		}
		public override void UpdateCell()
		{
			base.UpdateCell();
			this.ForceTrackerRefresh();
			ChartCell chartCell = this.Cell as ChartCell;
			if (chartCell != null)
			{
				chartCell.UpdateBaseDataLink();
			}
		}
		public void RefreshDataSource()
		{
			if (this.Cell != null && this.cellContent != null)
			{
				this.cellContent.FullRefreshCCollections();
			}
		}
		public void OnCellFocus()
		{
			if (base.Parent != null)
			{
				this.cellContent.ActivateContent(false);
			}
		}
		string IChartCellView.Name
		{
			get
			{
				return base.Name;
			}
		}
	}
}
