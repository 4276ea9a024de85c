/*
 * Models one chart pane, which owns an overlay (data) area, optional title and legend areas, up to
 * four axes (X, X2, Y, Y2) and a collection of overlays, and passes each drawing, layout and input
 * request on to them. A render pass goes through BeginDraw, Draw and EndDraw. Layout work is split
 * across PrepareLayout, CalcYExtent and CalcYValue (which size the value ranges from an
 * OverlaySize), MinimalLayout (which divides the pane rectangle into areas), CalcBounds and
 * EndLayout. Most entry points first set the OverlayDraw's Pane to this pane, so that overlay
 * drawing and hit testing run against it. The cursor, selection, zoom and grid helpers then
 * invalidate the affected parts of the parent control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// Pane node in the chart tree. The parameterless constructor leaves the overlay area null, so
	/// a deserialized pane must supply one or _OnDeserialized rejects it.
	/// </summary>
	[Serializable]
	public class ChartPane : ChartNode, IChartPane
	{
		/// <summary>
		/// Legend drawn beside the data. It is optional, and a null legend is skipped in drawing,
		/// layout and size checks.
		/// </summary>
		LegendArea m_legendArea;
		OverlayArea m_overlayArea;
		/// <summary>
		/// Must not be None after deserialization. CalcYExtent also reserves the extra top, bottom
		/// and stacked space only for the Chart type.
		/// </summary>
		ChartPaneType m_paneType;
		ChartPaneStyle m_style;
		TitleArea m_titleArea;
		ChartAxis m_xAxis;
		ChartAxis m_xAxis2;
		ChartAxis m_yAxis;
		ChartAxis m_yAxis2;

		/// <summary>
		/// A value of -1 means no adjusted height has been set. CalcYExtent then uses its caller's
		/// height, and DefaultRangeHeight uses 100.
		/// </summary>
		int m_nAdjustedHeight = -1;
		int m_nAdjustedWidth = -1;
		/// <summary>
		/// Left and Right extents of the axes. HeightFromRange adds them to the range height, and
		/// PixelsForRange subtracts them.
		/// </summary>
		SizeExtent m_axisSize = SizeExtent.Default;
		OverlayRange m_defaultRange = OverlayRange.Default;
		SizeExtent m_otherBorderSize = SizeExtent.Default;
		OverlayCollection m_overlays = new OverlayCollection();
		/// <summary>
		/// Last cursor position. Point.Empty means no cursor, and in that case DrawCursor draws no
		/// labels.
		/// </summary>
		Point m_ptCursor = Point.Empty;
		/// <summary>
		/// Rectangle left after the title and axes have claimed their space in MinimalLayout.
		/// GetYAxes measures from its top and bottom edges.
		/// </summary>
		Rectangle m_rcTotalArea = Rectangle.Empty;

		//////////////////////////////////////////////////////////////////////
		// Initialization	

		public ChartPane()
		{
		}

		public ChartPane(ChartNode root, ChartPaneType paneType)
			: base(root)
		{
			// Goes through the property setter, so the value must be a concrete OverlayArea or the
			// setter throws.
			OverlayArea = new OverlayArea();
			PaneType = paneType;
		}

		//////////////////////////////////////////////////////////////////////
		// Public API

		public int HitTestStack(int x, int y, int nMode)
		{
			// Stack hit testing is available only when the primary X axis implements
			// IStackHitTest. Otherwise int.MinValue is returned as the no-result value.
			IStackHitTest hitTest = m_xAxis as IStackHitTest;
			if (hitTest != null)
				return hitTest.HitTestStack(this, x, y, nMode);
			else
				return int.MinValue;
		}

		public int HitTestStackSize(int x, int y, int nMode)
		{
			// Returns -1 when the X axis cannot hit-test stacks. HitTestStack uses int.MinValue
			// for the same case.
			IStackHitTest hitTest = m_xAxis as IStackHitTest;
			if (hitTest != null)
				return hitTest.HitTestStackSize(this, x, y, nMode);
			else
				return -1;
		}

		public void SetStyles(IChartDraw draw)
		{
			Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
			draw2.Pane = this;

			// Each X axis that is a bar axis refreshes its styles from the draw object. The Y axes
			// are not touched.
			IBarAxis barAxis = m_xAxis as IBarAxis;
			if (barAxis != null)
				barAxis.UpdateStyles(draw);

			barAxis = m_xAxis2 as IBarAxis;
			if (barAxis != null)
				barAxis.UpdateStyles(draw);
		}

		public override void SetCursor(Point ptCursor)
		{
			// CursorStyle is None when no axis shows a cursor label, and then the stored cursor
			// position is not updated either.
			CursorLabelStyle cursorStyle = CursorStyle;
			if (cursorStyle == CursorLabelStyle.None)
				return;

			// An axis group is invalidated only when its label is shown and the cursor actually
			// moved along that direction. For example, a purely vertical move leaves bnX false and
			// repaints only the Y axes.
			bool bnX = (((cursorStyle & CursorLabelStyle.X) != 0) && (m_ptCursor.X != ptCursor.X));
			bool bnY = (((cursorStyle & CursorLabelStyle.Y) != 0) && (m_ptCursor.Y != ptCursor.Y));
			m_ptCursor = ptCursor;

			// When both directions change, the X axes are invalidated without an immediate update.
			// The single Update then comes from Invalidate_YAxes.
			if (bnX)
				Invalidate_XAxes(!bnY);
			if (bnY)
				Invalidate_YAxes(true);
		}

		public override void DrawCursor(IChartDraw draw, Point ptCursor)
		{
			// The position is stored even when it is empty, so that later SetCursor calls compare
			// against the latest drawn point.
			m_ptCursor = ptCursor;

			if (!m_ptCursor.IsEmpty)
			{
				Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
				draw2.Pane = this;

				Brush textBrush = m_style.CursorLabelTextBrush;
				Brush backBrush = m_style.CursorLabelBackBrush;

				// Each axis draws its own cursor label with the pane style's brushes, and only if
				// it reports its cursor as visible.
				if (m_xAxis != null && m_xAxis.IsCursorVisible)
				{
					m_xAxis.DrawCursor(draw, m_ptCursor, textBrush, backBrush);
				}
				if (m_xAxis2 != null && m_xAxis2.IsCursorVisible)
				{
					m_xAxis2.DrawCursor(draw, m_ptCursor, textBrush, backBrush);
				}
				if (m_yAxis != null && m_yAxis.IsCursorVisible)
				{
					m_yAxis.DrawCursor(draw, m_ptCursor, textBrush, backBrush);
				}
				if (m_yAxis2 != null && m_yAxis2.IsCursorVisible)
				{
					m_yAxis2.DrawCursor(draw, m_ptCursor, textBrush, backBrush);
				}
			}
		}

		public void DrawData(DeviceContext dc, Point pt, Rectangle rRepaint)
		{
			// Data drawing is handed entirely to the overlay area, with the device context, origin
			// and repaint rectangle.
			m_overlayArea.DrawData(dc, pt, rRepaint);
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are left out of builds that
		/// do not define TRACE.
		/// </summary>
		[Conditional("TRACE")]
		public void TraceAreas(int level)
		{
		}

		//////////////////////////////////////////////////////////////////////
		// Methods -- Public

		public override void BeginDraw(IChartDraw draw)
		{
			Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
			draw2.Pane = this;

			if (m_titleArea != null)
				m_titleArea.BeginDraw(draw);

			if (m_xAxis != null)
				m_xAxis.BeginDraw(draw);

			if (m_xAxis2 != null)
				m_xAxis2.BeginDraw(draw);

			if (m_yAxis != null)
				m_yAxis.BeginDraw(draw);

			if (m_yAxis2 != null)
				m_yAxis2.BeginDraw(draw);

			if (m_legendArea != null)
				m_legendArea.BeginDraw(draw);

			// The overlay area and the overlays begin last. EndDraw ends them first.
			m_overlayArea.BeginDraw(draw);

			m_overlays.BeginDraw(draw);
		}

		public override void Draw(IChartDraw draw)
		{
			Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
			draw2.Pane = this;

			Rectangle bounds = Bounds;
			Rectangle rClip = draw.PaneClip;
			// A pane that lies wholly outside the pane clip draws nothing and does not touch the
			// clip state.
			if (!bounds.IntersectsWith(rClip))
				return;

			Graphics g = draw.Graphics;
			// The clip set here is restored in the finally block, even after the early return
			// below or an exception.
			ClipState savedClip = draw.BeginClip(rClip);
			try
			{
				draw.DrawAll = true;
				// A legend is drawn only if it exists, is shown and has content. The same flag
				// tells overlays whether to emit legend entries.
				bool bDrawLegend = (m_legendArea != null && m_legendArea.Show && !m_legendArea.Legend.IsEmpty);
				draw.DrawLegends = bDrawLegend;
				draw.DrawLabels = true;
				draw.DrawSelection = false;

				if (m_titleArea != null)
					m_titleArea.Draw(draw);

				if (m_xAxis != null)
					m_xAxis.Draw(draw);

				if (m_xAxis2 != null)
					m_xAxis2.Draw(draw);

				if (m_yAxis != null)
					m_yAxis.Draw(draw);

				if (m_yAxis2 != null)
					m_yAxis2.Draw(draw);

				Rectangle rOverlayArea = m_overlayArea.Bounds;

				// When the data area is outside the clip, the rest is skipped only if a legend is
				// being drawn and also lies outside the clip. With no legend, drawing continues.
				if (!rOverlayArea.IntersectsWith(rClip))
				{
					if (bDrawLegend && !rClip.IntersectsWith(m_legendArea.Bounds))
						return;
				}

				if (bDrawLegend)
					m_legendArea.Draw(draw);

				// Clears the data area before the overlays paint, so earlier frames do not show
				// through.
				g.FillRectangle(draw.BackBrush, rOverlayArea);

				// While background overlays are drawn, this records whether any enabled overlay is
				// selected, which triggers the separate selection pass at the end.
				bool bDrawSelect = false;
				int nOverlayCount = m_overlays.Count;
				int i;
				Overlay ov;
				for (i = 0; i < nOverlayCount; ++i)
				{
					ov = m_overlays[i];
					if (ov.Enabled)
					{
						if (ov.Selected)
							bDrawSelect = true;

						if (ov.Background)
							draw2.Draw(ov);
					}
				}

				// Grid lines are drawn after the background overlays and before the foreground
				// ones, so they sit between the two layers.
				if (m_xAxis != null)
					m_xAxis.DrawGridLines(draw);

				if (m_xAxis2 != null)
					m_xAxis2.DrawGridLines(draw);

				if (m_yAxis != null)
					m_yAxis.DrawGridLines(draw);

				if (m_yAxis2 != null)
					m_yAxis2.DrawGridLines(draw);

				for (i = 0; i < nOverlayCount; ++i)
				{
					ov = m_overlays[i];
					if (ov.Enabled)
					{
						if (!ov.Background)
							draw2.Draw(ov);
					}
				}

				if (bDrawLegend)
					m_legendArea.FillLegendEnd(draw);

				// Selection pass: only enabled, selected overlays are drawn again, with every flag
				// except DrawSelection turned off, so only their selection marks are added on top.
				if (bDrawSelect)
				{
					draw.DrawAll = false;
					draw.DrawLabels = false;
					draw.DrawLegends = false;
					draw.DrawSelection = true;

					for (i = 0; i < nOverlayCount; ++i)
					{
						ov = m_overlays[i];
						if (ov.Enabled && ov.Selected)
							draw2.Draw(ov);
					}
				}
			}
			catch
			{
				// Any failure while drawing leaves the whole pane filled with the error colour
				// instead of a partly drawn chart.
				Canvas.FillRectangle(g, CellDraw.ErrorColor, bounds);
			}

			finally
			{
				draw.EndClip(savedClip);
			}
		}

		public override void EndDraw()
		{
			// Ends the overlays and overlay area before the title, axes and legend, the reverse of
			// their place in BeginDraw.
			m_overlays.EndDraw();

			m_overlayArea.EndDraw();

			if (m_titleArea != null)
				m_titleArea.EndDraw();

			if (m_xAxis != null)
				m_xAxis.EndDraw();

			if (m_xAxis2 != null)
				m_xAxis2.EndDraw();

			if (m_yAxis != null)
				m_yAxis.EndDraw();

			if (m_yAxis2 != null)
				m_yAxis2.EndDraw();

			if (m_legendArea != null)
				m_legendArea.EndDraw();
		}

		//////////////////////////////////////////////////////////////////////
		// Properties -- IChartNode

		[DefaultValue("")]
		public override string Title
		{
			// With no title area the getter returns an empty string, but the setter throws
			// ChartNotInitialized rather than dropping the value.
			get
			{
				return ((m_titleArea != null) ? m_titleArea.Title : string.Empty);
			}

			set
			{
				if (m_titleArea != null)
					m_titleArea.Title = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.ChartNotInitialized);
			}
		}

		//////////////////////////////////////////////////////////////////////
		// Properties -- Public

		[DefaultValue(-1)]
		public int AdjustedHeight
		{
			// -1 means unset. CalcYExtent, MinimalLayout and SetAdjustedHeight write it with the
			// height of the data range, not the whole pane.
			get { return m_nAdjustedHeight; }
			set { m_nAdjustedHeight = value; }
		}

		/// <summary>
		/// Defaults to -1. No method of this class reads it.
		/// </summary>
		[DefaultValue(-1)]
		public int AdjustedWidth
		{
			get { return m_nAdjustedWidth; }
			set { m_nAdjustedWidth = value; }
		}

		public Brush CursorLabelBackBrush
		{
			get { return m_style.CursorLabelBackBrush; }
		}

		[XmlIgnore]
		public virtual Color CursorLabelBackColor
		{
			get { return m_style.CursorLabelBackColor; }
			set { m_style.CursorLabelBackColor = value; }
		}

		public Brush CursorLabelTextBrush
		{
			get { return m_style.CursorLabelTextBrush; }
		}

		[XmlIgnore]
		public virtual Color CursorLabelTextColor
		{
			get { return m_style.CursorLabelTextColor; }
			set { m_style.CursorLabelTextColor = value; }
		}

		/// <summary>
		/// Combines the cursor flags: X is set if either X axis shows a cursor label, and Y if
		/// either Y axis does.
		/// </summary>
		public CursorLabelStyle CursorStyle
		{
			get
			{
				CursorLabelStyle retval = CursorLabelStyle.None;

				if ((m_xAxis != null && m_xAxis.IsCursorVisible) ||
					 (m_xAxis2 != null && m_xAxis2.IsCursorVisible))
				{
					retval |= CursorLabelStyle.X;
				}

				if ((m_yAxis != null && m_yAxis.IsCursorVisible) ||
					 (m_yAxis2 != null && m_yAxis2.IsCursorVisible))
				{
					retval |= CursorLabelStyle.Y;
				}

				return retval;
			}
		}

		/// <summary>
		/// Written by CalcYExtent and CalcYValue from the overlay collection's DefaultRange before
		/// sizing.
		/// </summary>
		[XmlIgnore]
		public OverlayRange DefaultRange
		{
			get { return m_defaultRange; }
			protected set { m_defaultRange = value; }
		}

		/// <summary>
		/// None maps to null, as does a slot with no axis. Any value outside the listed enum
		/// members throws InvalidPropertyValue.
		/// </summary>
		public IChartAxis GetAxis(ChartAxisType type)
		{
			switch (type)
			{
				case ChartAxisType.None:
					return null;

				case ChartAxisType.X:
					return m_xAxis;

				case ChartAxisType.X2:
					return m_xAxis2;

				case ChartAxisType.Y:
					return m_yAxis;

				case ChartAxisType.Y2:
					return m_yAxis2;
			}

			throw new PSSDKException(PSSDKExceptionCode.InvalidPropertyValue);
		}

		/// <summary>
		/// The setter accepts only the concrete LegendArea class. Null or another ILegendArea
		/// implementation throws InvalidPropertyType, so the legend cannot be cleared through this
		/// property.
		/// </summary>
		[DefaultValue(null)]
		public ILegendArea LegendArea
		{
			get { return m_legendArea; }
			set
			{
				LegendArea area = value as LegendArea;
				if (area == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidPropertyType);

				m_legendArea = area;
			}
		}

		/// <summary>
		/// Same rule as LegendArea: only a concrete OverlayArea is stored. Much of the pane
		/// dereferences this field without a null check.
		/// </summary>
		public IOverlayArea OverlayArea
		{
			get { return m_overlayArea; }
			set
			{
				OverlayArea area = value as OverlayArea;
				if (area == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidPropertyType);

				m_overlayArea = area;
			}
		}

		public ChartPaneType PaneType
		{
			get { return m_paneType; }
			set { m_paneType = value; }
		}

		public Rectangle TotalArea
		{
			get { return m_rcTotalArea; }
			set { m_rcTotalArea = value; }
		}

		/// <summary>
		/// Only a concrete TitleArea is accepted. Null or any other implementation throws.
		/// </summary>
		[DefaultValue(null)]
		public ITitleArea TitleArea
		{
			get { return m_titleArea; }
			set
			{
				TitleArea area = value as TitleArea;
				if (area == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidPropertyType);

				m_titleArea = area;
			}
		}

		/// <summary>
		/// Unlike the area setters, the axis setters do not throw. A value that is not a ChartAxis
		/// is stored as null, which removes that axis.
		/// </summary>
		[DefaultValue(null)]
		public IChartAxis XAxis
		{
			get { return m_xAxis; }
			set { m_xAxis = value as ChartAxis; }
		}

		[DefaultValue(null)]
		public IChartAxis XAxis2
		{
			get { return m_xAxis2; }
			set { m_xAxis2 = value as ChartAxis; }
		}

		[DefaultValue(null)]
		public IChartAxis YAxis
		{
			get { return m_yAxis; }
			set { m_yAxis = value as ChartAxis; }
		}

		[DefaultValue(null)]
		public IChartAxis YAxis2
		{
			get { return m_yAxis2; }
			set { m_yAxis2 = value as ChartAxis; }
		}

		/////////////////////////////////////////////////////////////////////////
		// Message Handling

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			// Handles no messages itself and always returns null.
			MessageResult result = null;
			return result;
		}

		//////////////////////////////////////////////////////////////////////
		// Serialization 

		protected override void _OnDeserialized(StreamingContext A)
		{
			// Runs after the base class has restored its own state. An archive with no overlay
			// area, no overlay collection or a None pane type is rejected as InvalidArchive.
			base._OnDeserialized(A);

			if (m_overlayArea == null ||
				 m_overlays == null ||
				 m_paneType == ChartPaneType.None)
				throw new PSSDKException(PSSDKExceptionCode.InvalidArchive);
		}

		//////////////////////////////////////////////////////////////////////
		// Implementation 

		public override void Clear()
		{
			base.Clear();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
		}

		/// <summary>
		/// Returns false early when there are no overlays, or when nothing is selected and the
		/// click is outside the range area or hits no overlay. A click that lands off the range
		/// area but while something is selected still goes on to the hit test.
		/// </summary>
		public virtual bool ClickSelect(IChartDraw draw, Point pt, bool bShift)
		{
			Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
			draw2.Pane = this;

			int nOverlayCount = m_overlays.Count;
			if (nOverlayCount <= 0)
				return false;

			bool sel = IsOverlaySelected;
			Rectangle range = m_overlayArea.RangeArea;
			if (!range.Contains(pt) && !sel)
				return false;

			Overlay ovSelected;
			HitTestMatch match = m_overlays.HitTestOverlays(draw, pt, out ovSelected);
			if (match == HitTestMatch.None && !sel)
				return false;

			bool retval = false;
			bool ovSel;
			Overlay ov;
			// For each enabled, visible overlay: without Shift, every overlay other than the hit
			// one is deselected and the hit one is selected. With Shift, other selections are kept
			// and clicking an already selected overlay deselects it. Disabled or hidden overlays
			// keep their state.
			for (int i = 0; i < nOverlayCount; ++i)
			{
				ov = m_overlays[i];
				if (!ov.Enabled || ov.Hidden)
					continue;

				ovSel = ov.Selected;
				if (ov != ovSelected)
				{
					if (!bShift)
					{
						if (ovSel)
						{
							ov.Selected = false;
							retval = true;
						}
					}
				}
				else if (!ovSel)
				{
					ov.Selected = true;
					retval = true;
				}
				else if (bShift)
				{
					ov.Selected = false;
					retval = true;
				}
			}

			// The pane is invalidated only when some selection state actually changed, and it is
			// not updated at once.
			if (retval)
				Invalidate(false);

			return retval;
		}

		public virtual bool DeleteSelected()
		{
			bool retval = false;

			// Selected yields one overlay at a time, so the loop removes overlays until it returns
			// null. It returns true if at least one was removed.
			for (;;)
			{
				Overlay ov = m_overlays.Selected;
				if (ov == null)
					break;

				m_overlays.Remove(ov);
				retval = true;
			}

			return retval;
		}

		public virtual HitTestMatch FindSelected(IChartDraw draw, Point pt, out Overlay ovSel)
		{
			Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
			draw2.Pane = this;

			// Hit-tests without changing any selection, and returns the match kind and the overlay
			// found.
			return m_overlays.HitTestOverlays(draw, pt, out ovSel);
		}

		//////////////////////////////////////////////////////////////////////
		// Properties -- Non-public

		[XmlIgnore]
		public SizeExtent AxisSize
		{
			get { return m_axisSize; }
			set { m_axisSize = value; }
		}

		public bool CanSize
		{
			// A pane can be resized only while its data area is not fixed in height. CalcYExtent
			// sets FixedHeight when either Y scale is fixed.
			get { return !m_overlayArea.FixedHeight; }
		}

		[XmlIgnore]
		public Point Cursor
		{
			get { return m_ptCursor; }
			set { m_ptCursor = value; }
		}

		public int DefaultHeight
		{
			// Turns DefaultRangeHeight into a full pane height with HeightFromRange.
			get { return HeightFromRange(DefaultRangeHeight); }
		}

		public int DefaultRangeHeight
		{
			get
			{
				// Fallback chain when the range area has no height yet: AdjustedHeight if it is
				// set, else 100. For example, a range height of 0 with AdjustedHeight -1 gives
				// 100.
				int height = m_overlayArea.RangeArea.Height;
				if (height <= 0)
				{
					if (m_nAdjustedHeight >= 0)
						height = m_nAdjustedHeight;
					else
						height = 100;
				}

				return height;
			}
		}

		public virtual bool IsOverlaySelected
		{
			get { return m_overlays.IsSelected; }
		}

		public override string Name
		{
			get { return global::A.IH.sChartPane; }
		}

		[XmlIgnore]
		public SizeExtent OtherBorderSize
		{
			get { return m_otherBorderSize; }
			set { m_otherBorderSize = value; }
		}

		[XmlArray("Overlays")]
		[XmlArrayItem("Overlay")]
		public OverlayCollection Overlays
		{
			get { return m_overlays; }
			set { m_overlays = value; }
		}

		[DefaultValue(null)]
		public ChartPaneStyle Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		public int TotalBarSize
		{
			get
			{
				// Only a bar-type primary X axis has a bar size. Any other axis gives 0.
				IBarAxis barAxis = m_xAxis as IBarAxis;
				if (barAxis != null)
					return barAxis.TotalBarSize;
				else
					return 0;
			}
		}

		//////////////////////////////////////////////////////////////////////
		// Methods -- Non-public

		public bool AxisChanged(out SizeExtent szAxis, Graphics g)
		{
			// Adds up the extents of only those axes that report a size change, and returns true
			// if any did. Unchanged axes add nothing to szAxis.
			bool retval = false;
			szAxis = SizeExtent.Default;
			SizeExtent size;

			if (m_xAxis != null)
			{
				if (m_xAxis.SizeChanged(out size, g))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			if (m_xAxis2 != null)
			{
				if (m_xAxis2.SizeChanged(out size, g))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			if (m_yAxis != null)
			{
				if (m_yAxis.SizeChanged(out size, g))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			if (m_yAxis2 != null)
			{
				if (m_yAxis2.SizeChanged(out size, g))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			return retval;
		}

		/// <summary>
		/// Same accumulation for the legend and title areas.
		/// </summary>
		public bool AreaChanged(out SizeExtent szArea, Graphics g)
		{
			bool retval = false;
			szArea = SizeExtent.Default;
			SizeExtent size;

			if (m_legendArea != null)
			{
				if (m_legendArea.SizeChanged(out size, g))
				{
					szArea.Add(size);
					retval = true;
				}
			}

			if (m_titleArea != null)
			{
				if (m_titleArea.SizeChanged(out size, g))
				{
					szArea.Add(size);
					retval = true;
				}
			}

			return retval;
		}

		/// <summary>
		/// Returns true at the first axis whose current size differs from szCurAxis, checked in the
		/// order X, X2, Y, Y2.
		/// </summary>
		public bool CurrentAxisChanged(SizeExtent szCurAxis)
		{
			if (m_xAxis != null)
			{
				if (m_xAxis.CurrentSizeChanged(szCurAxis))
				{
					return true;
				}
			}

			if (m_xAxis2 != null)
			{
				if (m_xAxis2.CurrentSizeChanged(szCurAxis))
				{
					return true;
				}
			}

			if (m_yAxis != null)
			{
				if (m_yAxis.CurrentSizeChanged(szCurAxis))
				{
					return true;
				}
			}

			if (m_yAxis2 != null)
			{
				if (m_yAxis2.CurrentSizeChanged(szCurAxis))
				{
					return true;
				}
			}

			return false;
		}

		public void ResetOverlayArea()
		{
			m_overlayArea.Reset();
		}

		/// <summary>
		/// Overload that instead sums the current size of every axis that reports a change, as
		/// AxisChanged does.
		/// </summary>
		public bool CurrentAxisChanged(out SizeExtent szAxis)
		{
			bool retval = false;
			szAxis = SizeExtent.Default;
			SizeExtent size;

			if (m_xAxis != null)
			{
				if (m_xAxis.CurrentSizeChanged(out size))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			if (m_xAxis2 != null)
			{
				if (m_xAxis2.CurrentSizeChanged(out size))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			if (m_yAxis != null)
			{
				if (m_yAxis.CurrentSizeChanged(out size))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			if (m_yAxis2 != null)
			{
				if (m_yAxis2.CurrentSizeChanged(out size))
				{
					szAxis.Add(size);
					retval = true;
				}
			}

			return retval;
		}

		public int HeightFromRange(int range)
		{
			// Adds the Left and Right extents of the axis and border sizes to the overlay area's
			// default for the range. For example, if Default returns 200, with axis extents 20 and
			// 0 and borders 2 and 2, the result is 224.
			int nRangeHeight = m_overlayArea.Default(range);

			int retval = nRangeHeight +
				m_axisSize.Left + m_axisSize.Right +
				m_otherBorderSize.Left + m_otherBorderSize.Right;

			return retval;
		}

		public int PixelsForRange(int retval)
		{
			// Inverse of HeightFromRange: it removes the same four extents before asking the
			// overlay area for the range pixels. For example, 224 becomes 200 before that call.
			retval -= (m_axisSize.Left + m_axisSize.Right + m_otherBorderSize.Left + m_otherBorderSize.Right);
			retval = m_overlayArea.PixelsForRange(retval);
			return retval;
		}

		/// <summary>
		/// Sizes the value range. D receives the data height plus any extra top, bottom and stacked
		/// space, E the minimum pixels, and F the stacked space. C is the height used when
		/// AdjustedHeight is -1. The results are also written into the overlay area and the Y axes.
		/// </summary>
		public void CalcYExtent(IChartDraw A, OverlaySize B, int C, out int D, out int E, out int F)
		{
			Plugins.OverlayDraw draw2 = A as Plugins.OverlayDraw;
			draw2.Pane = this;

			D = 0;
			E = 0;
			F = 0;

			ValueAxis vaY = m_yAxis as ValueAxis;
			ValueAxis vaY2 = m_yAxis2 as ValueAxis;

			int size;
			int nAdjHeight = m_nAdjustedHeight;

			if (nAdjHeight < 0)
				nAdjHeight = C;

			// B's scales are read only after the overlay collection has been given B and the
			// working height.
			DefaultRange = m_overlays.DefaultRange;
			m_overlays.GetOverlaySize(A, B, nAdjHeight);

			OverlayScale scaleY;
			int nValuePixels = -1;

			// Determine exactly how many pixels are needed for the value range
			// By using the largest of the possible ranges that directly effect the pane's Y range.

			// Y1 considered
			if (vaY != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y);
				size = scaleY.Pixels;
				if (nValuePixels == -1 || nValuePixels < size)
					nValuePixels = size;
			}

			// Y2 considered
			if (vaY2 != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y2);
				size = scaleY.Pixels;
				if (nValuePixels == -1 || nValuePixels < size)
					nValuePixels = size;
			}

			// Last resort place it to current
			if (nValuePixels == -1)
				nValuePixels = nAdjHeight;


			int nBarSize = 1;
			int nBarArea = 0;
			// The bar-based sizes come from the primary X axis only. nBarArea is at least 5. Below
			// a total bar size of 50, nBarSize is 50 divided by it, so a total of 10 gives a
			// selection spacing of 5.
			IBarAxis barAxis = m_xAxis as IBarAxis;
			if (barAxis != null)
			{
				int nTotalBarSize = barAxis.TotalBarSize;
				nBarArea = PSMath.MakeOdd(((nTotalBarSize / 2) + 1));
				if (nBarArea < 5)
					nBarArea = 5;

				if (nTotalBarSize < 50)
					nBarSize = 50 / nTotalBarSize;
			}


			int topPixels;
			int bottomPixels;
			int stackedPixels;
			// Only Chart panes reserve the extra space. For example, with 2 top values, 2 bottom
			// values and nBarArea 5, D gains (2 + 2) * 5 / 2 = 10 pixels (integer division). Each
			// stacked value adds 5 pixels to F.
			if (m_paneType == ChartPaneType.Chart)
			{
				topPixels = B.TopHalfValues;
				stackedPixels = B.StackedValues;
				bottomPixels = B.BottomHalfValues;

				D = D + (topPixels + bottomPixels) * nBarArea / 2;
				F = F + stackedPixels * nBarArea;
			}
			else
			{
				topPixels = 0;
				bottomPixels = 0;
				stackedPixels = 0;
			}

			m_overlayArea.BottomHalfValues = bottomPixels;
			m_overlayArea.SelectionSpacing = nBarSize;
			m_overlayArea.StackedValues = stackedPixels;
			m_overlayArea.StackedValueY = nBarArea;
			m_overlayArea.TopHalfValues = topPixels;

			// Legend

			if (m_legendArea != null)
				m_legendArea.MaxSize = B.Legend.Size;

			// Overlay (Data) Height

			bool bFixed = false; int nMax = -1; int nMin = -1;
			// Y1 considered
			if (vaY != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y);
				if (scaleY.FixedHeight)
					bFixed = true;

				size = scaleY.MaxPixels;
				if (nMax == -1 || nMax < size)
					nMax = size;

				size = scaleY.MinPixels;
				if (nMin == -1 || nMin > size)
					nMin = size;

				size = scaleY.Pixels;
				if (nAdjHeight < size)
					nAdjHeight = size;
			}

			// Y2 considered
			if (vaY2 != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y2);
				if (scaleY.FixedHeight)
					bFixed = true;

				size = scaleY.MaxPixels;
				if (nMax == -1 || nMax < size)
					nMax = size;

				size = scaleY.MinPixels;
				if (nMin == -1 || nMin > size)
					nMin = size;

				size = scaleY.Pixels;
				if (nAdjHeight < size)
					nAdjHeight = size;
			}

			// With no value axis, nothing set the limits, so they default to 2000 and 0.
			if (nMax == -1)
				nMax = 2000;

			if (nMin == -1)
				nMin = 0;

			D = D + nAdjHeight;
			E = E + nMin;

			//////////////////////////////////////////////////

			m_overlayArea.FixedHeight = bFixed;
			m_overlayArea.MaxPixels = nMax;
			m_overlayArea.MinPixels = nMin;
			m_overlayArea.Pixels = nAdjHeight;
			AdjustedHeight = nAdjHeight;

			// Once the pixel sizes are set, each value axis takes its range from its own scale.
			if (vaY != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y);
				vaY.UpdateRange(scaleY.MinRange, scaleY.MaxRange);
			}

			if (vaY2 != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y2);
				vaY2.UpdateRange(scaleY.MinRange, scaleY.MaxRange);
			}
		}

		public bool CalcYValue(IChartDraw A, OverlaySize B)
		{
			Plugins.OverlayDraw draw2 = A as Plugins.OverlayDraw;
			draw2.Pane = this;

			ValueAxis vaY = m_yAxis as ValueAxis;
			ValueAxis vaY2 = m_yAxis2 as ValueAxis;

			int nHeight = 0;

			// Resets both value axes to an undefined range, then widens them with the scales the
			// overlays report for a zero height.
			if (vaY != null)
				vaY.UpdateRange(Double.NaN, Double.NaN);

			if (vaY2 != null)
				vaY2.UpdateRange(Double.NaN, Double.NaN);

			DefaultRange = m_overlays.DefaultRange;
			m_overlays.GetOverlaySize(A, B, nHeight);

			bool retval = false;

			OverlayScale scaleY;

			// Y1 considered
			if (vaY != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y);
				// An axis recalculates its values only when AddRange reports a change. The result
				// is true if either axis did.
				if (vaY.AddRange(scaleY.MinRange, scaleY.MaxRange))
				{
					vaY.CalcValue(A);
					retval = true;
				}
			}

			// Y2 considered
			if (vaY2 != null)
			{
				scaleY = B.GetScale(ChartAxisType.Y2);
				if (vaY2.AddRange(scaleY.MinRange, scaleY.MaxRange))
				{
					vaY2.CalcValue(A);
					retval = true;
				}
			}

			return retval;
		}

		public void CalcBounds(Rectangle rect)
		{
			Rectangle rBounds = Bounds;
			Point ptStart = rect.Location;
			Point ptBounds = rBounds.Location;
			// Only the move from the old location to the new one is passed to the children. For
			// example, moving from (10, 20) to (10, 50) shifts every area by (0, 30), while a
			// change in size is not passed on.
			Point ptOff = new Point(ptStart.X - ptBounds.X, ptStart.Y - ptBounds.Y);

			Bounds = rect;

			m_overlayArea.Offset(this, ptOff);
			if (m_titleArea != null)
				m_titleArea.Offset(this, ptOff);
			if (m_xAxis != null)
				m_xAxis.Offset(this, ptOff);
			if (m_xAxis2 != null)
				m_xAxis2.Offset(this, ptOff);
			if (m_yAxis != null)
				m_yAxis.Offset(this, ptOff);
			if (m_yAxis2 != null)
				m_yAxis2.Offset(this, ptOff);

			m_rcTotalArea.Offset(ptOff);

			if (m_legendArea != null)
				m_legendArea.Offset(this, ptOff);
		}

		public void EndLayout(IChartDraw A)
		{
			if (m_xAxis != null)
				m_xAxis.EndLayout(A);
			if (m_xAxis2 != null)
				m_xAxis2.EndLayout(A);
			if (m_yAxis != null)
				m_yAxis.EndLayout(A);
			if (m_yAxis2 != null)
				m_yAxis2.EndLayout(A);
		}

		public override void MinimalLayout(IChartDraw draw, Rectangle rect)
		{
			Plugins.OverlayDraw draw2 = draw as Plugins.OverlayDraw;
			if (draw2 != null)
				draw2.Pane = this;

			// The base call sets the pane bounds first. After that, each area claims its strip
			// from rect through the ref parameter, in the order title, X, X2, Y, Y2.
			base.MinimalLayout(draw, rect);	// to establish bounds

			if (m_titleArea != null)
				m_titleArea.MinimalLayout(ref rect);

			if (m_xAxis != null)
				m_xAxis.MinimalLayout(ref rect, m_axisSize);

			if (m_xAxis2 != null)
				m_xAxis2.MinimalLayout(ref rect, m_axisSize);

			if (m_yAxis != null)
				m_yAxis.MinimalLayout(ref rect, m_axisSize);

			if (m_yAxis2 != null)
				m_yAxis2.MinimalLayout(ref rect, m_axisSize);

			// The total area is recorded before the legend and data area take their space, so
			// GetYAxes measures from the region that contains both.
			m_rcTotalArea = rect;

			if (m_legendArea != null)
				m_legendArea.UnclaimLegend(ref rect);

			// The data area takes what remains. A negative result counts as 100, and a changed
			// height is stored and passed on to every overlay.
			int nOldH = m_overlayArea.Pixels;
			m_overlayArea.MinimalLayout(ref rect);

			int nNewH = m_overlayArea.Pixels;
			if (nNewH < 0)
				nNewH = 100;

			if (nOldH != nNewH)
			{
				AdjustedHeight = nNewH;
				foreach (Overlay ov in m_overlays)
					ov.SetPaneHeight(nNewH);
			}
		}

		public void PrepareLayout()
		{
			if (m_xAxis != null)
				m_xAxis.PrepareLayout(this);
			if (m_xAxis2 != null)
				m_xAxis2.PrepareLayout(this);
			if (m_yAxis != null)
				m_yAxis.PrepareLayout(this);
			if (m_yAxis2 != null)
				m_yAxis2.PrepareLayout(this);
		}

		public void SetAdjustedHeight(int newHeight)
		{
			// Keeps the space outside the data range constant. For example, bounds 300 high with a
			// range of 240 leave 60, so a request for 400 sets the range to 340.
			Rectangle rect = Bounds;
			int nTotalHeight = rect.Height;
			int nRangeHeight = m_overlayArea.RangeArea.Height;
			int nNonOverlayHeight = nTotalHeight - nRangeHeight;
			int nNewRangeHeight = newHeight - nNonOverlayHeight;
			m_overlayArea.Pixels = nNewRangeHeight;
			AdjustedHeight = nNewRangeHeight;
		}

		public void DoCloseUp(bool bUp)
		{
			IBarAxis barAxis = m_xAxis as IBarAxis;
			if (barAxis == null)
				return;

			// Zooms by one bar-scale step. A step that would leave the ChartManager limits is
			// ignored, and the chart is marked for fixing and repainted only when the scale
			// changes.
			int nScale = barAxis.BarScale + (bUp ? 1 : -1);
			if (nScale >= ChartManager.MinBarScale && nScale <= ChartManager.MaxBarScale)
			{
				barAxis.BarScale = nScale;
				ChartNeedsFixing = true;
				ForceRepaint();
			}
		}

		public void DoFullDayType(bool bFullDayType)
		{
			// Applied to both X axes. The static helper ignores any axis that is not a time bar
			// axis, including a null one.
			DoFullDayType(m_xAxis, bFullDayType);
			DoFullDayType(m_xAxis2, bFullDayType);
			ChartNeedsFixing = true;
			ForceRepaint();
		}

		public void DoGridOn(bool gridOn)
		{
			DoGridOn(m_xAxis, gridOn);
			DoGridOn(m_xAxis2, gridOn);
			DoGridOn(m_yAxis, gridOn);
			DoGridOn(m_yAxis2, gridOn);
			Invalidate(false);
		}

		/// <summary>
		/// Full-day mode removes the break line. Otherwise a break line is created from the axis
		/// line only if none exists, so an existing one keeps its settings.
		/// </summary>
		static void DoFullDayType(ChartAxis axis, bool bFullDayType)
		{
			if (!(axis is ITimeBarAxis))
				return;

			if (bFullDayType)
				axis.BreakLine = null;
			else if (axis.BreakLine == null)
				axis.BreakLine = new LineRenderer(axis.Line);
		}

		/// <summary>
		/// Turning the grid on creates a major grid line from the axis line if there is none and
		/// sets the Major tick stop. Turning it off only clears the flag and keeps the renderer.
		/// </summary>
		static void DoGridOn(ChartAxis axis, bool gridOn)
		{
			if (axis == null)
				return;

			if (gridOn)
			{
				if (axis.MajorGridLine == null)
					axis.MajorGridLine = new LineRenderer(axis.Line);
				axis.TickStops |= TickStopStyle.Major;
			}
			else
			{
				axis.TickStops &= ~TickStopStyle.Major;
			}
		}

		public void Invalidate(bool bNow)
		{
			Control control = ParentControl;
			// The control is updated at once only when the overlay area reports that it
			// invalidated something and bNow is true.
			if (m_overlayArea.Invalidate(control))
			{
				if (bNow)
					control.Update();
			}
		}

		public void Invalidate_XAxes(bool bNow)
		{
			// The two X axes share one Update, which runs only if either of them invalidated
			// something.
			bool redraw = false;

			Control control = ParentControl;
			if (m_xAxis != null && m_xAxis.Invalidate(control))
				redraw = true;

			if (m_xAxis2 != null && m_xAxis2.Invalidate(control))
				redraw = true;

			if (redraw)
			{
				if (bNow)
					control.Update();
			}
		}

		public void Invalidate_YAxes(bool bNow)
		{
			bool redraw = false;

			Control control = ParentControl;
			if (m_yAxis != null && m_yAxis.Invalidate(control))
				redraw = true;

			if (m_yAxis2 != null && m_yAxis2.Invalidate(control))
				redraw = true;

			if (redraw)
			{
				if (bNow)
					control.Update();
			}
		}

		public void GetYAxes(bool bPrimary, out int nMin, out int nMax)
		{
			// Converts the overlay area's safe pixel limits into control coordinates. For example,
			// with a total area from 0 to 300, a range 250 high (so 50 pixels outside it), and
			// safe limits 100 and 400, the primary axis gets 150 to 450 and the secondary axis,
			// measured from the bottom edge, gets -150 to 150.
			int nRange = m_overlayArea.RangeArea.Height;
			int nNoRange = m_rcTotalArea.Height - nRange;
			int nPixBottom = m_overlayArea.SafeMaxPixels + nNoRange;
			int nPixTop = m_overlayArea.SafeMinPixels + nNoRange;

			if (bPrimary)
			{
				nMin = m_rcTotalArea.Top + nPixTop;
				nMax = m_rcTotalArea.Top + nPixBottom;
			}

			else
			{
				nMin = m_rcTotalArea.Bottom - nPixBottom;
				nMax = m_rcTotalArea.Bottom - nPixTop;
			}
		}

		//////////////////////////////////////////////////////////////////////

		public void OD(ref int A)
		{
			// Forwards the running counter A to the overlay collection, which advances it as it
			// assigns indices.
			m_overlays.AssignValueIndices(ref A);
		}

		public void ScrollValues(IDisplayInfo displayInfo, BarScroll B, int nType)
		{
			// Scrolling is handed straight to the overlays, with the display info, scroll data and
			// type.
			m_overlays.ScrollValues(displayInfo, B, nType);
		}

		public void UpdateValues(IDisplayInfo displayInfo, int A)
		{
			m_overlays.UpdateValues(displayInfo, A);
		}
	}
}
