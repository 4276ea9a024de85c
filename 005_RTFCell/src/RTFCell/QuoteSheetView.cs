namespace A
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CydaRo.Client;
    using CydaRo.Client.Plugins;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Messages;
    using GALNENIA.Cells.Boxes;
    using GALNENIA.Cells.Boxes.QuoteSheet;

    internal class QuoteSheetView : ExtendedCellControlBase, IMessageHandler, IScrollContainer, IUpdateBatcherTarget
    {
        // Fields
        private IContainer components;
        private ToolStripMenuItem pageMenuItem;
        private ToolStripMenuItem nextPageMenuItem;
        private QuoteSheet sheet = new QuoteSheet();
        private UpdateBatcher updater;
        private ToolStripMenuItem previousPageMenuItem;

        // Methods
        public QuoteSheetView()
        {
            base.SuspendLayout();
            this.InitializeView();
            base.ResumeLayout(false);
        }

        public QuoteSheetView(PluginSettings data)
        {
            this.sheet = new QuoteSheet();
            base.SuspendLayout();
            this.Attach(data);
            this.InitializeView();
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.pageMenuItem = new ToolStripMenuItem();
            this.nextPageMenuItem = new ToolStripMenuItem();
            this.previousPageMenuItem = new ToolStripMenuItem();
            this.pageMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.nextPageMenuItem, this.previousPageMenuItem });
            this.pageMenuItem.ImageTransparentColor = SystemColors.ActiveBorder;
            this.pageMenuItem.Name = StringTable.Get(3478);
            this.pageMenuItem.Size = new Size(0x20, 0x13);
            this.pageMenuItem.Text = StringTable.Get(3487);
            this.nextPageMenuItem.Name = StringTable.Get(3512);
            this.nextPageMenuItem.ShortcutKeys = Keys.F9;
            this.nextPageMenuItem.Size = new Size(0xce, 0x16);
            this.nextPageMenuItem.Text = StringTable.Get(3529);
            this.nextPageMenuItem.Click += new EventHandler(base.cmNextPage_Click);
            this.previousPageMenuItem.Name = StringTable.Get(3550);
            this.previousPageMenuItem.ShortcutKeys = Keys.F9 | Keys.Shift;
            this.previousPageMenuItem.Size = new Size(0xce, 0x16);
            this.previousPageMenuItem.Text = StringTable.Get(3575);
            this.previousPageMenuItem.Click += new EventHandler(base.cmPreviousPage_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
        }

        public override void EndDraw()
        {
            if (base.IsDrawing)
            {
                base.EndDraw();
                this.sheet.EndDraw();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        public MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            if (code == MessageCode.UpdateUI)
            {
                if (!((this.updater != null) && this.updater.Flush()) && (this.sheet != null))
                {
                    QuoteSheetCell cell = this.Cell as QuoteSheetCell;
                    OverlayDraw cellDraw = this.sheet.CellDraw as OverlayDraw;
                    if ((cell != null) && (cellDraw != null))
                    {
                        int tickCount = Environment.TickCount & 0x7fffffff;
                        int nextUpdate = cellDraw.NextUpdate;
                        if (((nextUpdate != 0x7fffffff) && (nextUpdate < tickCount)) && ((tickCount - nextUpdate) < 0xea60))
                        {
                            this.InvalidateCell(false);
                        }
                        else if (this.sheet.IsSortDue)
                        {
                            this.InvalidateCell(false);
                        }
                    }
                }
                return null;
            }
            return this.sheet.OnMessage(code, m);
        }

        private void InitializeView()
        {
            base.SuspendLayout();
            this.InitializeComponent();
            this.InitMenuItems();
            this.updater = new UpdateBatcher(this);
            this.sheet.SuspendLayout();
            this.sheet.AllowScroll = false;
            this.sheet.BackColor = SystemColors.WindowText;
            this.sheet.ForeColor = SystemColors.Window;
            this.sheet.Location = new Point(0, 0);
            this.sheet.Margin = new Padding(0);
            this.sheet.Name = StringTable.Get(3604);
            this.sheet.ScrollContainer = this;
            this.sheet.Size = new Size(0xb1, 0xa1);
            this.sheet.TabIndex = 0;
            this.sheet.Text = Resources.sQuoteSheet;
            this.sheet.Host = this;
            ScrollHostControl l = base.m_hwBlockChartControl;
            l.SuspendLayout();
            l.HScrollPositionChanged += new ScrollEventHandler(this.OnHScrollPositionChanged);
            l.VScrollPositionChanged += new ScrollEventHandler(this.OnVScrollPositionChanged);
            base.Name = StringTable.Get(3625);
            base.Size = new Size(200, 200);
            base.HostedControl = this.sheet;
            l.ResumeLayout(false);
            this.sheet.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void Attach(PluginSettings data)
        {
            base.PluginSettings = data;
        }

        private void OnHScrollPositionChanged(object sender, ScrollEventArgs e)
        {
            this.sheet.OnHScrollPositionChanged(e);
        }

        private void OnVScrollPositionChanged(object sender, ScrollEventArgs e)
        {
            this.sheet.OnVScrollPositionChanged(e);
        }

        private void InitMenuItems()
        {
            PSSDK.InitializeToolStripItem(this.pageMenuItem, string.Empty);
            PSSDK.InitializeToolStripItem(this.nextPageMenuItem, Resources.sNextPageTip);
            PSSDK.InitializeToolStripItem(this.previousPageMenuItem, Resources.sPreviousPageTip);
        }

        private void UpdateMenuItems(bool visible)
        {
            this.pageMenuItem.Visible = visible;
            if (visible)
            {
                CellNavigator pager = base.Navigator;
                this.nextPageMenuItem.Enabled = pager.CanShowNextCell(true);
                this.previousPageMenuItem.Enabled = pager.CanShowPrevCell(true);
                return;
            }
            this.nextPageMenuItem.Enabled = false;
            this.previousPageMenuItem.Enabled = false;
        }

        private void RefreshMenuItems()
        {
            this.UpdateMenuItems(true);
        }

        public override void ForAll(Action<SymbolSectionsPage> action)
        {
            QuoteSheetCell cell = this.Cell as QuoteSheetCell;
            if (cell != null)
            {
                PSList<SymbolSectionsPage> pages = cell.SymbolSectionsPages;
                if (pages != null)
                {
                    int count = pages.Count;
                    for (int i = 0; i < count; i++)
                    {
                        action(pages[i]);
                    }
                }
            }
        }

        public void PD()
        {
        }

        public void QD()
        {
        }

        public bool RD(object A)
        {
            if (this.sheet != null)
            {
                this.sheet.IsDataInvalid = true;
                SymbolRow row = A as SymbolRow;
                if (((row != null) && (row.Top != int.MinValue)) && base.IsDisplayed)
                {
                    this.sheet.InvalidateRow(row.Index, false);
                    return true;
                }
            }
            return false;
        }

        public bool SD()
        {
            if (this.sheet != null)
            {
                this.sheet.IsDataInvalid = true;
                if (base.IsDisplayed)
                {
                    this.sheet.InvalidateAll(false);
                    return true;
                }
            }
            return false;
        }

        public void BeginUpdate(object state)
        {
            this.updater.Add(state);
            base.FireCellUpdated = true;
        }

        public void EndUpdate()
        {
            this.updater.Flush();
        }

        public override void InvalidateCell(bool bUpdate)
        {
            this.sheet.InvalidateAll(bUpdate);
        }

        protected void RefreshDisplayValues()
        {
            CydaRo.SDK.Plugins.Tracker tracker = this.SheetTracker;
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
            this.RefreshDisplayValues();
            this.UpdateSheet();
        }

        internal void UpdateSheet()
        {
            if (this.Cell != null)
            {
                this.sheet.UpdateLinks();
            }
        }

        internal bool UpdateScroll()
        {
            QuoteSheet sheetControl = this.SheetControl;
            return sheetControl.UpdateScroll();
        }

        internal void AttachFetcher()
        {
            if (base.Parent != null)
            {
                this.sheet.UpdateTracking();
            }
        }

        // Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public Size CustomScrollArea
        {
            get
            {
                ScrollHostControl l = base.m_hwBlockChartControl;
                return l.CustomScrollArea;
            }
            set
            {
                ScrollHostControl l = base.m_hwBlockChartControl;
                l.CustomScrollArea = value;
            }
        }

        public HScrollBar HScrollBar
        {
            get
            {
                ScrollHostControl l = base.m_hwBlockChartControl;
                return l.HScrollBar;
            }
        }

        public bool UpdateScrollBars()
        {
            ScrollHostControl l = base.m_hwBlockChartControl;
            return l.UpdateScrollBars();
        }

        public VScrollBar VScrollBar
        {
            get
            {
                ScrollHostControl l = base.m_hwBlockChartControl;
                return l.VScrollBar;
            }
        }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override Color BackColor
        {
            get
            {
                QuoteSheetCell cell = this.Cell as QuoteSheetCell;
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

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override CydaRo.SDK.Plugins.CellPlugin Cell
        {
            get
            {
                return this.sheet.Cell;
            }
            set
            {
                if (value == null)
                {
                    this.ForAll(page =>
                    {
                        while (page.Rows.RowCount > 0)
                        {
                            page.Rows.RemoveRow(0).Dispose();
                        }
                    });
                }
                this.sheet.Cell = value as QuoteSheetCell;
                base.NotifyCellUpdated();
            }
        }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                QuoteSheetCell cell = this.Cell as QuoteSheetCell;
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

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override SymbolSectionsPage Display
        {
            get
            {
                QuoteSheetCell cell = this.Cell as QuoteSheetCell;
                if (cell != null)
                {
                    return cell.SelectedPage;
                }
                return null;
            }
            set
            {
                QuoteSheetCell cell = this.Cell as QuoteSheetCell;
                if (cell == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.NullPointerException);
                }
                cell.SelectedPage = value;
                this.RefreshMenuItems();
            }
        }

        public override MenuStrip ContextMenu
        {
            get
            {
                MenuStrip strip = new MenuStrip();
                this.RefreshMenuItems();
                strip.Items.AddRange(new ToolStripItem[] { this.pageMenuItem });
                return strip;
            }
        }

        public QuoteSheet SheetControl
        {
            get
            {
                return this.sheet;
            }
        }

        public CydaRo.SDK.Plugins.Tracker SheetTracker
        {
            get
            {
                return this.sheet.Tracker;
            }
        }

        string IUpdateBatcherTarget.JB
        {
            get
            {
                return base.Name;
            }
        }
    }
}
