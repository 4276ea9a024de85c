using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Plugins;
using CydaRo.Controls;
using CydaRo.Client;
using A;

namespace GALNENIA.Cells.Boxes.BlockChart
{
  /// <summary>
  /// A BlockChart extended cell
  /// </summary>
  internal class ExtendedCellControl : ExtendedCellControlBase, IMessageHandler, IScrollContainer, IUpdateBatcherTarget
  {
    public ExtendedCellControl()
      : base()
    {
      this.SuspendLayout();
      InitializeComponent();
      this.ResumeLayout(false);
    }
    /// <summary>
    /// Creates a new BlockChartExtendedCell UI Visualiser based on specified Plugin Settings
    /// </summary>
    /// <param name="settings"></param>
    public ExtendedCellControl(PluginSettings settings)
    {
      m_control = new BlockChartControl();
      this.SuspendLayout();
      Initialize(settings);
      InitializeComponent();
      this.ResumeLayout(false);
    }

    public override void EndDraw()
    {
      if (this.IsDrawing)
      {
        base.EndDraw();
        m_control.EndDraw();
      }
    }
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }
    public MessageResult OnMessage(MessageCode code, MessageArgs m)
    {
      if (code == MessageCode.UpdateUI)
      {
        bool handled = m_tts != null ? m_tts.Flush() : false;
        if (!handled && m_control != null)
        {
          BlockChartCell cell = Cell as BlockChartCell;
          OverlayDraw draw = m_control.ChartDraw as OverlayDraw;
          if (cell != null && draw != null)
          {
            int now = Environment.TickCount & int.MaxValue;
            int next = draw.NextUpdate;
            if (next != int.MaxValue && next < now && now - next < 60000 || m_control.UpdatePending)
            {
              InvalidateCell(false);
            }
          }
        }
        return null;
      }
      return m_control.OnMessage(code, m);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.InitializeComponents();
      this.SetContextMenuTexts();
      m_tts = new UpdateBatcher(this);
      m_control.SuspendLayout();
      m_control.AllowScroll = false;
      m_control.BackColor = System.Drawing.SystemColors.WindowText;
      m_control.ForeColor = System.Drawing.SystemColors.Window;
      m_control.Location = new System.Drawing.Point(0, 0);
      m_control.Margin = new System.Windows.Forms.Padding(0);
      m_control.Name = "m_control";
      m_control.ScrollContainer = this;
      m_control.Size = new System.Drawing.Size(177, 161);
      m_control.TabIndex = 0;
      m_control.Text = Resources.sBlockChart;
      m_control.ControlParent = this;
      ScrollHostControl uc = this.m_hwBlockChartControl;
      uc.SuspendLayout();
      uc.HScrollPositionChanged += new ScrollEventHandler(this.ucBlockChartExtendedCell_HScrollPositionChanged);
      uc.VScrollPositionChanged += new ScrollEventHandler(this.ucBlockChartExtendedCell_VScrollPositionChanged);
      this.Name = "BlockChartExtendedCell";
      this.Size = new System.Drawing.Size(200, 200);
      this.HostedControl = m_control;
      uc.ResumeLayout(false);
      m_control.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private void Initialize(PluginSettings settings)
    {
      if (settings.GetToolStrip(0) == null)
      {
        OverlayToolStrip overlayTools = new OverlayToolStrip();
        overlayTools.ControlParent = m_control;
        overlayTools.GripStyle = ToolStripGripStyle.Hidden;
        overlayTools.CellContainer = this;
        overlayTools.Name = "m_overlayTools";
        overlayTools.Size = new System.Drawing.Size(357, 25);
        overlayTools.TabIndex = 0;
        overlayTools.TabStop = true;
        overlayTools.Text = Resources.sBlockOverlayTools;
        overlayTools.Visible = true;
        overlayTools.InitItemWidths(false);
        settings.SetToolStrip(0, overlayTools);
      }
      this.PluginSettings = settings;
    }

    /// <summary>
    /// Gets and sets the custom scroll area
    /// </summary>
    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public System.Drawing.Size CustomScrollArea
    {
      get { return this.m_hwBlockChartControl.CustomScrollArea; }
      set { this.m_hwBlockChartControl.CustomScrollArea = value; }
    }

    /// <summary>
    /// Gets the horizontal scroll bar control for the extended cell
    /// </summary>
    public HScrollBar HScrollBar { get { return m_hwBlockChartControl.HScrollBar; } }

    /// <summary>
    /// Updates the scroll bars for the extended cell
    /// </summary>
    public bool UpdateScrollBars()
    {
      return m_hwBlockChartControl.UpdateScrollBars();
    }

    /// <summary>
    /// Gets the vertical scroll bar control for the extended cell
    /// </summary>
    public VScrollBar VScrollBar { get { return m_hwBlockChartControl.VScrollBar; } }

    /// <summary>
    /// Iterates through all symbol sets/pages in associated cell
    /// </summary>
    /// <param name="onit">delegate called for each symbol set/page</param>
    public override void ForAll(Action<SymbolSectionsPage> onit)
    {
      BlockChartCell cell = Cell as BlockChartCell;
      if (cell != null)
      {
        PSList<SymbolSectionsPage> pages = cell.SymbolSectionsPages;
        if (pages != null)
        {
          for (int i = 0, count = pages.Count; i < count; ++i)
          {
            SymbolSectionsPage page = pages[i];
            onit(page);
          }
        }
      }
    }
    /// <summary>
    /// The current selected viewing item for the cell
    /// </summary>
    [XmlIgnore, Browsable(false), DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public override SymbolSectionsPage Display
    {
      get {
        BlockChartCell cell = (Cell as BlockChartCell);
        if (cell == null)
          return null;
        return cell.SelectedPage; 
      }
      set
      {
        BlockChartCell cell = (Cell as BlockChartCell);
        if (cell == null)
          throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.NullPointerException);
        cell.SelectedPage = value;
        UpdateContextMenuItems();
      }
    }

    public void PD()
    {
    }

    public void QD()
    {
    }

    /// <summary>
    /// Shows the specified row during a page transition
    /// </summary>
    public bool RD(object item)
    {
      if (m_control != null)
      {
        m_control.InTransition = true;
        SymbolRow row = item as SymbolRow;
        if (row != null && this.IsDisplayed)
        {
          m_control.SelectRow(row, false);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Refreshes the view during a page transition
    /// </summary>
    public bool SD()
    {
      if (m_control != null)
      {
        m_control.InTransition = true;
        if (this.IsDisplayed)
        {
          m_control.RefreshView(false);
          return true;
        }
      }
      return false;
    }

    // Event handler for the HScrollBar.ScrollPositionChanged
    private void ucBlockChartExtendedCell_HScrollPositionChanged(object sender, ScrollEventArgs e)
    {
      this.m_control.OnHScrollPositionChanged(e);
    }

    /// Event handler for the VScrollBar.ScrollPositionChanged
    private void ucBlockChartExtendedCell_VScrollPositionChanged(object sender, ScrollEventArgs e)
    {
      this.m_control.OnVScrollPositionChanged(e);
    }
    internal void SetPageTransitionTime(object value)
    {
      m_tts.Add(value);
      FireCellUpdated = true;
    }
    internal void StopAllAnimations()
    {
      m_tts.Flush();
    }

    /// <summary>
    /// Refreshes the UI of the cell (Mark for needing redraw)
    /// </summary>
    public override void InvalidateCell(bool bUpdate)
    {
      m_control.RefreshView(bUpdate);
      OverlayToolStrip overlays = this.OverlayTools;
      if (overlays != null)
        overlays.InitItemWidths(false);
    }
    /// <summary>
    /// Updates the cell (Refresh all items + invalidate)
    /// </summary>
    internal void RefreshCell()
    {
      Tracker tracker = this.Tracker;
      if (tracker != null)
      {
        IDisplayInfo display = tracker.DisplayInfo;
        if (display != null)
        {
          display.RefreshValues();
        }
      }
    }
    public override void UpdateCell()
    {
      base.UpdateCell();
      this.RefreshCell();
      this.UpdateConstrainedView();
    }


    /// <summary>
    /// Updates the symbol layouts if a cell is assigned
    /// </summary>
    internal void UpdateConstrainedView()
    {
      if (Cell != null)
        m_control.InvalidateSymbolLayouts();
    }
    /// <summary>
    /// Determines if cell should update scrolling area
    /// </summary>
    /// <returns></returns>
    internal bool UpdateScroll()
    {
      BlockChartControl bcc = this.Control;
      return bcc.UpdateScroll(true);
    }
    /// <summary>
    /// Images on cells are changed, remeasure
    /// </summary>
    internal void RemeasureImages()
    {
      if (this.Parent != null) m_control.ImagesChanged();
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Component Designer generated members
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ToolStripMenuItem cmPageTransitionTime;
    #endregion Component Designer generated members

    string IUpdateBatcherTarget.JB
    {
      get { return this.Name; }
    }
    #region Context Menu

    private ToolStripMenuItem contextMenu_NextPage;
    private ToolStripMenuItem contextMenu_PreviousPage;

    private void InitializeComponents()
    {
      this.components = new System.ComponentModel.Container();
      this.cmPageTransitionTime = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenu_NextPage = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenu_PreviousPage = new System.Windows.Forms.ToolStripMenuItem();
      this.cmPageTransitionTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenu_NextPage,
            this.contextMenu_PreviousPage});
      this.cmPageTransitionTime.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
      this.cmPageTransitionTime.Name = "cmPageTransitionTime";
      this.cmPageTransitionTime.Size = new System.Drawing.Size(32, 19);
      this.cmPageTransitionTime.Text = "-";

      this.contextMenu_NextPage.Name = "contextMenu_NextPage";
      this.contextMenu_NextPage.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F9));
      this.contextMenu_NextPage.Size = new System.Drawing.Size(206, 22);
      this.contextMenu_NextPage.Text = "-";
      this.contextMenu_NextPage.Click += new System.EventHandler(this.cmNextPage_Click);

      this.contextMenu_PreviousPage.Name = "contextMenu_PreviousPage";
      this.contextMenu_PreviousPage.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F9 | System.Windows.Forms.Keys.Shift));
      this.contextMenu_PreviousPage.Size = new System.Drawing.Size(206, 22);
      this.contextMenu_PreviousPage.Text = "-";
      this.contextMenu_PreviousPage.Click += new System.EventHandler(this.cmPreviousPage_Click);
      
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    private void SetContextMenuTexts()
    {
      PSSDK.InitializeToolStripItem(this.cmPageTransitionTime, string.Empty);
      PSSDK.InitializeToolStripItem(this.contextMenu_NextPage, Resources.sNextPageTip);
      PSSDK.InitializeToolStripItem(this.contextMenu_PreviousPage, Resources.sPreviousPageTip);
    }

    private void EnablePageTransitionTimeContextMenuItems(bool enable)
    {
      this.cmPageTransitionTime.Visible = enable;
      if (enable)
      {
        CellNavigator navigator = this.Navigator;
        contextMenu_NextPage.Enabled = navigator.CanShowNextCell(true);
        contextMenu_PreviousPage.Enabled = navigator.CanShowPrevCell(true);
      }
      else
      {
        contextMenu_NextPage.Enabled = false;
        contextMenu_PreviousPage.Enabled = false;
      }
    }

    private void UpdateContextMenuItems()
    {
      this.EnablePageTransitionTimeContextMenuItems(true);
    }
    #endregion Context Menu

    internal OverlayToolStrip OverlayTools
    {
      get { return this.GetToolStrip(0) as OverlayToolStrip; }
    }

    public ToolStripSettings ToolStripSettings
    {
      get { return base.GetToolStripSettings(0, true); }
      set { base.SetToolStripSettings(0, value); }
    }

    UpdateBatcher m_tts;
    #region Properties
    /// <summary>
    /// Gets/Sets the content scale factor for the cell
    /// </summary>
    [XmlIgnore, Browsable(false), DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    internal int ScalingFactor
    {
      get { return m_control.ScalingFactor; }
      set { m_control.ScalingFactor = value; }
    }

    /// <summary>
    /// Accessor for ExtendedCellBlockConrol instance
    /// </summary>
    internal BlockChartControl Control
    {
      get { return m_control; }
    }

    /// <summary>
    /// BackColor specifying the background color of the cell
    /// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden), XmlIgnore]
    public override Color BackColor
    {
      get
      {
        BlockChartCell cell = Cell as BlockChartCell;
        return cell != null ? cell.BackColor : base.BackColor;
      }
      set
      {
        base.BackColor = value;
      }
    }
    /// <summary>
    /// Cell Plugin
    /// </summary>
    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override CydaRo.SDK.Plugins.CellPlugin Cell
    {
      get { return m_control.Cell; }
      set
      {
        if (value == null)
          ForAll(page =>
          {
            while (page.Rows.RowCount > 0)
              page.Rows.RemoveRow(0).Dispose();
          });
        m_control.Cell = value as BlockChartCell;
        if (value == null && OverlayTools != null)
          PluginSettings.SetToolStrip(0, null);
        base.NotifyCellUpdated();
      }
    }
    /// <summary>
    /// ForeColor specifying the text color of the cell
    /// </summary>
    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
      get
      {
        BlockChartCell cell = Cell as BlockChartCell;
        return cell != null ? cell.TextColor : base.ForeColor;
      }
      set
      {
        base.ForeColor = value;
      }
    }
    /// <summary>
    /// ContextMenuStrip for this cell
    /// </summary>
    public override System.Windows.Forms.MenuStrip ContextMenu
    {
      get
      {
      	MenuStrip strip = new MenuStrip();
        UpdateContextMenuItems();
        strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmPageTransitionTime });
        return strip;
      }
    }
    /// <summary>
    /// Tracker object for this Cell
    /// </summary>
    internal Tracker Tracker
    {
      get { return m_control.Tracker; }
    }

    #endregion Properties

    #region Messaging
    private BlockChartControl m_control = new BlockChartControl();
    #endregion Messaging
  }
}
