using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Plugins;

namespace GALNENIA.Cells.Boxes
{
  /// <summary>
  /// The view of a boxes cell in its window: hosts the cell's content in a scroll host under its tool strips,
  /// turns its symbol pages and passes the content's input on to the cell.
  /// </summary>
  internal abstract class ExtendedCellControlBase : PluginUserControl, ICellUserControl
  {
    protected ScrollHostControl m_hwBlockChartControl = new ScrollHostControl();
    private CellNavigator m_navigator;
    private PluginSettings m_settings;
    private bool m_bDrawing;

    protected ExtendedCellControlBase()
    {
      m_navigator = new CellNavigator(this);
      m_hwBlockChartControl.Dock = DockStyle.Fill;
      Controls.Add(m_hwBlockChartControl);
    }

    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public abstract CellPlugin Cell { get; set; }

    /// <summary>
    /// Calls the action for each symbol page of the cell.
    /// </summary>
    public abstract void ForAll(Action<SymbolSectionsPage> onit);

    /// <summary>
    /// The symbol page the cell shows.
    /// </summary>
    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public abstract SymbolSectionsPage Display { get; set; }

    public new abstract MenuStrip ContextMenu { get; }

    public virtual void EndDraw()
    {
      m_bDrawing = false;
    }

    public abstract void InvalidateCell(bool bUpdate);

    public virtual void UpdateCell()
    {
      EndDraw();
      Invalidate(true);
    }

    /// <summary>
    /// Whether the content has started drawing the cell's data.
    /// </summary>
    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsDrawing
    {
      get { return m_bDrawing; }
      set { m_bDrawing = value; }
    }

    [Browsable(false)]
    public bool IsDisplayed
    {
      get { return m_bDrawing && Visible && Parent != null; }
    }

    /// <summary>
    /// Set while updates are queued for the content and not yet painted.
    /// </summary>
    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool FireCellUpdated { get; set; }

    public bool PaintPending
    {
      get { return FireCellUpdated; }
      set { FireCellUpdated = value; }
    }

    public void ResetPaint()
    {
      FireCellUpdated = false;
    }

    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool TrackingSuspended { get; set; }

    public bool TrackingEnabled
    {
      get { return m_bDrawing && Cell != null; }
    }

    public bool ReferencesObject(INamedObject o, bool bActiveOnly)
    {
      CellPlugin cell = Cell;
      return o != null && cell != null && cell.IsObjectUsed(o, bActiveOnly);
    }

    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Control HostedControl
    {
      get { return m_hwBlockChartControl.HostedControl; }
      set { m_hwBlockChartControl.HostedControl = value; }
    }

    [Browsable(false)]
    public CellNavigator Navigator
    {
      get { return m_navigator; }
    }

    protected void NotifyCellUpdated()
    {
      EndDraw();
      Invalidate(true);
    }

    protected void cmNextPage_Click(object sender, EventArgs e)
    {
      m_navigator.ShowNextCell(true);
    }

    protected void cmPreviousPage_Click(object sender, EventArgs e)
    {
      m_navigator.ShowPrevCell(true);
    }

    #region Tool strips

    [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PluginSettings PluginSettings
    {
      get { return m_settings; }
      set
      {
        m_settings = value;
        for (int i = 0; m_settings != null && i < m_settings.Count; i++)
        {
          ToolStrip strip = m_settings.GetToolStrip(i);
          if (strip != null)
          {
            Controls.Add(strip);
            SetToolStripSettings(i, m_settings.GetToolShowSettings(i));
          }
        }
      }
    }

    public ToolStrip GetToolStrip(int nIndex)
    {
      return (m_settings != null) ? m_settings.GetToolStrip(nIndex) : null;
    }

    /// <summary>
    /// Gets how a tool strip is shown: as the strip is now, or as it was last set.
    /// </summary>
    public ToolStripSettings GetToolStripSettings(int nIndex, bool bCurrent)
    {
      ToolStripSettings settings = m_settings.GetToolShowSettings(nIndex);
      ToolStrip strip = GetToolStrip(nIndex);
      if (bCurrent && strip != null)
      {
        settings.Visible = strip.Visible;
        settings.DockStyle = strip.Dock;
      }
      return settings;
    }

    public void SetToolStripSettings(int nIndex, ToolStripSettings settings)
    {
      m_settings.SetToolShowSettings(nIndex, settings);
      ToolStrip strip = GetToolStrip(nIndex);
      if (strip != null && settings != null)
      {
        strip.Visible = settings.Visible;
        strip.Dock = settings.DockStyle;
      }
    }

    #endregion

    #region Content input

    public void OnGridGotFocus(EventArgs e)
    {
      CellPlugin cell = Cell;
      if (cell != null)
        cell.ActivateCell();
    }

    public void OnGridKeyDown(KeyEventArgs e)
    {
      if (Cell != null)
        Cell.OnKeyDown(e);
    }

    public void OnGridMouseClick(MouseEventArgs e)
    {
      if (Cell != null)
        Cell.OnMouseClick(e);
    }

    public void OnGridMouseDoubleClick(MouseEventArgs e)
    {
      if (Cell != null)
        Cell.OnMouseDoubleClick(e);
    }

    public void OnGridMouseDown(MouseEventArgs e)
    {
      CellPlugin cell = Cell;
      if (cell == null)
        return;
      cell.ActivateCell();
      cell.OnMouseDown(e);
    }

    public void OnGridMouseEnter(EventArgs e)
    {
      if (Cell != null)
        Cell.OnMouseEnter(e);
    }

    public void OnGridMouseLeave(EventArgs e)
    {
      if (Cell != null)
        Cell.OnMouseLeave(e);
    }

    public void OnGridMouseMove(MouseEventArgs e)
    {
      if (Cell != null)
        Cell.OnMouseMove(e);
    }

    public void OnGridMouseUp(MouseEventArgs e)
    {
      if (Cell != null)
        Cell.OnMouseUp(e);
    }

    #endregion
  }

  /// <summary>
  /// Turns the symbol pages of a cell view, skipping the pages that are not enabled.
  /// </summary>
  internal class CellNavigator
  {
    private readonly ExtendedCellControlBase m_view;

    public CellNavigator(ExtendedCellControlBase view)
    {
      m_view = view;
    }

    private SymbolSectionsPage GetPage(int nStep, bool bEnabledOnly)
    {
      List<SymbolSectionsPage> pages = new List<SymbolSectionsPage>();
      m_view.ForAll(page =>
      {
        if (page.Enabled || !bEnabledOnly)
          pages.Add(page);
      });
      int n = pages.IndexOf(m_view.Display) + nStep;
      return (n >= 0 && n < pages.Count) ? pages[n] : null;
    }

    public bool CanShowNextCell(bool bEnabledOnly)
    {
      return GetPage(1, bEnabledOnly) != null;
    }

    public bool CanShowPrevCell(bool bEnabledOnly)
    {
      return GetPage(-1, bEnabledOnly) != null;
    }

    public void ShowNextCell(bool bEnabledOnly)
    {
      SymbolSectionsPage page = GetPage(1, bEnabledOnly);
      if (page != null)
        m_view.Display = page;
    }

    public void ShowPrevCell(bool bEnabledOnly)
    {
      SymbolSectionsPage page = GetPage(-1, bEnabledOnly);
      if (page != null)
        m_view.Display = page;
    }
  }

  /// <summary>
  /// The tool strips of a cell and how each is shown; kept by the cell while its views come and go.
  /// </summary>
  public class PluginSettings
  {
    private readonly ToolStrip[] m_strips;
    private readonly ToolStripSettings[] m_settings;

    public PluginSettings(int nCount)
    {
      m_strips = new ToolStrip[nCount];
      m_settings = new ToolStripSettings[nCount];
    }

    public int Count
    {
      get { return m_strips.Length; }
    }

    public ToolStrip GetToolStrip(int nIndex)
    {
      return m_strips[nIndex];
    }

    public void SetToolStrip(int nIndex, ToolStrip strip)
    {
      m_strips[nIndex] = strip;
    }

    public ToolStripSettings GetToolShowSettings(int nIndex)
    {
      if (m_settings[nIndex] == null)
        m_settings[nIndex] = new ToolStripSettings();
      return m_settings[nIndex];
    }

    public void SetToolShowSettings(int nIndex, ToolStripSettings settings)
    {
      m_settings[nIndex] = settings;
    }
  }

  /// <summary>
  /// Hosts a control with scroll bars for the area it draws; the control scrolls by the bars' positions.
  /// </summary>
  internal class ScrollHostControl : UserControl
  {
    private readonly HScrollBar m_hScroll = new HScrollBar();
    private readonly VScrollBar m_vScroll = new VScrollBar();
    private Control m_hosted;
    private Size m_scrollArea;

    public event ScrollEventHandler HScrollPositionChanged;
    public event ScrollEventHandler VScrollPositionChanged;

    public ScrollHostControl()
    {
      m_hScroll.Visible = false;
      m_vScroll.Visible = false;
      m_hScroll.Scroll += (s, e) => OnScrolled(HScrollPositionChanged, e);
      m_vScroll.Scroll += (s, e) => OnScrolled(VScrollPositionChanged, e);
      Controls.Add(m_hScroll);
      Controls.Add(m_vScroll);
    }

    public Control HostedControl
    {
      get { return m_hosted; }
      set
      {
        if (m_hosted != null)
          Controls.Remove(m_hosted);
        m_hosted = value;
        if (m_hosted != null)
          Controls.Add(m_hosted);
        UpdateScrollBars();
      }
    }

    public Size CustomScrollArea
    {
      get { return m_scrollArea; }
      set { m_scrollArea = value; }
    }

    public HScrollBar HScrollBar
    {
      get { return m_hScroll; }
    }

    public VScrollBar VScrollBar
    {
      get { return m_vScroll; }
    }

    /// <summary>
    /// Shows the scroll bars the area needs and fits the hosted control beside them; true if a bar came or went.
    /// </summary>
    public bool UpdateScrollBars()
    {
      Size client = ClientSize;
      bool bH = false, bV = false;
      for (int i = 0; i < 2; i++)
      {
        bV = m_scrollArea.Height > client.Height - (bH ? m_hScroll.Height : 0);
        bH = m_scrollArea.Width > client.Width - (bV ? m_vScroll.Width : 0);
      }
      bool bChanged = bH != m_hScroll.Visible || bV != m_vScroll.Visible;
      Size view = new Size(client.Width - (bV ? m_vScroll.Width : 0), client.Height - (bH ? m_hScroll.Height : 0));
      SetBar(m_hScroll, bH, m_scrollArea.Width, view.Width, HScrollPositionChanged);
      SetBar(m_vScroll, bV, m_scrollArea.Height, view.Height, VScrollPositionChanged);
      m_hScroll.Bounds = new Rectangle(0, view.Height, view.Width, m_hScroll.Height);
      m_vScroll.Bounds = new Rectangle(view.Width, 0, m_vScroll.Width, view.Height);
      if (m_hosted != null)
        m_hosted.Bounds = new Rectangle(Point.Empty, view);
      return bChanged;
    }

    private void SetBar(ScrollBar bar, bool bShow, int nTotal, int nPage, ScrollEventHandler handler)
    {
      int nOld = bar.Value;
      bar.Visible = bShow;
      bar.Maximum = Math.Max(nTotal - 1, 0);
      bar.LargeChange = Math.Max(nPage, 1);
      bar.SmallChange = Math.Max(Font.Height, 1);
      int nValue = bShow ? Math.Min(nOld, Math.Max(nTotal - nPage, 0)) : 0;
      if (nValue != nOld)
      {
        bar.Value = nValue;
        OnScrolled(handler, new ScrollEventArgs(ScrollEventType.ThumbPosition, nOld, nValue));
      }
    }

    private void OnScrolled(ScrollEventHandler handler, ScrollEventArgs e)
    {
      if (handler != null)
        handler(this, e);
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
      base.OnLayout(e);
      UpdateScrollBars();
    }
  }
}
