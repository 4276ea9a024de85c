using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Plugins;

namespace GALNENIA.Cells.Boxes.BlockChart
{
  /// <summary>
  /// The tools of a block chart: the overlay its blocks show, and whether and in which order the blocks are sorted by it.
  /// </summary>
  internal class OverlayToolStrip : ToolStrip
  {
    private readonly ToolStripComboBox m_overlays = new ToolStripComboBox();
    private readonly ToolStripButton m_sort = new ToolStripButton();
    private readonly ToolStripComboBox m_order = new ToolStripComboBox();
    private bool m_bUpdating;

    public OverlayToolStrip()
    {
      m_overlays.DropDownStyle = ComboBoxStyle.DropDownList;
      m_overlays.ToolTipText = Resources.sBlockChartActiveOverlayTip;
      m_overlays.SelectedIndexChanged += (s, e) => OnOverlayChanged();
      m_sort.Text = Resources.sSort;
      m_sort.CheckOnClick = true;
      m_sort.CheckedChanged += (s, e) => OnSortChanged();
      m_order.DropDownStyle = ComboBoxStyle.DropDownList;
      m_order.ToolTipText = Resources.sBlockChartSortOrderTip;
      m_order.Items.AddRange(new object[] { A.SortOrderCell.GetTypeString(SortOrder.Ascending), A.SortOrderCell.GetTypeString(SortOrder.Descending) });
      m_order.SelectedIndexChanged += (s, e) => OnSortChanged();
      Items.AddRange(new ToolStripItem[] { new ToolStripLabel(Resources.sActiveOverlay), m_overlays, m_sort, m_order });
    }

    public BlockChartControl ControlParent { get; set; }

    public ExtendedCellControl CellContainer { get; set; }

    private BlockChartCell Cell
    {
      get { return (ControlParent != null) ? ControlParent.Cell : null; }
    }

    /// <summary>
    /// Lists the cell's overlays with the active one and its sort, and sizes the lists to their items.
    /// </summary>
    public void InitItemWidths(bool bForce)
    {
      BlockChartCell cell = Cell;
      m_bUpdating = true;
      try
      {
        m_overlays.Items.Clear();
        for (int i = 0; cell != null && i < cell.Overlays.Count; i++)
          m_overlays.Items.Add(cell.Overlays[i].Caption);
        int nActive = (cell != null) ? cell.ActiveOverlayIndex : -1;
        m_overlays.SelectedIndex = (nActive < m_overlays.Items.Count) ? nActive : -1;
        OverlaySort sort = (cell != null) ? cell.SortOverlays[0] : null;
        m_sort.Checked = sort != null && sort.Enabled;
        m_order.SelectedIndex = (sort != null && sort.SortOrder == SortOrder.Descending) ? 1 : 0;
        int nWidth = 60;
        foreach (object item in m_overlays.Items)
          nWidth = Math.Max(nWidth, TextRenderer.MeasureText(item.ToString(), Font).Width + 24);
        m_overlays.Width = nWidth;
      }
      finally
      {
        m_bUpdating = false;
      }
    }

    private void OnOverlayChanged()
    {
      if (!m_bUpdating && ControlParent != null && m_overlays.SelectedIndex >= 0)
      {
        ControlParent.ActiveOverlayIndex = m_overlays.SelectedIndex;
        OnSortChanged();
      }
    }

    private void OnSortChanged()
    {
      BlockChartCell cell = Cell;
      if (m_bUpdating || cell == null || cell.ActiveOverlayIndex < 0)
        return;
      OverlaySort sort = cell.SortOverlays[0];
      sort.Index = cell.ActiveOverlayIndex;
      sort.Enabled = m_sort.Checked;
      sort.SortOrder = (m_order.SelectedIndex == 1) ? SortOrder.Descending : SortOrder.Ascending;
      cell.UpdateDataLink();
      PSSDK.Modified = true;
    }
  }
}
