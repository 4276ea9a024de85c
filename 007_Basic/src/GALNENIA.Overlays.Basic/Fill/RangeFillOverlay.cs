/*
 * Draws a filled band between a high and a low value series on a chart pane, optionally outlined
 * by a line along each edge and optionally drawn as steps. Draw reads six value slots from the
 * draw context (high, low, two fill color series, two edge color series), checks them, narrows the
 * bar range, then walks the bars converting values to pixel offsets and feeding vertical
 * top/bottom segments to an AreaFillHelper. When the two series cross, the polygon is flushed at
 * the crossing point and a new one starts there; the edge lines are drawn afterwards by
 * ChartLineDrawHelper over the same starting range. HitTest repeats the same bar-to-pixel walk to
 * find the bar under the point and tests the filled shape around it. The fill, the high and low
 * sources and the edge line styles live in a RangeFillOverlayPluginList, which also supplies text,
 * legends and scroll and update handling.
 */
using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using CydaRo.Client.FEZAV;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	/// <summary>
	/// Plugin for drawing filled range overlays.
	/// </summary>
	[Serializable]
	public sealed class RangeFillOverlay : OverlayPlugin, IRangeFillOverlay, IPluginListParent
	{
		#region Variable Declarations

		/// <summary>
		/// Bit flags combined in m_style; SetStyle sets or clears one bit, and ShowHighEdge,
		/// ShowLowEdge and UseStep each read a single bit.
		/// </summary>
		[Flags()]
		private enum PlotStyle
		{
			None = 0x0,
			ShowHighEdge = 0x1,
			ShowLowEdge = 0x2,
			UseStep = 0x4
		}

		/// <summary>
		/// Relation of the two series at a bar: Rising when the high value's y offset is smaller
		/// than the low value's, Falling when larger; None holds only before the first bar whose
		/// values convert.
		/// </summary>
		private enum RangeDirection
		{
			None = 0,
			Rising = 1,
			Falling = 2
		}

		/// <summary>
		/// Slot indices passed to draw.GetValues and instance.GetColorValue; there are six,
		/// matching ValuesCount.
		/// </summary>
		private const int HighValues = 0;
		private const int LowValues = 1;
		private const int FillColors = 2;
		private const int FillColors2 = 3;
		private const int HighEdgeColors = 4;
		private const int LowEdgeColors = 5;

		/// <summary>
		/// Indices into the child plugin list for GetPlugin and SetPlugin; their order differs from
		/// the value slot order above (FillPlugin is 2, but slot 2 is FillColors).
		/// </summary>
		private const int HighPlugin = 0;
		private const int LowPlugin = 1;
		private const int FillPlugin = 2;
		private const int HighEdgePlugin = 3;
		private const int LowEdgePlugin = 4;

		/// <summary>
		/// Created by Clear when null and replaced through ChildPlugins; most delegating members
		/// dereference it without a null check, and _OnDeserialized throws when it is still null
		/// after deserialization.
		/// </summary>
		private RangeFillOverlayPluginList m_pluginList = null;
		private PlotStyle m_style = PlotStyle.None;

		public const long Version = 274435;
		/// <summary>
		/// Registration record for this plugin type; Item returns it.
		/// </summary>
		public static readonly PluginItem PluginInfo = new PluginItem(typeof(RangeFillOverlay), PluginType.Overlay, PluginNames.RangeFillOverlay, RangeFillOverlay.Version);

		#endregion
		#region Construction/Destruction

		public RangeFillOverlay() : base()
		{
		}

		#endregion
		#region Drawing

		// Draws the overlay, called once per instance
		//
		public override void Draw(IChartDraw draw)
		{
			// Draws only for an instance of the matching type that is flagged InDraw.
			if (!(draw.Instance is RangeFillOverlayInstance instance) || !instance.InDraw)
			{
				return;
			}
			Rectangle rcClip = draw.PaneClip;

			if (rcClip.IsEmpty)
			{
				return;
			}
			Graphics g = draw.Graphics;
			IChartPane pane = draw.Pane;
			IOverlayArea area = pane.OverlayArea;
			Rectangle rcPane = area.RangeArea;

			if (!(pane.GetAxis(this.BarAxisType) is IBarAxis barAxis))
			{
				return;
			}
			if (!(pane.GetAxis(this.ValueAxisType) is IValueAxis valAxis))
			{
				return;
			}
			bool bShowHighEdge = this.ShowHighEdge;
			bool bShowLowEdge = this.ShowLowEdge;
			bool bUseStep = this.UseStep;
			IBars bars = draw.Bars;
			// Edge color series are fetched only when that edge is shown, so the validity check
			// below asks for them only in that case.
			ColorSeries clrLine = draw.GetValues(FillColors) as ColorSeries;
			ColorSeries clrLine2 = draw.GetValues(FillColors2) as ColorSeries;
			ColorSeries clrHighEdgeLine = bShowHighEdge ? draw.GetValues(HighEdgeColors) as ColorSeries : null;
			DoubleSeries bufHighItem = draw.GetValues(HighValues) as DoubleSeries;
			ColorSeries clrLowEdgeLine = bShowLowEdge ? draw.GetValues(LowEdgeColors) as ColorSeries : null;
			DoubleSeries bufLowItem = draw.GetValues(LowValues) as DoubleSeries;
			var fillSource = Fill;
			var fillType = fillSource != null ? fillSource.FillType : FillType.Solid;
			var highEdgeSource = this.HighEdgeLine;
			var lowEdgeSource = this.LowEdgeLine;
			//
			int nBarsFilled = (bars != null) ? bars.BarsFilled : 0;
			int nHighFilled = (bufHighItem != null) ? bufHighItem.Filled : 0;
			int nLowFilled = (bufLowItem != null) ? bufLowItem.Filled : 0;

			// Any missing input makes the whole draw invalid; the second fill color series is
			// needed only for non-solid fills.
			bool bInvalid = (nBarsFilled == 0) /* error */ ||
				(nHighFilled == 0) /* error */ ||
				(nLowFilled == 0) /* error */ ||
				(fillSource == null) /* error */ ||
				(clrLine == null) /* error */ ||
				((fillType != FillType.Solid) && (clrLine2 == null)) /* error */ ||
				(bShowHighEdge && (clrHighEdgeLine == null || highEdgeSource == null)) /* error */ ||
				(bShowLowEdge && (clrLowEdgeLine == null || lowEdgeSource == null)) /* error */;
			// Box panes take a performance path that sizes the range from MaxBars instead of from
			// the filled counts.
			bool bPerformance = (pane.PaneType == ChartPaneType.Box);

			if (bInvalid)
			{
				// Invalid input nulls the colors and zeroes the count, so nCurrent equals nBar and
				// the bar loop never runs, while the legend and the error background can still be
				// drawn.
				clrLine = null; clrLine2 = null; clrHighEdgeLine = null; clrLowEdgeLine = null;
				nBarsFilled = 0;
			}
			else if (bPerformance)
			{
				nBarsFilled = MaxBars;
			}
			else
			{
				// Smallest of the visible bar count and the three filled counts; for example,
				// MaxBar 99, 250 bars, 80 high and 90 low values gives 80.
				nBarsFilled = PSMath.Min((draw.MaxBar + 1), nBarsFilled, nHighFilled, nLowFilled);
			}
			//
			bool bDrawAll = draw.DrawAll;
			bool bDrawLabels = draw.DrawLabels && ShowValueLabels;
			bool bDrawLegend = draw.DrawLegends && ShowInLegend;
			bool bDrawSelection = draw.DrawSelection && instance.Selected;
			AxisScale scale = valAxis.Scale;
			bool bCanScale = valAxis.CanScale;
			int nPad = barAxis.BarPad;
			int nBarSize = barAxis.BarSize;
			int nTotalBarSize = barAxis.TotalBarSize;
			// The first bar sits in the right-most slot; later bars step left by whole slots as
			// their time bar grows.
			int xOffset = rcPane.Right - nTotalBarSize;
			int xMiddle = nBarSize / 2;
			//
			AreaFillHelper fillRenderer = null;
			ChartLineDrawHelper highEdgeRenderer = null;
			ChartLineDrawHelper lowEdgeRenderer = null;
			//
			try
			{
				// The bar data stays locked for the whole draw and is released in the outer
				// finally even if drawing throws.
				if (bars != null)
				{
					((ILockObject)bars).EnterLock();
				}
				IDisplayInfo info = draw.DisplayInfo;
				int nBar = draw.Bar;
				// nCurrent is an exclusive end index into the data bars.
				int nCurrent = nBar + nBarsFilled;
				int nLast, nTimeBar, nPrevTimeBar;
				if (bInvalid)
				{
					// Sentinels for the invalid case; the loop that would use them does not run.
					nLast = -1;
					nTimeBar = -1;
					nPrevTimeBar = -1;
				}
				else
				{
					nTimeBar = nBar;
					nLast = nCurrent;
					nPrevTimeBar = nTimeBar;
					// Converts the time-bar range to data-bar indices; when the start time bar
					// moves, the start x shifts left by that many slots, e.g. a move from 10 to 13
					// with a total bar size of 8 subtracts 24.
					if (info.MapTimeBarRangeToBars(instance.DataIndex, ref nTimeBar, ref nLast, out nBar, out nCurrent) && nTimeBar != nPrevTimeBar)
					{
						xOffset -= ((nTimeBar - nPrevTimeBar) * nTotalBarSize);
					}
					// Keeps the end inside both filled series so bufHighItem[nBar] and
					// bufLowItem[nBar] stay within filled data.
					if (nCurrent > nHighFilled)
					{
						nCurrent = nHighFilled;
					}
					if (nCurrent > nLowFilled)
					{
						nCurrent = nLowFilled;
					}
				}
				Brush brBack = draw.BackBrush;
				Brush brText = draw.TextBrush;
				int nSelectionSpacing = bDrawSelection ? area.SelectionSpacing : 0;
				// Created in the invalid case too, where BeginDraw receives the nulled colors; the
				// label code and the finally block both use this object.
				fillRenderer = new AreaFillHelper(fillSource);
				fillRenderer.BarWidth = nBarSize;
				fillRenderer.DrawChart = bDrawAll;
				fillRenderer.FlatTopStep = (xMiddle + nPad);
				// Default gradient orientation, bottom to top; the bar loop flips it for falling
				// bars.
				fillRenderer.RangeMin = rcPane.Bottom;
				fillRenderer.RangeMax = rcPane.Top;
				fillRenderer.StepDrawMode = bUseStep;
				// nCurrent is passed by ref here and to each AddSeries, so every later call sees
				// the end index left by the one before.
				fillRenderer.BeginDraw(draw, clrLine, clrLine2, nBar, ref nCurrent);
				if (!bInvalid)
				{
					if (bShowHighEdge)
					{
						highEdgeRenderer = new ChartLineDrawHelper(highEdgeSource);
						highEdgeRenderer.BarPad = nBarSize;
						highEdgeRenderer.DrawLine = bDrawAll;
						// The edge lines use the same horizontal offset as the fill's FlatTopStep
						// so they line up with the fill.
						highEdgeRenderer.LineOffset = (xMiddle + nPad);
						highEdgeRenderer.MarkerInterval = nSelectionSpacing;
						highEdgeRenderer.BarWidth = nTotalBarSize;
						highEdgeRenderer.Stepped = bUseStep;
						highEdgeRenderer.AddSeries(draw, clrHighEdgeLine, nBar, ref nCurrent);
					}
					if (bShowLowEdge)
					{
						lowEdgeRenderer = new ChartLineDrawHelper(lowEdgeSource);
						lowEdgeRenderer.BarPad = nBarSize;
						lowEdgeRenderer.DrawLine = bDrawAll;
						lowEdgeRenderer.LineOffset = (xMiddle + nPad);
						lowEdgeRenderer.MarkerInterval = nSelectionSpacing;
						lowEdgeRenderer.BarWidth = nTotalBarSize;
						lowEdgeRenderer.Stepped = bUseStep;
						lowEdgeRenderer.AddSeries(draw, clrLowEdgeLine, nBar, ref nCurrent);
					}
				}
				else if (bPerformance)
				{
					// An invalid box pane uses the error background brush for the legend and for
					// clearing the pane below.
					brBack = draw.ErrorBackBrush;
				}

				if (bDrawLegend)
				{
					ILegendArea legend = pane.LegendArea;
					if (legend != null && legend.Show)
					{
						// The legend text comes from the plugin list and is drawn only when it is
						// not empty.
						string text = this.GetLegend(instance, info);
						if (!string.IsNullOrEmpty(text))
						{
							legend.DrawLegend(draw, text, brText, brBack, 1, 0, nBar);
						}
					}
				}
				// Do value labels
				if (bDrawLabels && nBar < nCurrent)
				{
					if (bufLowItem != null || bufHighItem != null)
					{
						if (valAxis.LabelType != LabelType.None)
						{
							// Gradient fills give no single label brush; each label then falls
							// back to its own edge line's brush and then to the default label
							// background.
							Brush baseBrush = fillType != FillType.Gradient ? fillRenderer.Brush : null;
							Brush   brLabel = baseBrush;

							if (bufLowItem != null)
							{
								if (brLabel == null)
								{
									if (lowEdgeRenderer != null)
									{
										brLabel = lowEdgeRenderer.Brush;
									}
									brLabel = brLabel ?? draw.LabelBackBrush;
								}
								valAxis.DrawLabel(draw, (double) bufLowItem[nBar], draw.LabelTextBrush, brLabel);
							}
							if (bufHighItem != null)
							{
								if (baseBrush == null)
								{
									if (highEdgeRenderer != null)
									{
										baseBrush = highEdgeRenderer.Brush;
									}
									baseBrush = baseBrush ?? draw.LabelBackBrush;
								}
								valAxis.DrawLabel(draw, (double) bufHighItem[nBar], draw.LabelTextBrush, baseBrush);
							}
						}
					}
				}
				if (bDrawAll || bDrawSelection)
				{
					// Drawing is clipped to the overlay's total range area within the pane clip,
					// and the clip is restored in the inner finally.
					Rectangle rcFill = Rectangle.Intersect(area.TotalRangeArea, rcClip);
					ClipState state = draw.BeginClip(rcFill);
					try
					{
						if (bPerformance)
						{
							// Clear this pane, since we're not drawing anything
							if (bDrawAll)
							{
								// With invalid input in a box pane the clipped area is painted
								// with the background brush, which is the error brush here.
								if (bInvalid)
								{
									g.FillRectangle(brBack, rcFill);
								}
							}
						}
						// The fill places selection markers only when no edge line is shown; edge
						// lines get the same spacing through MarkerInterval instead.
						bool joinLines = nSelectionSpacing > 0 && !bShowHighEdge && !bShowLowEdge;
						fillRenderer.BackSelection = joinLines ? nSelectionSpacing : 0;
						if (!bCanScale)
						{
							// This runs before the start values are saved, so the edge renderers
							// also get an empty range.
							nBar = nCurrent;
						}
						// Saved because the loop below changes nBar, xOffset and nTimeBar, while
						// the edge renderers need the original starting state.
						int nBarStart    = nBar;
						int xOffsetStart = xOffset;
						int nCurrentEnd  = nCurrent;
						int nLastEnd     = nLast;
						int nTimeBarStart= nTimeBar;
						// Steps back one bar so the segment leading into the first bar is drawn
						// when scrolled; the step is kept only if that bar maps to a different
						// time bar, moving x right by the slot difference, and otherwise undone.
						if (nBar > 0 && nBar < nCurrent)
						{
							// This draws partial bars in a scrolled state
							nBar--;
							nPrevTimeBar = info.MapBarToTimeBar(bars, nBar, nTimeBar);
							if (nTimeBar != nPrevTimeBar)
							{
								xOffset += ((nTimeBar - nPrevTimeBar) * nTotalBarSize);
								nTimeBar = nPrevTimeBar;
							}
							else
							{
								nBar++;
							}
						}
						bool bCross = false;
						// One extra pixel is added to the crossing geometry when an edge line is
						// shown.
						int xOffsetAdjust = (bShowHighEdge || bShowLowEdge) ? 1 : 0;
						//
						RangeDirection prevDirection;
						RangeDirection direction = RangeDirection.None;
						int xCenter;
						int yHigh = 0, yLow = 0;
						int yPrevHigh, yPrevLow;
						int yTop, yBottom;
						int xCross = 0, yCross = 0;
						int x1 = 0, x2 = 0;
						while (nBar < nCurrent)
						{
							yPrevHigh = yHigh;
							yPrevLow = yLow;
							// Both values must convert to offsets; otherwise Finish ends the
							// current polygon and leaves a gap at this bar.
							if (valAxis.OffsetFromValue(out yHigh, bufHighItem[nBar], scale) &&
								valAxis.OffsetFromValue(out yLow, bufLowItem[nBar], scale))
							{
								xCenter = xOffset + xMiddle;
								prevDirection = direction;
								if (yHigh < yLow)
								{
									direction = RangeDirection.Rising;
								}
								else if (yHigh > yLow)
								{
									direction = RangeDirection.Falling;
								}
								else
								{
									// On a tie the previous direction is kept if it was Rising,
									// and otherwise becomes Falling; this includes a tie at the
									// first bar.
									direction = (direction == RangeDirection.Rising ? RangeDirection.Rising : RangeDirection.Falling);
								}
								// A change between two converted bars means the series crossed:
								// the current polygon is closed at the crossing, flushed, and a
								// new one begins from the same place.
								if ((direction != prevDirection) && (direction != RangeDirection.None) && (prevDirection != RangeDirection.None))
								{
									//
									// Fill diagonal edges
									//
									if (bUseStep)
									{
										// Stepped mode closes the old polygon with a vertical
										// segment at the right end of this bar's drawn width,
										// ordered by the previous direction.
										xCross = (xOffset + nBarSize);
										if (prevDirection == RangeDirection.Rising)
										{
											yBottom = yPrevLow;
											yTop = yPrevHigh;
										}
										else
										{
											yBottom = yPrevHigh;
											yTop = yPrevLow;
										}
										fillRenderer.AddPoint(new Point(xCross, yTop), new Point(xCross, yBottom), false);
									}
									else
									{
										// The previous bar's center is one slot to the right (x1);
										// the high-to-high and low-to-low lines are intersected,
										// and if they do not meet, the current center at yLow is
										// used.
										x1 = (xCenter + nTotalBarSize);
										x2 = (xCenter + xOffsetAdjust);
										bCross = ClipRegion.Intersection(out xCross, out yCross, x1, yPrevHigh, x2, yHigh, x1, yPrevLow, x2, yLow);
										if (!bCross)
										{
											xCross = x2;
											yCross = yLow;
										}
										// A segment whose top and bottom are the same point
										// pinches the polygon to the crossing.
										fillRenderer.AddPoint(new Point(xCross, yCross), new Point(xCross, yCross), false);
									}
									// Emits the polygon gathered so far, so the two sides of the
									// crossing are filled separately, each with its own colors.
									fillRenderer.FlushPoints(draw);
									if (bUseStep)
									{
										xCross = (xOffset + nBarSize);
										if (direction == RangeDirection.Rising)
										{
											yBottom = yLow;
											yTop = yHigh;
										}
										else
										{
											yBottom = yHigh;
											yTop = yLow;
										}
										fillRenderer.AddPoint(new Point(xCross, yTop), new Point(xCross, yBottom), false);
									}
									else
									{
										// This opens the new polygon with the two lines given in
										// the opposite order and the extra pixel added on the
										// right point.
										x1 = (xCenter + nTotalBarSize + xOffsetAdjust);
										x2 = xCenter;
										bCross = ClipRegion.Intersection(out xCross, out yCross, x1, yPrevLow, x2, yLow, x1, yPrevHigh, x2, yHigh);
										if (!bCross)
										{
											xCross = x2;
											yCross = yLow;
										}
										fillRenderer.AddPoint(new Point(xCross, yCross), new Point(xCross, yCross), false);
									}
								}
								if (direction == RangeDirection.None)
								{
									direction = RangeDirection.Rising;
								}
								// Top and bottom are ordered by direction so the segment always
								// runs from the upper to the lower pixel.
								if (direction == RangeDirection.Rising)
								{
									yBottom = yLow;
									yTop = yHigh;
								}
								else
								{
									yBottom = yHigh;
									yTop = yLow;
								}

								// When joinLines is true nSelectionSpacing is positive, so the
								// modulo cannot divide by zero; a marker is requested every
								// nSelectionSpacing bars.
								fillRenderer.AddPoint(new Point(xCenter, yTop), new Point(xCenter, yBottom), (joinLines && (nBar % nSelectionSpacing) == 0));

								if (bDrawAll)
								{
									if (fillType == FillType.Gradient)
									{
										// The gradient runs bottom to top for rising bars and top
										// to bottom for falling bars.
										if (direction == RangeDirection.Rising)
										{
											fillRenderer.RangeMin = rcPane.Bottom;
											fillRenderer.RangeMax = rcPane.Top;
										}
										else
										{
											fillRenderer.RangeMin = rcPane.Top;
											fillRenderer.RangeMax = rcPane.Bottom;
										}
									}
									if (fillRenderer.FillColorValid)
									{
										// Per-bar colors are applied only where the renderer
										// reports the color as valid.
										fillRenderer.SetColor(clrLine[nBar]);
									}
									if (fillRenderer.FillColor2Valid)
									{
										fillRenderer.SetColor2(clrLine2[nBar]);
									}
								}
							}
							else
							{
								fillRenderer.Finish();
							}
							nBar++;
							if (nBar < nCurrent)
							{
								nPrevTimeBar = nTimeBar;
								// The next bar's time bar decides its x position; for example,
								// going from time bar 5 to 7 with a total bar size of 10 moves x
								// left by 20, leaving an empty slot for the skipped time bar.
								nTimeBar = info.MapBarToTimeBar(bars, nBar, nPrevTimeBar);
								if (nTimeBar < nLast)
								{
									xOffset -= (nTimeBar - nPrevTimeBar) * nTotalBarSize;
								}
								else
								{
									// Reaching the end of the mapped range, or the last bar,
									// closes the open group.
									fillRenderer.CloseGroup();
								}
							}
							else
							{
								fillRenderer.CloseGroup();
							}
							// While a group stays open, the points gathered so far are drawn and
							// cleared after each bar.
							if (fillRenderer.GroupOpen)
							{
								fillRenderer.DrawPoints(draw);
								fillRenderer.ResetPoints();
							}
						}
						if (highEdgeRenderer != null)
						{
							// Edge lines are drawn after the fill so they lie on top of it,
							// starting from the saved state.
							highEdgeRenderer.Draw(draw, bars, valAxis, bufHighItem, clrHighEdgeLine, xOffsetStart, nBarStart, nCurrentEnd, nTimeBarStart, nLastEnd);
						}
						if (lowEdgeRenderer != null)
						{
							lowEdgeRenderer.Draw(draw, bars, valAxis, bufLowItem, clrLowEdgeLine, xOffsetStart, nBarStart, nCurrentEnd, nTimeBarStart, nLastEnd);
						}
						if (bPerformance && ShowTicker)
						{
							area.DrawTicker(draw, rcPane);
						}
					}
					finally
					{
						draw.EndClip(state);
					}
				}
			}
			finally
			{
				// Releases the lock and disposes whichever helpers were created, including after
				// an exception.
				if (bars != null)
				{
					((ILockObject)bars).ExitLock();
				}
				if (fillRenderer != null)
				{
					fillRenderer.Dispose();
				}
				if (highEdgeRenderer != null)
				{
					highEdgeRenderer.Dispose();
				}
				if (lowEdgeRenderer != null)
				{
					lowEdgeRenderer.Dispose();
				}
			}
		}

		#endregion

		#region Hit Testing

		/// <summary>
		/// The base test runs first; the result is refined only when the base reported a hit
		/// outside a box pane, and box panes keep the base result.
		/// </summary>
		public override HitTestMatch HitTest(IChartDraw draw, Point pt)
		{
			HitTestMatch match = HitTestMatch.None;

			match = base.HitTest(draw, pt);
			if (match != HitTestMatch.None && PaneType != ChartPaneType.Box)
			{
				// From here on, any early return reports no hit.
				match = HitTestMatch.None;
				//
				// Check for hit on an actual overlay value
				//
				RangeFillOverlayInstance instance = draw.Instance as RangeFillOverlayInstance;
				IBars bars = draw.Bars;
				DoubleSeries bufHighItem = draw.GetValues(HighValues) as DoubleSeries;
				DoubleSeries bufLowItem = draw.GetValues(LowValues) as DoubleSeries;

				int nBarsFilled = (bars != null) ? bars.BarsFilled : 0;
				int nHighFilled = (bufHighItem != null) ? bufHighItem.Filled : 0;
				int nLowFilled = (bufLowItem != null) ? bufLowItem.Filled : 0;

				if (nBarsFilled == 0 || nHighFilled == 0 || nLowFilled == 0)
				{
					return match;
				}
				try
				{
					((ILockObject)bars).EnterLock();
					IChartPane pane = draw.Pane;
					IOverlayArea overlayArea = pane.OverlayArea;
					Rectangle rcPane = overlayArea.RangeArea;

					IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
					if (barAxis == null)
					{
						return match;
					}
					IValueAxis valAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
					if (valAxis == null)
					{
						return match;
					}
					AxisScale scale = valAxis.Scale;
					bool bCanScale = valAxis.CanScale;
					int nBarSize = barAxis.BarSize;
					int nTotalBarSize = barAxis.TotalBarSize;
					int xOffset = rcPane.Right - nTotalBarSize;
					//
					IDisplayInfo info = draw.DisplayInfo;
					int count = draw.MaxBar;
					int nCurrent, nLast, nRangeLast;
					int nRangeStart = draw.Bar;
					int nTimeBar = nRangeStart;
					// MaxBar is passed as the range end; on success the start x shifts by the
					// moved time bars, and the end is limited to the filled high values.
					if (info.MapTimeBarRangeToBars(instance.DataIndex, ref nRangeStart, ref count, out nCurrent, out nLast))
					{
						if (nRangeStart != nTimeBar)
						{
							xOffset -= ((nRangeStart - nTimeBar) * nTotalBarSize);
						}
						if (nLast > nHighFilled)
						{
							nLast = nHighFilled;
						}
					}
					if (!bCanScale)
					{
						// Without scaling the range is made empty, so no hit is found.
						nCurrent = nLast;
					}

					int nBarPixel = 0;
					// Walks bars right to left until the point's x falls inside a bar's drawn
					// width [xOffset, xOffset + nBarSize); if the time bars run past the range
					// end, the scan stops with nCurrent = nLast, which means no hit.
					while (nCurrent < nLast)
					{
						nBarPixel = xOffset + nBarSize;
						if (pt.X >= xOffset && pt.X < nBarPixel)
						{
							break;
						}
						nCurrent++;
						nRangeLast = nRangeStart;
						nRangeStart = info.MapBarToTimeBar(bars, nCurrent, nRangeLast);
						if (nRangeStart < count)
						{
							xOffset -= ((nRangeStart - nRangeLast) * nTotalBarSize);
							continue;
						}
						nCurrent = nLast;
						break;
					}
					bool bUseStep = UseStep;
					int xCenter, xOther, yHigh, yLow, yOtherHigh, yOtherLow;
					int xMiddle = (nBarSize / 2);
					// Runs at most once, since every path breaks; it only allows leaving early
					// when a value fails to convert.
					while (nCurrent < nLast)
					{
						if (!valAxis.OffsetFromValue(out yHigh, bufHighItem[nCurrent], scale) ||
							!valAxis.OffsetFromValue(out yLow, bufLowItem[nCurrent], scale))
						{
							break;
						}
						xCenter = (xOffset + xMiddle);
						// The bar at the next lower index lies one slot to the right; the area
						// between the two centers is tested, or, when there is no such bar, the
						// rectangle from this center to the slot's right edge.
						if (nCurrent > 0 && valAxis.OffsetFromValue(out yOtherHigh, bufHighItem[nCurrent - 1], scale) &&
							valAxis.OffsetFromValue(out yOtherLow, bufLowItem[nCurrent - 1], scale))
						{
							xOther = xCenter + nTotalBarSize;
							match = AreaFillHelper.HitTestArea(draw, pt, xCenter, yHigh, yLow, xOther, yOtherHigh, yOtherLow, bUseStep);
							if (match != HitTestMatch.None)
							{
								break;
							}
						}
						else
						{
							Rectangle rcBar = Rectangle.FromLTRB(xCenter, yHigh, xOffset + nTotalBarSize, yLow);
							match = draw.HitTestRect(pt, rcBar);
							if (match != HitTestMatch.None)
							{
								break;
							}
						}
						// The bar at the next higher index lies one slot to the left; its
						// connecting area is tested if it exists, and otherwise the gap from the
						// left pad to this center is tested.
						if (nCurrent + 1 < nLast &&
							valAxis.OffsetFromValue(out yOtherHigh, bufHighItem[nCurrent + 1], scale) &&
							valAxis.OffsetFromValue(out yOtherLow, bufLowItem[nCurrent + 1], scale))
						{
							xOther = (xCenter - nTotalBarSize);
							match = AreaFillHelper.HitTestArea(draw, pt, xOther, yOtherHigh, yOtherLow, xCenter, yHigh, yLow, bUseStep);
							break;
						}
						Rectangle rcGap = Rectangle.FromLTRB(xOffset - barAxis.BarPad, yHigh, xCenter, yLow);
						match = draw.HitTestRect(pt, rcGap);
						break;
					}
				}
				finally
				{
					((ILockObject)bars).ExitLock();
				}
			}
			return match;
		}

		#endregion
		#region Serialization

		public override void GetUsage(Usage usage)
		{
			base.GetUsage(usage);
			// Usage is gathered from the base and then from every child plugin in the list.
			m_pluginList.GetUsage(usage);
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			// A deserialized overlay must have restored its plugin list; without it the object is
			// rejected as invalid.
			if (m_pluginList == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
			}
		}

		#endregion

		#region Instances

		public override ObjectInstanceData CreateData()
		{
			// Create the data associated with each overlay instance
			return new RangeFillOverlayInstance(this);
		}

		#endregion
		#region Legend

		/// <summary>
		/// Only legend index 0 exists; any other index throws OutOfRange.
		/// </summary>
		public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
		{
			if (nIndex == 0)
			{
				FillRenderer fr = null;
				LineRenderer lr = null;
				try
				{
					fr = new FillRenderer();
					var fill = this.Fill;
					var type = fill.FillType;
					fr.Type = type;
					// The fill swatch uses this bar's fill color, or clrDefault through FixColor;
					// non-solid fills also use the second color, with gradients running bottom to
					// top and hatches using the fill's hatch style.
					fr.FixColor(instance.GetColorValue(displayInfo, FillColors, nBar), clrDefault);
					if (type != FillType.Solid)
					{
						if (type == FillType.Gradient)
						{
							fr.RangeMin = rcSquare.Bottom;
							fr.RangeMax = rcSquare.Top;
						}
						else if (type == FillType.Hatched)
						{
							fr.HatchStyle = fill.HatchStyle;
						}
						fr.FixColor2(instance.GetColorValue(displayInfo, FillColors2, nBar), clrDefault);
					}
					// A transparent fill is laid over the background brush so the swatch does not
					// show through.
					if (fr.IsTransparent)
					{
						g.FillRectangle(brBack, rcSquare);
					}
					fr.FillRectangle(g, rcSquare);
					if (ShowHighEdge)
					{
						var edgeLine = this.HighEdgeLine;
						lr = new LineRenderer();
						lr.FixColor(instance.GetColorValue(displayInfo, HighEdgeColors, nBar), clrDefault);
						lr.DashStyle = edgeLine.DashStyle;
						lr.Thickness = 1;
						// The high edge is a 1-pixel line along the top row of the square, and the
						// low edge runs along the bottom row; one LineRenderer is reused for both.
						lr.DrawLine(g, rcSquare.Left, rcSquare.Top, rcSquare.Right, rcSquare.Top);
					}
					if (ShowLowEdge)
					{
						var edgeLine = this.LowEdgeLine;

						if (lr == null)
						{
							lr = new LineRenderer();
						}
						lr.FixColor(instance.GetColorValue(displayInfo, LowEdgeColors, nBar), clrDefault);
						lr.DashStyle = edgeLine.DashStyle;
						lr.Thickness = 1;
						lr.DrawLine(g, rcSquare.Left, rcSquare.Bottom - 1, rcSquare.Right, rcSquare.Bottom - 1);
					}
				}
				catch
				{
					Canvas.FillRectangle(g, clrDefault, rcSquare);
				}
				finally
				{
					if (fr != null)
					{
						fr.Dispose();
					}
					if (lr != null)
					{
						lr.Dispose();
					}
				}
			}
			else
			{
				throw new PSSDKException(PSSDKExceptionCode.OutOfRange);
			}
		}

		#endregion
		#region Properties

		#region BaseClass

		public override PluginItem Item
		{
			get { return PluginInfo; }
		}

		#endregion
		#region IPluginListParent Implementation

		public PluginList ChildPlugins
		{
			get { return m_pluginList; }
			// A null list is rejected; otherwise the list is attached to this overlay, its message
			// filters are added and an applications-changed message is sent, in that order.
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
				m_pluginList = value as RangeFillOverlayPluginList;
				m_pluginList.Parent = this;
				m_pluginList.AddMessageFilters();
				m_pluginList.SendApplicationsChanged();
			}
		}

		public PluginListItem[] ListItems
		{
			get { return RangeFillOverlayPluginList.ListItems; }
		}

		#endregion

		#endregion
		#region Plugin Helpers

		/// <summary>
		/// Gets or sets the <see cref='ChartFillPlugin'/> instance that defines the ChartFill
		/// This property has no full serialization support.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore()]
		public ChartFillPlugin Fill
		{
			// Slot lookups use as, so a slot holding another plugin type reads as null; Draw
			// treats a null fill or a null edge line that is shown as invalid input.
			get { return GetPlugin(FillPlugin) as ChartFillPlugin; }
			set { SetPlugin(FillPlugin, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref='ValuePlugin'/> instance that defines the high values.
		/// This property has no full serialization support.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore()]
		public ValuePlugin High
		{
			get { return GetPlugin(HighPlugin) as ValuePlugin; }
			set { SetPlugin(HighPlugin, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref='ChartLinePlugin'/> instance that defines the high edge line's looks.
		/// This property has no full serialization support.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore()]
		public ChartLinePlugin HighEdgeLine
		{
			get { return GetPlugin(HighEdgePlugin) as ChartLinePlugin; }
			set { SetPlugin(HighEdgePlugin, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref='ValuePlugin'/> instance that defines the low values.
		/// This property has no full serialization support.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore()]
		public ValuePlugin Low
		{
			get { return GetPlugin(LowPlugin) as ValuePlugin; }
			set { SetPlugin(LowPlugin, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref='ChartLinePlugin'/> instance that defines the low edge line's looks.
		/// This property has no full serialization support.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore()]
		public ChartLinePlugin LowEdgeLine
		{
			get { return GetPlugin(LowEdgePlugin) as ChartLinePlugin; }
			set { SetPlugin(LowEdgePlugin, value); }
		}

		#endregion

		#region Plot Style Logic

		/// <summary>
		/// For example, with m_style = ShowHighEdge | UseStep (5), SetStyle(UseStep, false) leaves
		/// ShowHighEdge (1).
		/// </summary>
		private void SetStyle(PlotStyle style, bool set)
		{
			if (set)
			{
				m_style |= style;
			}
			else
			{
				m_style &= ~style;
			}
		}

		[DefaultValue(false)]
		public bool ShowHighEdge
		{
			get { return ((m_style & PlotStyle.ShowHighEdge) != 0); }
			set { SetStyle(PlotStyle.ShowHighEdge, value); }
		}

		[DefaultValue(false)]
		public bool ShowLowEdge
		{
			get { return ((m_style & PlotStyle.ShowLowEdge) != 0); }
			set { SetStyle(PlotStyle.ShowLowEdge, value); }
		}

		[DefaultValue(false)]
		public bool UseStep
		{
			get { return ((m_style & PlotStyle.UseStep) != 0); }
			set { SetStyle(PlotStyle.UseStep, value); }
		}

		#endregion
		#region Clone Support

		public override void Clear()
		{
			// The list is created before base.Clear runs and is then reset to its defaults;
			// clearing the style makes all three style flags false, matching their DefaultValue
			// attributes.
			if (m_pluginList == null)
			{
				m_pluginList = new RangeFillOverlayPluginList(this);
			}
			base.Clear();
			m_style = PlotStyle.None;
			m_pluginList.SetDefaults();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			var source = o as RangeFillOverlay;
			base.Copy(o, bSet, bTotal);
			// The style is always copied, but the plugin list is cloned only for a total copy, and
			// it is assigned through ChildPlugins so the clone gets attached to this overlay.
			m_style = source.m_style;
			if (bTotal)
			{
				ChildPlugins = source.m_pluginList.Clone(bSet, true) as RangeFillOverlayPluginList;
			}
		}

		#endregion

		#region Overlay Helpers

		public override SortValueType SortType
		{
			// Box panes sort numerically; other panes use the base sort type.
			get { return (PaneType == ChartPaneType.Box) ? SortValueType.Numeric : base.SortType; }
		}

		#endregion
		#region Topic Support

		public override int TopicId
		{
			get { return 1060; }
		}

		#endregion
		#region Events

		public override int ValuesCount
		{
			// Matches the six value slot constants used by Draw and the legend.
			get { return 6; }
		}

		public override void UpdateSortValue(IChartDraw draw)
		{
			RangeFillOverlayInstance instance = draw.Instance as RangeFillOverlayInstance;

			if (instance.Data is OverlayData data)
			{
				// Sets the sort value to NaN, so this overlay has no numeric sort value.
				data.SortValue = Double.NaN;
			}
		}

		#endregion
		#region Topic Help

		public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			// Extended text, legend and display text all come from the plugin list.
			return m_pluginList.GetExtendedText(instance, displayInfo);
		}

		public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return m_pluginList.GetLegend(instance, displayInfo);
		}

		public override string GetText()
		{
			return m_pluginList.GetText();
		}

		#endregion
		#region Form Support

		public override IPluginForm CreateForm()
		{
			IPluginForm form;
			// Box panes get an EditControl and chart panes a ChartOverlaySettings, both wrapping
			// the plugin list; any other pane type gets no form.
			switch (this.PaneType)
			{
				case ChartPaneType.Box:
				{
					form = new EditControl(new RangeFillOverlayPlugin(m_pluginList));
					break;
				}
				case ChartPaneType.Chart:
				{
					form = new ChartOverlaySettings(new RangeFillOverlayPlugin(m_pluginList));
					break;
				}
				default:
				{
					form = null;
					break;
				}
			}
			return form;
		}

		#endregion
		#region Statistics Plugin

		public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
		{
			bool result = base.GetOverlaySize(size, draw);
			if (result)
			{
				RangeFillOverlayInstance instance = draw.Instance as RangeFillOverlayInstance;
				ChartAxisType type = ValueAxisType;
				bool forPerfPane = (PaneType == ChartPaneType.Box);

				// A Default range is resolved to the pane's default range before it is tested.
				OverlayRange range = RangeType;
				if (range == OverlayRange.Default)
				{
					range = draw.Pane.DefaultRange;
				}

				if (range == OverlayRange.EntireSeries || range == OverlayRange.VisibleBars
					|| (forPerfPane && range == OverlayRange.Default))
				{
					// Two consecutive value slots, starting at the instance's values index, are
					// added to the size, one after the other.
					bool bWhole = (range != OverlayRange.EntireSeries);

					size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex, bWhole, type);
					size.AddValuesRange(draw, instance.DataIndex, (instance.ValuesIndex + 1), bWhole, type);
				}
				// The scale's resulting min and max are stored on the instance data after the
				// ranges have been added.
				if (instance.Data is OverlayData data)
				{
					OverlayScale scale = size.GetScale(type);

					data.MaxRange = scale.MaxRange;
					data.MinRange = scale.MinRange;
				}
			}
			return result;
		}

		#endregion
		#region OverlayPlugin

		public override void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
		{
			// Scrolling and bar updates are passed on to the child plugins through the list.
			m_pluginList.ScrollBars(instance, displayInfo, barScroll, nNewBars);
		}

		public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
			m_pluginList.UpdateBars(instance, displayInfo, nChangedBars);
		}

		#endregion
	}
}
