using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Charting;
using CydaRo.Client.Plugins;
using CydaRo.Com.CydaroUI.ObjectViews;
using GALNENIA.Cells.Boxes.QuoteSheet;
using A;

namespace GALNENIA.Cells.Boxes.BlockChart
{
  /// <summary>
  /// Draws a block for each symbol of the cell's selected page, filled by the active overlay with its value and
  /// colours, in the order of the sort overlay; picking a block sets the symbol of the cells linked to the cell.
  /// </summary>
  internal class BlockChartControl : UserControl, IDataSourceSink, IChartParent, IMessageHandler
  {
    private BlockChartCell m_cell;
    private IScrollContainer m_scrollContainer;
    private Point m_scrollPos;
    private SymbolSectionsPageRows m_rows = new SymbolSectionsPageRows();
    private readonly ColumnCollection m_columns = new ColumnCollection();
    private readonly ChartContainerInfo m_containerInfo;
    private readonly Tracker m_tracker = new Tracker(true);
    private IDisplayInfo m_displayInfo;
    private OverlayDraw m_draw;
    private SymbolRow m_activeRow;
    private Size m_blockSize = new Size(1, 1);
    private int m_nBlockColumns = 1;
    private int m_nScaling = 100;
    private int m_nNextSort = int.MaxValue;
    private bool m_bManualScroll;

    public BlockChartControl()
    {
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
        ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
      m_containerInfo = new ChartContainerInfo(this);
    }

    public ExtendedCellControl ControlParent { get; set; }

    public BlockChartCell Cell
    {
      get { return m_cell; }
      set
      {
        EndDraw();
        m_cell = value;
        m_tracker.Target = value;
        if (m_cell != null && m_displayInfo == null)
        {
          m_displayInfo = PSSDK.ClientManager.CreateDisplayInfo(true, false, false);
          m_displayInfo.DataLink = m_cell.InternalDataLink;
          m_displayInfo.DataSourceSink = this;
        }
        else if (m_cell == null && m_displayInfo != null)
        {
          m_tracker.DisplayInfo = null;
          m_displayInfo.Dispose();
          m_displayInfo = null;
          while (m_rows.RowCount > 0)
            m_rows.RemoveRow(0).Dispose();
        }
        InvalidateSymbolLayouts();
      }
    }

    public IDisplayInfo DisplayInfo
    {
      get { return m_displayInfo; }
    }

    public Tracker Tracker
    {
      get { return m_tracker; }
    }

    /// <summary>
    /// Set when blocks got new data since they were last sorted.
    /// </summary>
    public bool InTransition { get; set; }

    /// <summary>
    /// Set when blocks got new data since the chart was last painted.
    /// </summary>
    public bool UpdatePending { get; private set; }

    /// <summary>
    /// The size of the blocks, in percent of their least size.
    /// </summary>
    public int ScalingFactor
    {
      get { return m_nScaling; }
      set
      {
        m_nScaling = Math.Max(value, 10);
        UpdateScroll(true);
      }
    }

    public int ActiveOverlayIndex
    {
      get { return (m_cell != null) ? m_cell.ActiveOverlayIndex : -1; }
      set
      {
        if (m_cell == null)
          return;
        m_cell.ActiveOverlayIndex = value;
        OverlayToolStrip tools = (ControlParent != null) ? ControlParent.OverlayTools : null;
        if (tools != null)
          tools.InitItemWidths(false);
        UpdateTracking();
        Invalidate();
      }
    }

    #region Scrolling

    public bool AllowScroll
    {
      get { return AutoScroll; }
      set { AutoScroll = value; }
    }

    public IScrollContainer ScrollContainer
    {
      get { return m_scrollContainer; }
      set { m_scrollContainer = value; }
    }

    public void OnHScrollPositionChanged(ScrollEventArgs e)
    {
      m_scrollPos.X = e.NewValue;
      Invalidate();
    }

    public void OnVScrollPositionChanged(ScrollEventArgs e)
    {
      m_scrollPos.Y = e.NewValue;
      Invalidate();
    }

    /// <summary>
    /// Stops scrolling to the block picked.
    /// </summary>
    public void SetManualScroll()
    {
      m_bManualScroll = true;
    }

    /// <summary>
    /// Lays the blocks out and gives the scroll container their area; true if its scroll bars changed.
    /// </summary>
    public bool UpdateScroll(bool bUpdate)
    {
      int nBlocks = Blocks.Count;
      int nMinWidth = Font.Height * 6 * m_nScaling / 100, nMinHeight = Font.Height * 3 * m_nScaling / 100;
      m_nBlockColumns = Math.Max(1, Math.Min(Math.Max(nBlocks, 1), ClientSize.Width / Math.Max(nMinWidth, 1)));
      int nRows = Math.Max(1, (nBlocks + m_nBlockColumns - 1) / m_nBlockColumns);
      m_blockSize = new Size(Math.Max(nMinWidth, ClientSize.Width / m_nBlockColumns), Math.Max(nMinHeight, ClientSize.Height / nRows));
      bool bChanged = false;
      if (m_scrollContainer != null)
      {
        m_scrollContainer.CustomScrollArea = new Size(m_nBlockColumns * m_blockSize.Width, nRows * m_blockSize.Height);
        bChanged = m_scrollContainer.UpdateScrollBars();
      }
      if (bUpdate)
        Invalidate();
      return bChanged;
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      UpdateScroll(true);
    }

    #endregion

    #region Blocks

    private List<SymbolRow> Blocks
    {
      get
      {
        List<SymbolRow> blocks = new List<SymbolRow>();
        for (int i = 0; i < m_rows.RowCount; i++)
        {
          SymbolRow row = m_rows.GetRow(i) as SymbolRow;
          if (row != null)
            blocks.Add(row);
        }
        return blocks;
      }
    }

    private Rectangle GetBlockBounds(int nBlock)
    {
      return new Rectangle((nBlock % m_nBlockColumns) * m_blockSize.Width - m_scrollPos.X,
        (nBlock / m_nBlockColumns) * m_blockSize.Height - m_scrollPos.Y, m_blockSize.Width, m_blockSize.Height);
    }

    private int GetBlockFromPoint(Point pt)
    {
      int nColumn = (pt.X + m_scrollPos.X) / m_blockSize.Width;
      int nBlock = (pt.Y + m_scrollPos.Y) / m_blockSize.Height * m_nBlockColumns + nColumn;
      return (pt.X >= 0 && pt.Y >= 0 && nColumn < m_nBlockColumns && nBlock < Blocks.Count) ? nBlock : -1;
    }

    /// <summary>
    /// Builds the links, columns and blocks of the selected page again.
    /// </summary>
    public void InvalidateSymbolLayouts()
    {
      EndDraw();
      if (m_cell == null || m_displayInfo == null)
        return;
      IDataLink link = (m_cell.InternalDataLink as DataLinkOwner).Link;
      IDataLink self = (m_cell.SelfDataLink as DataLinkOwner).Link;
      if (m_cell.BaseDataLink != null && link != null && self != null)
      {
        foreach (IDataLink each in new IDataLink[] { link, self })
        {
          each.IntervalCount = 1;
          each.ProviderCount = 1;
          each.SymbolCount = 1;
          m_cell.DataLinkRefList.UpdateLink(each);
          m_cell.ObjectRefList.UpdateLink(each);
          each.SetInterval(0, m_cell.Interval);
          each.SetIntervalLink(0, m_cell.IntervalLink);
        }
        UpdateColumns();
        UpdateRows(link);
        m_cell.Overlays.UpdateInstances();
        if (ControlParent != null && ControlParent.OverlayTools != null)
          ControlParent.OverlayTools.InitItemWidths(false);
        m_cell.Overlays.AssignDataSourceIndex(1);
        m_displayInfo.DataLink = link;
      }
      else
        m_displayInfo.DataLink = null;
      UpdateScroll(true);
    }

    private void UpdateColumns()
    {
      m_columns.Clear();
      OverlayCollection overlays = m_cell.Overlays;
      for (int i = 0; i < overlays.Count; i++)
        m_columns.Add(new OverlayDisplayColumn(overlays[i]));
      for (int i = 0; i < m_rows.RowCount; i++)
        m_rows.GetRow(i).Columns = m_columns;
    }

    private void UpdateRows(IDataLink link)
    {
      SymbolSectionsPage page = m_cell.SelectedPage;
      if (page == null)
        return;
      SymbolSectionsPageRows rows = page.Rows;
      rows.UpdateValid();
      rows.SetRowColumns(m_columns);
      m_rows = rows;
      int nPosition = 0;
      foreach (SymbolSection section in page.SymbolSections)
      {
        IMarketObject market = section.ActiveMarket;
        ISymbolListObject symbols = section.ActiveSymbolList;
        for (int j = 0; section.Enabled && market != null && symbols != null && j < symbols.ObjectCount; j++)
        {
          ISymbol symbol = symbols.GetObject(j);
          int nFound = rows.IndexOf(symbol, market, nPosition);
          if (nFound == -1)
          {
            SymbolRow row = new SymbolRow(symbol, market, link, this);
            row.Columns = m_columns;
            rows.InsertRow(nPosition, row);
          }
          else if (nFound != nPosition)
            rows.MoveRow(nFound, nPosition);
          nPosition++;
        }
      }
      while (rows.RowCount > nPosition)
        rows.RemoveRow(nPosition).Dispose();
      foreach (SymbolRow row in Blocks)
      {
        row.DataLink = link;
        row.IsDirty = true;
        row.NeedsRecalc = true;
      }
      if (rows.GetRowIndex(m_activeRow) < 0)
        m_activeRow = null;
      m_cell.UpdateSort = true;
    }

    public void DoCreateData(CydaRo.SDK.Plugins.Overlay overlay)
    {
      int nColumn = m_columns.IndexOf(overlay, 0);
      if (nColumn != -1)
        m_rows.CreateColumnData(nColumn);
    }

    public void DoDestroyData(CydaRo.SDK.Plugins.Overlay overlay)
    {
      int nColumn = m_columns.IndexOf(overlay, 0);
      if (nColumn != -1)
        m_rows.DestroyColumnData(nColumn);
    }

    #endregion

    #region Drawing

    public IChartDraw ChartDraw
    {
      get { return m_draw; }
    }

    public Rectangle ChartBounds
    {
      get { return Rectangle.Empty; }
    }

    public bool ChartNeedsFixing
    {
      get { return false; }
      set { }
    }

    Control IChartParent.Control
    {
      get { return this; }
    }

    public void EndDraw()
    {
      if (m_draw == null)
        return;
      foreach (GridColumn column in m_columns)
      {
        OverlayInstance instance = ((OverlayDisplayColumn)column).OverlayInstance;
        if (instance != null && instance.BoxChart != null)
          instance.BoxChart.EndDraw();
      }
      m_draw.Dispose();
      m_draw = null;
      if (ControlParent != null)
        ControlParent.IsDrawing = false;
    }

    public void RefreshView(bool bUpdate)
    {
      Invalidate();
      if (bUpdate)
        Update();
    }

    public void ImagesChanged()
    {
      UpdateScroll(true);
    }

    private void BeginDraw()
    {
      BlockChartCell cell = m_cell;
      m_draw = new OverlayDraw();
      m_draw.ShowErrors = true;
      m_draw.ShowUpdates = cell.ShowUpdates;
      m_draw.UpdateTicks = cell.UpdateSeconds * 1000;
      m_draw.BackColor = cell.BackColor;
      m_draw.TextColor = cell.TextColor;
      m_draw.ErrorBackColor = cell.ErrorBackColor;
      m_draw.ErrorTextColor = cell.ErrorTextColor;
      m_draw.LabelBackColor = cell.LabelBackColor;
      m_draw.LabelTextColor = cell.LabelTextColor;
      m_draw.SelectedBackColor = cell.SelectedBackColor;
      m_draw.SelectedTextColor = cell.SelectedTextColor;
      m_draw.UpdateBackColor = cell.UpdateBackColor;
      m_draw.UpdateTextColor = cell.UpdateTextColor;
      OverlayCollection overlays = cell.Overlays;
      overlays.AssignDataSourceIndex(1);
      int nValues = 0;
      foreach (CydaRo.SDK.Plugins.Overlay overlay in overlays)
        if (overlay.Enabled)
          overlay.AssignValuesIndex(ref nValues);
      m_columns.UpdateData(m_draw, m_containerInfo);
      foreach (SymbolRow row in Blocks)
      {
        row.IsDirty = true;
        row.NeedsRecalc = true;
      }
      if (ControlParent != null)
        ControlParent.IsDrawing = true;
    }

    /// <summary>
    /// Works out which data each block uses and the values of its overlays, where they changed.
    /// </summary>
    private void UpdateData()
    {
      OverlayCollection overlays = m_cell.Overlays;
      Usage usage = null;
      OverlayUsage overlayUsage = null;
      foreach (SymbolRow row in Blocks)
      {
        row.Activate();
        IDisplayInfo info = row.DisplayInfo;
        m_draw.DisplayInfo = info;
        if (row.NeedsRecalc)
        {
          if (usage == null)
          {
            Evaluation evaluation = info.Evaluation;
            evaluation.EnterLock();
            try
            {
              usage = new Usage(row.Symbol, info.DataLink.GetInterval(DataLink.DefaultIndex, true), evaluation);
              m_cell.GetUsage(usage);
              overlays.UpdateDataIndex(usage);
              overlayUsage = new OverlayUsage();
              overlays.GetOverlayUsage(0, overlayUsage);
            }
            finally
            {
              evaluation.ExitLock();
            }
          }
          else
          {
            usage.DefaultSymbol = row.Symbol;
            overlays.UpdateDataIndex(usage);
          }
          row.SetUsage(overlayUsage, usage);
          row.NeedsRecalc = false;
        }
        if (row.IsDirty)
        {
          overlays.UpdateValues(info, 1);
          row.IsDirty = false;
        }
      }
    }

    private void SortBlocks()
    {
      int nNow = Environment.TickCount & int.MaxValue;
      if (!m_cell.Sort || !(m_cell.UpdateSort || (InTransition && nNow >= m_nNextSort)))
        return;
      InTransition = false;
      foreach (GridColumn column in m_columns)
        column.Sorting = ((OverlayDisplayColumn)column).Process.Sorting;
      if (m_cell.DoUpdateGraphics(m_draw))
        Invalidate();
      m_nNextSort = (nNow + m_cell.SortSeconds * 1000) & int.MaxValue;
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      BlockChartCell cell = m_cell;
      UpdatePending = false;
      if (cell == null || m_cell.BaseDataLink == null)
      {
        g.Clear((cell != null) ? cell.BackColor : BackColor);
        return;
      }
      try
      {
        if (m_draw == null)
          BeginDraw();
        m_draw.Graphics = g;
        m_draw.Font = Font;
        m_draw.ClipBounds = e.ClipRectangle;
        m_draw.ClearUpdates();
        UpdateData();
        SortBlocks();
        Canvas.FillRectangle(g, cell.EmptyColor, ClientRectangle);
        List<SymbolRow> blocks = Blocks;
        int nColumn = m_columns.IndexOf(cell.ActiveOverlay, 0);
        using (Pen gridPen = new Pen(cell.GridLinesColor))
        {
          for (int i = 0; i < blocks.Count; i++)
          {
            Rectangle rc = GetBlockBounds(i);
            if (!rc.IntersectsWith(e.ClipRectangle))
              continue;
            SymbolRow row = blocks[i];
            row.Activate();
            m_draw.DisplayInfo = row.DisplayInfo;
            m_draw.CellBounds = rc;
            m_draw.Selected = row == m_activeRow;
            if (nColumn != -1)
              m_columns[nColumn].Draw(m_draw);
            if (cell.ShowGridLines)
              g.DrawRectangle(gridPen, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
          }
        }
      }
      catch (Exception ex)
      {
        Canvas.DrawMessage(g, ex.Message, Font, ClientRectangle, cell.TextColor, cell.BackColor);
      }
    }

    #endregion

    #region Picking

    /// <summary>
    /// Redraws a block, making it the picked one if asked.
    /// </summary>
    public void SelectRow(SymbolRow row, bool bActivate)
    {
      int nBlock = Blocks.IndexOf(row);
      if (nBlock < 0)
        return;
      if (bActivate)
      {
        Invalidate(GetBlockBounds(Blocks.IndexOf(m_activeRow)));
        m_activeRow = row;
        if (!m_bManualScroll && m_scrollContainer != null)
        {
          Rectangle rc = GetBlockBounds(nBlock);
          if (rc.Top < 0 || rc.Bottom > ClientSize.Height)
            OnVScrollPositionChanged(new ScrollEventArgs(ScrollEventType.ThumbPosition, m_scrollPos.Y + rc.Top));
        }
        m_tracker.DisplayInfo = row.DisplayInfo;
        UpdateTracking();
      }
      Invalidate(GetBlockBounds(nBlock));
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      Focus();
      base.OnMouseDown(e);
      int nBlock = GetBlockFromPoint(e.Location);
      if (nBlock >= 0 && e.Button == MouseButtons.Left)
      {
        SymbolRow row = Blocks[nBlock];
        SelectRow(row, true);
        IDataLink link = (m_cell.SelfDataLink as DataLinkOwner).Link;
        if (link != null && row.Symbol != link.GetSymbol(0, false))
        {
          link.SetSymbol(0, row.Symbol);
          PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectMessageArgs(link));
        }
      }
      if (ControlParent != null)
        ControlParent.OnGridMouseDown(e);
    }

    public void UpdateTracking()
    {
      if (m_cell != null && m_cell.CursorTracking && ControlParent != null && ControlParent.TrackingEnabled && !ControlParent.TrackingSuspended)
        m_tracker.UpdateTracking();
    }

    #endregion

    #region Data

    private void Updated(SymbolRow row)
    {
      InTransition = true;
      UpdatePending = true;
      if (ControlParent != null)
        ControlParent.SetPageTransitionTime(row);
    }

    public void OnBarsChanged(IDataSourcePlugin dataSource, object clientObject, IBars bars, BarScroll barScroll, int nBars)
    {
      SymbolRow row = clientObject as SymbolRow;
      if ((barScroll == BarScroll.None && nBars <= 0) || IsDisposed || m_cell == null || row == null)
        return;
      if (InvokeRequired)
      {
        BeginInvoke(new DSSinkOnBarsChangedCallback(OnBarsChanged), dataSource, clientObject, bars, barScroll, nBars);
        return;
      }
      row.Activate();
      if (barScroll == BarScroll.None)
        m_cell.Overlays.UpdateValues(row.DisplayInfo, nBars);
      else
      {
        m_cell.Overlays.ScrollValues(row.DisplayInfo, barScroll, nBars);
        row.NeedsRecalc = true;
        m_cell.UpdateSort = true;
      }
      row.IsDirty = true;
      Updated(row);
    }

    public void OnFundamentalsChanged(IDataSourcePlugin dataSource, object clientObject, IFundamentals fundamentals)
    {
      SymbolRow row = clientObject as SymbolRow;
      if (row != null && row.UsesFundamentals)
        Updated(row);
    }

    public void OnTick(IDataSourcePlugin dataSource, object clientObject, ITick tick)
    {
      SymbolRow row = clientObject as SymbolRow;
      if (row != null && row.UsesQuotes)
        Updated(row);
    }

    public void OnRequestAborted(IProviderPlugin provider, object clientObject, IProviderChild child)
    {
      SymbolRow row = clientObject as SymbolRow;
      if (row == null)
        return;
      row.IsDirty = true;
      row.NeedsRecalc = true;
      Updated(row);
    }

    public MessageResult OnMessage(MessageCode code, MessageArgs m)
    {
      ExtendedCellControl host = ControlParent;
      if (host == null || m_cell == null)
        return null;
      switch (code)
      {
        case MessageCode.EnterForm:
        case MessageCode.LeaveForm:
          host.TrackingSuspended = code == MessageCode.EnterForm;
          break;
        case MessageCode.ObjectChanged:
          if (host.ReferencesObject((m as ObjectChangedMessageArgs).Object as INamedObject, false))
            host.UpdateCell();
          break;
        case MessageCode.SymbolListChanged:
          if (m_cell.IsDataLinkUsed((m as ObjectMessageArgs).Object as IDataLink))
            host.UpdateCell();
          break;
        case MessageCode.SetInterval:
        case MessageCode.SettingsChanged:
          host.UpdateCell();
          break;
      }
      return null;
    }

    #endregion
  }
}
