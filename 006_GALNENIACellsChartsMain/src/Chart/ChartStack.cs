using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.Client.Charting;
using CydaRo.Client.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The panes of a chart cell, stacked from top to bottom over one bar axis: lays them out and draws them
	/// from the visible start bar, and handles the resizing of panes and the dragging of overlays between them.
	/// </summary>
	public class ChartStack : ChartPanel
	{
		private readonly List<ChartNode> m_disabled = new List<ChartNode>();
		private int m_nBarPad = ChartManager.DefaultBarPad;
		private int m_nBarScale = ChartManager.DefaultBarScale;
		private int m_nTotalBars;
		private int m_nVisibleBars;
		private int m_nTrackerValueWidth = Tracker.BadWidth;
		private Rectangle m_rcLayout = Rectangle.Empty;
		private int m_nLayoutStart = -1;
		private Size m_totalSize = Size.Empty;
		private int m_nResizePane = -1;
		private int m_nResizeY;
		private int m_nResizeUpper;
		private int m_nResizeLower;
		private Overlay m_dragOverlay;
		private ChartPane m_dragPane;
		private bool m_bCopy;

		public ChartStack(ChartNode parent) : base(parent)
		{
		}

		public override string Name
		{
			get { return Resources.sChartCellView; }
		}

		#region Panes

		public new void Insert(ChartNode node, ChartNode nextNode)
		{
			base.Insert(node, nextNode);
			node.Parent = this;
			node.ContainerInfo = ContainerInfo;
		}

		public void Swap(ChartNode node, ChartNode otherNode)
		{
			PSList<ChartNode> nodes = Children;
			if (otherNode == null)
			{
				nodes.Remove(node);
				nodes.Add(node);
				return;
			}
			int nIndex = nodes.IndexOf(node);
			int nOther = nodes.IndexOf(otherNode);
			nodes[nIndex] = otherNode;
			nodes[nOther] = node;
		}

		public void Enable(ChartNode node)
		{
			m_disabled.Remove(node);
		}

		public void Disable(ChartNode node)
		{
			if (!m_disabled.Contains(node))
				m_disabled.Add(node);
			node.Bounds = Rectangle.Empty;
		}

		private List<ChartPane> Panes
		{
			get
			{
				List<ChartPane> panes = new List<ChartPane>();
				for (int n = 0; n < ChildCount; n++)
				{
					ChartPane pane = this[n] as ChartPane;
					if (pane != null && pane.Overlays != null && !m_disabled.Contains(pane))
						panes.Add(pane);
				}
				return panes;
			}
		}

		private ChartPane PaneAt(Point pt)
		{
			foreach (ChartPane pane in Panes)
			{
				if (pane.Bounds.Contains(pt))
					return pane;
			}
			return null;
		}

		/// <summary>
		/// Gets the index of the divider under a point (the index of the pane above it), or -1.
		/// </summary>
		public int PaneIndexAt(Point pt)
		{
			List<ChartPane> panes = Panes;
			for (int n = 0; n < panes.Count - 1; n++)
			{
				Rectangle rc = panes[n].Bounds;
				Rectangle rcDivider = Rectangle.FromLTRB(rc.Left, rc.Bottom, rc.Right, panes[n + 1].Bounds.Top);
				if (rcDivider.Contains(pt))
					return n;
			}
			return -1;
		}

		public bool IsPanelResizeable(int nPane)
		{
			List<ChartPane> panes = Panes;
			return nPane >= 0 && nPane < panes.Count - 1 && panes[nPane].CanSize && panes[nPane + 1].CanSize;
		}

		public bool ResizePanel(int nPane)
		{
			if (!IsPanelResizeable(nPane))
				return false;
			List<ChartPane> panes = Panes;
			m_nResizePane = nPane;
			m_nResizeY = panes[nPane].Bounds.Bottom;
			m_nResizeUpper = panes[nPane].AdjustedHeight;
			m_nResizeLower = panes[nPane + 1].AdjustedHeight;
			return true;
		}

		#endregion

		#region Bars

		public int BarPad
		{
			get { return m_nBarPad; }
			set { m_nBarPad = value; }
		}

		public int BarScale
		{
			get { return m_nBarScale; }
			set { m_nBarScale = value; }
		}

		public int TotalBarSize
		{
			get { return 1 + m_nBarScale * 2 + m_nBarPad; }
		}

		public int TotalBars
		{
			get { return m_nTotalBars; }
			set { m_nTotalBars = Math.Max(0, value); }
		}

		/// <summary>
		/// Gets the number of bars wholly shown in the overlay areas.
		/// </summary>
		public int FullVisibleBars
		{
			get { return m_nVisibleBars; }
		}

		public int ExtraBarsWidth
		{
			get { return Math.Max(0, m_nTotalBars - m_nVisibleBars) * TotalBarSize; }
		}

		public int GetValidVisibleStart(int nStart)
		{
			return Math.Max(0, Math.Min(nStart, m_nTotalBars - m_nVisibleBars));
		}

		/// <summary>
		/// Makes the start bar a valid one and gets the bar after the last one shown; returns <b>true</b> when the start changed.
		/// </summary>
		public bool GetVisibleBars(ref int nBar, out int nMaxBar)
		{
			int nStart = GetValidVisibleStart(nBar);
			nMaxBar = Math.Min(m_nTotalBars, nStart + m_nVisibleBars + 1);
			bool bChanged = nStart != nBar;
			nBar = nStart;
			return bChanged;
		}

		/// <summary>
		/// Gets the bar under a horizontal position from the start bar given; returns <b>true</b>, with the
		/// valid start instead, when the start given was no longer valid.
		/// </summary>
		public bool GetBarAt(int x, ref int nBar)
		{
			int nStart = GetValidVisibleStart(nBar);
			if (nStart != nBar)
			{
				nBar = nStart;
				return true;
			}
			List<ChartPane> panes = Panes;
			if (panes.Count > 0)
			{
				Rectangle rc = panes[0].OverlayArea.RangeArea;
				int nOffset = (x < rc.Right) ? (rc.Right - 1 - x) / TotalBarSize : 0;
				nBar = Math.Max(nStart, Math.Min(nStart + nOffset, m_nTotalBars - 1));
			}
			return false;
		}

		/// <summary>
		/// Moves a horizontal position to the middle of the bar under it.
		/// </summary>
		public int ClipCursorX(int x, int nStart)
		{
			List<ChartPane> panes = Panes;
			if (panes.Count == 0 || m_nTotalBars == 0)
				return x;
			Rectangle rc = panes[0].OverlayArea.RangeArea;
			int nBar = nStart;
			GetBarAt(x, ref nBar);
			return rc.Right - (nBar - nStart + 1) * TotalBarSize + (TotalBarSize - m_nBarPad) / 2;
		}

		public void UpdateOverlays(ref int nValueBase)
		{
			foreach (ChartPane pane in Panes)
				pane.OD(ref nValueBase);
		}

		public void UpdateValues(IDisplayInfo displayInfo, BarScroll barScroll, int nBars)
		{
			if (displayInfo == null)
				return;
			foreach (ChartPane pane in Panes)
			{
				if (barScroll != BarScroll.None && nBars > 0)
					pane.ScrollValues(displayInfo, barScroll, nBars);
				else
					pane.UpdateValues(displayInfo, nBars);
			}
		}

		public void UpdateTotalBars(IDisplayInfo displayInfo, int nBars)
		{
			UpdateTotalBars(displayInfo, BarScroll.None, nBars);
		}

		public void UpdateTotalBars(IDisplayInfo displayInfo, BarScroll barScroll, int nBars)
		{
			TotalBars = displayInfo.TotalBars;
			UpdateValues(displayInfo, barScroll, nBars);
			m_nLayoutStart = -1;
		}

		#endregion

		#region Styles

		public Color BackColor { get; set; }
		public Color CursorLabelBackColor { get; set; }
		public Color CursorLabelTextColor { get; set; }
		public Color GridColor { get; set; }
		public Color SessionBreaksColor { get; set; }
		public Color TextColor { get; set; }
		public Color TimeAreaBackColor { get; set; }
		public Color TimeAreaLinesColor { get; set; }
		public Color TimeAreaTextColor { get; set; }
		public Color ValueAreaBackColor { get; set; }
		public Color ValueAreaLinesColor { get; set; }
		public Color ValueAreaTextColor { get; set; }
		public bool ShowCrosshairs { get; set; }
		public bool ShowCursorLabel { get; set; }
		public bool ShowGrid { get; set; }
		public bool ShowLegend { get; set; }
		public bool ShowSessionBreaks { get; set; }
		public bool ShowTimeArea { get; set; }
		public bool ShowValueLabels { get; set; }
		public bool ShowValuesOnLeft { get; set; }
		public bool ShowValuesOnRight { get; set; }

		/// <summary>
		/// Gives each pane the areas, axes and colors the chart settings ask for; the time area shows under the last pane.
		/// </summary>
		public void UpdateLayout()
		{
			List<ChartPane> panes = Panes;
			for (int n = 0; n < panes.Count; n++)
				UpdateLayout(panes[n], n == panes.Count - 1);
		}

		private void UpdateLayout(ChartPane pane, bool bLast)
		{
			if (pane.Style == null)
				pane.Style = new ChartPaneStyle();
			pane.Style.BackColor = BackColor;
			pane.Style.TextColor = TextColor;
			pane.CursorLabelBackColor = CursorLabelBackColor;
			pane.CursorLabelTextColor = CursorLabelTextColor;

			TimeBarAxis timeAxis = pane.XAxis as TimeBarAxis;
			if (timeAxis == null)
			{
				TimeBarAxisStyle style = new TimeBarAxisStyle();
				style.Side = ChartSideStyle.Top;
				style.Side2 = ChartSideStyle.Bottom;
				timeAxis = new TimeBarAxis();
				timeAxis.Style = style;
				pane.XAxis = timeAxis;
			}
			timeAxis.Show2 = ShowTimeArea && bLast;
			timeAxis.BarPad = m_nBarPad;
			timeAxis.BarScale = m_nBarScale;
			UpdateAxis(timeAxis, TimeAreaBackColor, TimeAreaTextColor, TimeAreaLinesColor);
			timeAxis.BreakLine = ShowSessionBreaks ? NewLine(SessionBreaksColor) : null;

			ValueAxis valueAxis = pane.YAxis as ValueAxis;
			if (valueAxis == null)
			{
				valueAxis = new ValueAxis();
				pane.YAxis = valueAxis;
			}
			valueAxis.Show = ShowValuesOnLeft;
			valueAxis.Show2 = ShowValuesOnRight;
			valueAxis.LabelType = ShowValueLabels ? LabelType.Normal : LabelType.None;
			UpdateAxis(valueAxis, ValueAreaBackColor, ValueAreaTextColor, ValueAreaLinesColor);

			OverlayArea overlayArea = pane.OverlayArea as OverlayArea;
			OverlayAreaStyle areaStyle = overlayArea.Style as OverlayAreaStyle;
			areaStyle.BackColor = BackColor;
			areaStyle.TextColor = TextColor;
			areaStyle.CrosshairType = ShowCrosshairs ? CrosshairType.Cursor : CrosshairType.None;

			LegendArea legend = pane.LegendArea as LegendArea;
			if (legend == null)
			{
				legend = new LegendArea();
				legend.Style = new LegendAreaStyle();
				pane.LegendArea = legend;
			}
			legend.Show = ShowLegend;
			legend.BackColor = BackColor;
			legend.TextColor = TextColor;
		}

		private void UpdateAxis(ChartAxis axis, Color back, Color text, Color lines)
		{
			axis.BackColor = back;
			axis.TextColor = text;
			axis.Line = NewLine(lines);
			axis.MajorGridLine = ShowGrid ? NewLine(GridColor) : null;
			axis.ShowCursorLabel = ShowCursorLabel;
		}

		private static LineRenderer NewLine(Color color)
		{
			LineRenderer line = new LineRenderer();
			line.Color = color;
			return line;
		}

		#endregion

		#region Layout

		public override Size TotalSize
		{
			get { return m_totalSize; }
		}

		public int TrackerValueWidth
		{
			get { return m_nTrackerValueWidth; }
		}

		public void UpdateContent(IChartDraw draw)
		{
			foreach (ChartPane pane in Panes)
				SetStyles(pane, draw);
		}

		private static void SetStyles(ChartPane pane, IChartDraw draw)
		{
			try
			{
				pane.SetStyles(draw);
			}
			catch
			{
				IBarAxis barAxis = pane.XAxis as IBarAxis;
				if (barAxis != null)
					((BarAxis)barAxis).BarStyles = null;
			}
		}

		/// <summary>
		/// Lays the panes out in the bounds from the start bar given, their tops moved by an offset.
		/// </summary>
		public void Draw(IChartDraw draw, Rectangle rcBounds, int nStart, int nOffsetY)
		{
			rcBounds.Y = nOffsetY;
			Layout(draw as OverlayDraw, rcBounds, nStart);
		}

		/// <summary>
		/// Lays the panes out again when the bounds or the start bar changed; returns <b>true</b> when it did.
		/// </summary>
		public bool Draw(IChartDraw draw, Rectangle rcBounds, int nStart)
		{
			if (rcBounds == m_rcLayout && nStart == m_nLayoutStart)
				return false;
			Layout(draw as OverlayDraw, rcBounds, nStart);
			return true;
		}

		private void Layout(OverlayDraw draw, Rectangle rcBounds, int nStart)
		{
			UpdateLayout();
			m_rcLayout = rcBounds;
			m_nLayoutStart = nStart;
			Bounds = rcBounds;
			List<ChartPane> panes = Panes;
			int nPanes = panes.Count;
			m_totalSize = Size.Empty;
			if (nPanes == 0)
				return;

			// first pass: the room each pane's axes and legend take, and how far in its overlay area starts
			int nDivider = (DividerType != DividerType.None) ? ChartManager.DividerY : 0;
			int[] weights = new int[nPanes];
			int[] extras = new int[nPanes];
			int[] lefts = new int[nPanes];
			int[] rights = new int[nPanes];
			int nWeights = 0;
			int nExtras = 0;
			int nLeft = 0;
			int nRight = 0;
			for (int n = 0; n < nPanes; n++)
			{
				ChartPane pane = panes[n];
				weights[n] = (pane.AdjustedHeight > 0) ? pane.AdjustedHeight : ChartManager.DefaultPanePixels;
				nWeights += weights[n];
				Rectangle rc = new Rectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width, Math.Max(rcBounds.Height, 1));
				LayoutPane(draw, pane, rc, nStart, weights[n]);
				Rectangle rcRange = pane.OverlayArea.RangeArea;
				extras[n] = rc.Height - rcRange.Height;
				lefts[n] = rcRange.Left - rc.Left;
				rights[n] = rc.Right - rcRange.Right;
				nExtras += extras[n];
				nLeft = Math.Max(nLeft, lefts[n]);
				nRight = Math.Max(nRight, rights[n]);
			}

			// second pass: share the height left by the pane weights, the overlay areas lined up
			int nRoom = Math.Max(0, rcBounds.Height - nExtras - nDivider * (nPanes - 1));
			int nTop = rcBounds.Top;
			int nShared = 0;
			for (int n = 0; n < nPanes; n++)
			{
				int nRange = (n == nPanes - 1) ? nRoom - nShared : nRoom * weights[n] / nWeights;
				nShared += nRange;
				int nX = rcBounds.Left + nLeft - lefts[n];
				Rectangle rc = new Rectangle(nX, nTop, rcBounds.Right - nRight + rights[n] - nX, extras[n] + nRange);
				LayoutPane(draw, panes[n], rc, nStart, nRange);
				nTop = rc.Bottom + nDivider;
			}

			m_totalSize = new Size(rcBounds.Width, nTop - nDivider - rcBounds.Top);
			m_nVisibleBars = Math.Max(0, panes[0].OverlayArea.RangeArea.Width / TotalBarSize);
			m_nTrackerValueWidth = Tracker.BadWidth;
			ValueAxis valueAxis = panes[0].YAxis as ValueAxis;
			if (valueAxis != null && valueAxis.IsVisible)
				m_nTrackerValueWidth = Math.Max(valueAxis.Bounds.Width, valueAxis.Bounds2.Width);
		}

		private void LayoutPane(OverlayDraw draw, ChartPane pane, Rectangle rc, int nStart, int nRange)
		{
			int nBars = Math.Max(1, rc.Width / TotalBarSize);
			draw.Bar = nStart;
			draw.MaxBar = Math.Min(m_nTotalBars, nStart + nBars);
			SetStyles(pane, draw);
			pane.AdjustedHeight = nRange;
			int nDesired, nMin, nStacked;
			pane.CalcYExtent(draw, new OverlaySize(nStart, nBars, rc.Width, rc.Height), nRange, out nDesired, out nMin, out nStacked);
			pane.PrepareLayout();
			SizeExtent axisSize;
			pane.AxisChanged(out axisSize, draw.Graphics);
			pane.AxisSize = axisSize;
			pane.MinimalLayout(draw, rc);
			pane.EndLayout(draw);
		}

		#endregion

		#region Drawing

		public override void BeginDraw(IChartDraw draw)
		{
			foreach (ChartPane pane in Panes)
				pane.BeginDraw(draw);
		}

		public override void EndDraw()
		{
			foreach (ChartPane pane in Panes)
				pane.EndDraw();
			m_nResizePane = -1;
			m_dragOverlay = null;
			m_dragPane = null;
			m_rcLayout = Rectangle.Empty;
		}

		public override void Draw(IChartDraw draw)
		{
			List<ChartPane> panes = Panes;
			if (panes.Count == 0)
			{
				Canvas.FillRectangle(draw.Graphics, BackColor, draw.ClipBounds);
				return;
			}
			base.Draw(draw);
			if (DividerType == DividerType.None)
				return;
			for (int n = 0; n < panes.Count - 1; n++)
			{
				Rectangle rc = panes[n].Bounds;
				Rectangle rcDivider = Rectangle.FromLTRB(rc.Left, rc.Bottom, rc.Right, panes[n + 1].Bounds.Top);
				if (!rcDivider.IntersectsWith(draw.ClipBounds))
					continue;
				Canvas.FillRectangle(draw.Graphics, SystemColors.Control, rcDivider);
				if (DividerType == DividerType.Raised)
					ControlPaint.DrawBorder3D(draw.Graphics, rcDivider, Border3DStyle.Raised);
			}
		}

		public void DrawCrosshairs(Point pt)
		{
			SetCrosshairsPosition(pt);
		}

		public void DoMouseMove(Point pt)
		{
			OnMouseMove(pt);
			LastCursor = pt;
		}

		public void OnMouseLeave(EventArgs e)
		{
			DoMouseMove(Point.Empty);
			SetCrosshairsPosition(Point.Empty);
		}

		public void DontAutoHideTrackerItems(Point pt)
		{
		}

		#endregion

		#region Overlays

		public override bool IsOverlaySelected
		{
			get
			{
				foreach (ChartPane pane in Panes)
				{
					if (pane.IsOverlaySelected)
						return true;
				}
				return false;
			}
		}

		public bool OnDelete()
		{
			bool bDeleted = false;
			foreach (ChartPane pane in Panes)
			{
				if (pane.DeleteSelected())
					bDeleted = true;
			}
			return bDeleted;
		}

		public void OnDoubleClick(IChartDraw draw, Point pt, out Overlay overlay)
		{
			overlay = null;
			ChartPane pane = PaneAt(pt);
			if (pane != null && pane.FindSelected(draw, pt, out overlay) == HitTestMatch.None)
				overlay = null;
		}

		public bool IsDragging
		{
			get { return m_nResizePane >= 0 || m_dragOverlay != null; }
		}

		public bool IsInputKey(Keys keyData)
		{
			return IsDragging;
		}

		/// <summary>
		/// Selects the overlay under a point and starts dragging it, to move (or copy) it to another pane.
		/// </summary>
		public void InitiateDragging(IChartDraw draw, Point pt, bool bCopy)
		{
			ChartPane pane = PaneAt(pt);
			if (pane == null)
				return;
			pane.ClickSelect(draw, pt, (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
			Overlay overlay;
			if (pane.FindSelected(draw, pt, out overlay) != HitTestMatch.None && overlay != null)
			{
				m_dragOverlay = overlay;
				m_dragPane = pane;
				m_bCopy = bCopy;
			}
		}

		/// <summary>
		/// Moves the divider being dragged, or the overlay being dragged to the pane under the point; returns <b>true</b> when it changed the chart.
		/// </summary>
		public bool ContinueDragging(Point pt)
		{
			List<ChartPane> panes = Panes;
			if (m_nResizePane >= 0 && m_nResizePane < panes.Count - 1)
			{
				ChartPane upper = panes[m_nResizePane];
				ChartPane lower = panes[m_nResizePane + 1];
				int nMove = pt.Y - m_nResizeY;
				nMove = Math.Max(1 - m_nResizeUpper, Math.Min(nMove, m_nResizeLower - 1));
				if (upper.AdjustedHeight == m_nResizeUpper + nMove)
					return false;
				upper.AdjustedHeight = m_nResizeUpper + nMove;
				lower.AdjustedHeight = m_nResizeLower - nMove;
				m_rcLayout = Rectangle.Empty;
				return true;
			}

			ChartPane target = PaneAt(pt);
			if (m_dragOverlay == null || target == null || target == m_dragPane)
				return false;
			Overlay overlay = m_dragOverlay;
			if (m_bCopy)
			{
				overlay = m_dragOverlay.Clone(true, true) as Overlay;
				m_bCopy = false;
			}
			else
				m_dragPane.Overlays.RemoveObject(overlay);
			target.Overlays.InsertObject(overlay, null);
			m_dragOverlay = overlay;
			m_dragPane = target;
			ChartCanvas canvas = ChartParent as ChartCanvas;
			if (canvas != null && canvas.CellWindow != null)
				canvas.CellWindow.UpdateCell();
			return true;
		}

		#endregion
	}
}
