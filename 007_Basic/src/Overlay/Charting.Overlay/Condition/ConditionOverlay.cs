/*
 * Draws a chart overlay that puts a point marker on each bar where a boolean condition series is
 * true. The marker sits in a row of the pane's value stack, or at the y position of a level value,
 * or, in box panes, as one point centred vertically in the range. Draw, HitTest and
 * DrawLegendSquare read value series by slot: 0 condition, 1 fill colour, 2 frame colour, 3 level.
 * The child plugins in m_pluginList use slots 0 condition, 1 point style and 2 level.
 * GetOverlaySize stores the stack row in the instance's ValueStackIndex, which Draw and HitTest
 * then read, and both drawing passes hold the bars lock while they walk bars leftward from the
 * range's right edge.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic.Condition
{
	/// <summary>
	/// Serializable with its child plugin list; _OnDeserialized rejects an object whose list is
	/// missing after loading.
	/// </summary>
	[Serializable]
	public sealed class ConditionOverlay : OverlayPlugin, IConditionOverlay, IPluginListParent
	{
		#region Services

		public const long A = 274435L;

		/// <summary>
		/// Registration descriptor returned by Item, built once from this type, the overlay plugin
		/// type, its name and the constant A.
		/// </summary>
		public static readonly PluginItem aj = new PluginItem(
			typeof(ConditionOverlay),
			PluginType.Overlay, 
			PluginNames.ConditionOverlay, 
			A);

		#endregion

		#region State

		/// <summary>
		/// Child plugins: slot 0 condition value, 1 point style, 2 level value; Clear creates the
		/// list when missing and the ChildPlugins setter replaces it.
		/// </summary>
		private ConditionOverlayPluginList m_pluginList;
		/// <summary>
		/// Any value other than InValueStack makes ShowAtLevel true, so points are placed by the
		/// level series instead of a stack row.
		/// </summary>
		private ShowLevelType m_showLevel = ShowLevelType.InValueStack;

		#endregion

		#region Construction

		public ConditionOverlay()
		{
		}

		#endregion

		#region IChartOverlay Members

		/// <summary>
		/// Draws the legend, the level label and the points for the visible bars. Missing data does
		/// not return early: colours are emptied, box panes get the error background, and the point
		/// loop does not run because nMax stays equal to the start index.
		/// </summary>
		public override void Draw(IChartDraw draw)
		{
			// do we draw?
			ConditionOverlayInstance instance = draw.Instance as ConditionOverlayInstance;
			// Nothing is drawn for an instance of another type, an instance not in its draw phase,
			// or an empty pane clip.
			if ((instance == null) || (!instance.InDraw) || draw.PaneClip.IsEmpty)
				return;

			// fetch the graphics and the pane
			Graphics graphics = draw.Graphics;
			IChartPane cp = draw.Pane;
			IOverlayArea oa = cp.OverlayArea;
			Rectangle rangeArea = oa.RangeArea;

			// if this is not bar based - quit
			IBarAxis barAxis = cp.GetAxis(BarAxisType) as IBarAxis;
			// Points are placed by bar axis geometry, so a pane without one draws nothing; the
			// value axis may be null and is checked where it is used.
			if (barAxis == null) return;
			IValueAxis valueAxis = cp.GetAxis(ValueAxisType) as IValueAxis;

			// fetch the data and flags
			bool bShowAtLevel = ShowAtLevel;
			IBars bars = draw.Bars;
			BoolSeries conditionData = draw.GetValues(0) as BoolSeries;
			ColorSeries colorData = draw.GetValues(1) as ColorSeries;
			ColorSeries frameData = draw.GetValues(2) as ColorSeries;
			// Series 3 is read only in level mode, so stack mode never needs a level series.
			DoubleSeries levelData = bShowAtLevel ? draw.GetValues(3) as DoubleSeries : null;
			ChartPointPlugin pointStyle = Point;
			PointFill pointFill = (pointStyle != null) ? pointStyle.PointFill : PointFill.Solid;
			int nBars = (bars != null) ? bars.BarsFilled : 0;
			int nConditions = (conditionData != null) ? conditionData.Filled : 0;
			// Framed points need only the frame series, Solid points only the fill series, and any
			// other fill needs both.
			bool bNoData =
				(nBars == 0) ||
				(nConditions == 0) ||
				(pointStyle == null) ||
				((pointFill != PointFill.Framed) && (colorData == null)) ||
				((pointFill != PointFill.Solid) && (frameData == null)) ||
				(bShowAtLevel && (levelData == null));

			// get some more info out
			bool bPane = cp.PaneType == ChartPaneType.Box;
			// Box panes use MaxBars; otherwise the count is the smallest of the last drawable bar,
			// bars filled and conditions filled, e.g. MaxBar 120, 100 bars and 90 conditions give
			// 90.
			int nMax = (!bNoData) ?
				(bPane ? MaxBars : PSMath.Min(draw.MaxBar, nBars, nConditions)) :
				0;
			bool bDrawAll = draw.DrawAll;
			bool bDrawLabels = draw.DrawLabels && ShowValueLabels;
			bool bDrawLegends = draw.DrawLegends && ShowInLegend;
			bool bDrawSelection = draw.DrawSelection && instance.Selected;
			int nBarSize = barAxis.BarSize;
			int nTotalBarSize = barAxis.TotalBarSize;
			// The first bar's slot ends at the range's right edge; each later index moves left.
			int nBarX = rangeArea.Right - nTotalBarSize;
			int nBarHalf = nBarSize / 2;
			int nPointDiameter;
			int nPointTop;
			int nBarY;
			Rectangle rcItemStack;
			int nBarHandle;
			int nHalfSize;
			int nIndex;
			Rectangle rcClip;

			// prepare for drawing the point
			if (bPane)
			{
				// In a box pane the point is one bar wide, at least 2 pixels, centred vertically
				// in the range.
				nHalfSize = nBarSize;
				if (nHalfSize == 1)
					nHalfSize = 2;
				nPointDiameter = nHalfSize;
				nBarHandle = rangeArea.Top + (rangeArea.Height / 2);
				nPointTop = nBarHandle - (nPointDiameter / 2);
				rcClip = Rectangle.Intersect(rangeArea, draw.PaneClip);
			}
			else
			{
				// Chart panes use half a bar plus one, never under 5: bar size 12 gives 7, bar
				// size 4 gives 3, raised to 5.
				nHalfSize = (nBarSize / 2) + 1;
				if (nHalfSize < 5)
					nHalfSize = 5;
				if (bShowAtLevel)
				{
					// In level mode y comes per bar from the level value, so the clip covers the
					// whole range area instead of one row.
					nPointDiameter = nHalfSize;
					nPointTop = 0;
					rcClip = Rectangle.Intersect(oa.TotalRangeArea, draw.PaneClip);
				}
				else
				{
					// In stack mode the point fills one stack row, starting row height times
					// ValueStackIndex below the stack top, e.g. row 2 with 14-pixel rows starts 28
					// pixels down, and drawing is clipped to that row within the range.
					nPointDiameter = oa.StackedValueY;
					int nStackIndex = instance.ValueStackIndex;
					Rectangle rStack = oa.ValueStack;
					nBarY = rStack.Y + (nStackIndex * nPointDiameter);
					nPointTop = nBarY;
					rcClip = Rectangle.Intersect(rStack, new Rectangle(rangeArea.X, nBarY, rangeArea.Width, nPointDiameter));
					rcClip.Intersect(draw.PaneClip);
				}
			}
			PointRenderer renderer = null;

			// The finally releases the bars lock and disposes the renderer even when drawing
			// throws.
			try
			{
				// go into the bar lock
				if (bars != null)
					bars.EnterLock();
					
				IDisplayInfo displayInfo = draw.DisplayInfo;
				nIndex = draw.Bar;
				// nMax turns from a count into an exclusive end index, e.g. start 10 and count 50
				// give 60.
				nMax += nIndex;

				// do the draw try block
				int nEndBar;
				int nEndIndex;
				int nLastIndex;
				int dataBarSize;
				if (bNoData)
				{
					// With no data every index is -1; the point loop still does not run because
					// nIndex is not below nMax.
					nEndBar = -1;
					nEndIndex = -1;
					nLastIndex = -1;
				}
				else
				{
					// convert to data series indices
					nEndBar = nMax;
					nEndIndex = nIndex;
					nLastIndex = nEndIndex;
					// Maps the bar range to data series indices for this instance's data; when the
					// mapped start differs from the original one, x moves left one total bar width
					// per skipped bar.
					if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nEndIndex, ref nEndBar, out nIndex, out nMax))
					{
						// do we need to adjust the start position?
						if (nEndIndex != nLastIndex)
							nBarX -= (nEndIndex - nLastIndex) * nTotalBarSize;
					}
					// The end is capped to the shorter of the condition and level series, so
					// indexing stays within both.
					if (levelData != null)
						dataBarSize = Math.Min(nConditions, levelData.Filled);
					else
						dataBarSize = nConditions;
					int nBarSize2 = dataBarSize;
					if (nMax > nBarSize2)
						nMax = nBarSize2;
				}

				// prepare to draw
				Brush backBrush = draw.BackBrush;
				Brush textBrush = draw.TextBrush;
				bool bFill = false;
				bool bFrame = false;
				Color clrError = draw.ActiveErrorBackColor;
				Color clrDefault;
				renderer = new PointRenderer();

				if (bNoData)
				{
					if (bPane)
						backBrush = draw.ErrorBackBrush;
					renderer.FillColor = Color.Empty;
					renderer.FrameColor = Color.Empty;
				}
				else
				{
					renderer.Fill = pointFill;
					renderer.Type = pointStyle.PointType;
					if (pointFill != PointFill.Framed)
					{
						// nMax is passed by ref so PrepColor can change the end; bFill decides
						// whether the loop takes a colour per bar, otherwise the colour set here
						// stays for every point.
						clrDefault = PrepColor(colorData, ref nMax, out bFill, clrError);
						renderer.FixFillColor(clrDefault, clrError);
					}
					if (pointFill != PointFill.Solid)
					{
						clrDefault = PrepColor(frameData, ref nMax, out bFrame, clrError);
						renderer.FixFrameColor(clrDefault, clrError);
					}
				}

				// render the item legend
				if (bDrawLegends)
				{
					ILegendArea legend = cp.LegendArea;
					if ((legend != null) && legend.Show)
					{
						// The legend text is the short name built by the child plugin list, and
						// empty text draws no legend entry.
						string legendText = GetLegend(instance, displayInfo);
						if (!String.IsNullOrEmpty(legendText))
							legend.DrawLegend(draw, legendText, textBrush, backBrush, 1, 0, nIndex);
					}
				}

				// render the label
				if (bDrawLabels && (nIndex < nMax) &&
					(levelData != null) &&
					(valueAxis != null) &&
					(valueAxis.LabelType != LabelType.None))
				{
					// The label background is the renderer's brush, or the pane's label background
					// when the renderer has none; the value shown is the level at the first drawn
					// index.
					Brush labelBack = renderer.Brush;
					if (labelBack == null)
						labelBack = draw.LabelBackBrush;
					valueAxis.DrawLabel(draw, levelData[nIndex], draw.LabelTextBrush, labelBack);
				}

				// render the item
				if (bDrawAll || bDrawSelection)
				{
					// clip the drawing area
					ClipState clip = draw.BeginClip(rcClip);

					try
					{	
						// do a background clear (over compress modes)
						if (bPane)
						{
							// Only a full draw clears the box pane background, so a selection-only
							// pass draws handles over what is already there.
							if (bDrawAll)
								graphics.FillRectangle(backBrush, rcClip);
						}
						// When the value axis cannot scale, the point loop is skipped by moving
						// the index to the end.
						if (bShowAtLevel && (valueAxis != null) && !valueAxis.CanScale)
						{
							nIndex = nMax;
						}

						// iterate on the bars displayed
						int nOffset  = GetLevelOffset(nPointDiameter);
						AxisScale scale = (valueAxis != null) ? valueAxis.Scale : AxisScale.Linear;
						int nSelectEvery = oa.SelectionSpacing;
						// pt.Y starts at the middle of the point row; level mode replaces it for
						// each bar.
						Point pt = new Point(0, nPointTop + (nPointDiameter / 2));
						
						while (nIndex < nMax)
						{
							// Only bars whose condition is true get a point, but x still advances
							// for every bar.
							if (conditionData[nIndex])
							{
								pt.X = nBarX + nBarHalf;
								bool bVisible = true;
								if (bShowAtLevel)
								{
									int nValue;
									// A level value the axis cannot place hides that bar's point.
									bVisible = valueAxis.OffsetFromValue(out nValue, levelData[nIndex], scale);
									if (bVisible)
										pt.Y = nValue + nOffset;
								}
								if (bVisible)
								{
									if (bDrawAll)
									{
										Color clr;
										if (bFill)
										{
											clr = colorData[nIndex];
											renderer.FixFillColor(clr, clrError);
										}
										if (bFrame)
										{
											clr = frameData[nIndex];
											renderer.FixFrameColor(clr, clrError);
										}
										renderer.DrawPoint(graphics, pt, nHalfSize, nPointDiameter);
									}
									// Selection handles go only on every SelectionSpacing-th data
									// index, e.g. spacing 5 marks indices 0, 5 and 10.
									if (bDrawSelection && ((nIndex % nSelectEvery) == 0))
										oa.DrawSelectionHandle(draw, pt.X, pt.Y);
								}
							}
							nIndex++;
							nLastIndex = nEndIndex;
							// The next data index is mapped back to a time bar; x moves left by
							// the bar distance, and reaching the end bar stops the loop.
							nEndIndex = displayInfo.MapBarToTimeBar(bars, nIndex, nLastIndex);
							if (nEndIndex < nEndBar)
								nBarX -= (nEndIndex - nLastIndex) * nTotalBarSize;
							else
							{
								nIndex = nMax;
								break;
							}

							// end the bar index loop
						}
						
						// draw a ticker?
						if (bPane && ShowTicker)
							oa.DrawTicker(draw, rangeArea);
					}
					finally
					{
						// end the clip
						draw.EndClip(clip);
					}
				}
			}
			finally
			{
				// exit the lock
				if (bars != null)
					bars.ExitLock();
				if (renderer != null)
				{
					renderer.Dispose();
					renderer = null;
				}
			}
		}
	
		/// <summary>
		/// The base test must match first; box panes return that result unchanged, and chart panes
		/// search for the bar under pt.X and then test its marker rectangle.
		/// </summary>
		public override HitTestMatch HitTest(IChartDraw draw, Point pt)
		{
			HitTestMatch match = HitTestMatch.None;
			match = base.HitTest(draw, pt);
			if (match == HitTestMatch.None)
				return match;
			if (PaneType == ChartPaneType.Box)
				return match; // no hit test for panes
			// From here the result comes only from a marker rectangle.
			match = HitTestMatch.None;

			// do we draw?
			bool bShowAtLevel = ShowAtLevel;
			ConditionOverlayInstance instance = draw.Instance as ConditionOverlayInstance;
			IBars bars = draw.Bars;
			BoolSeries conditionData = draw.GetValues(0) as BoolSeries;
			DoubleSeries levelData = bShowAtLevel ? draw.GetValues(3) as DoubleSeries : null;
			int nBars = (bars != null) ? bars.BarsFilled : 0;
			int nConditions = (conditionData != null) ? conditionData.Filled : 0;
			bool bNoData =
				(nBars == 0) ||
				(nConditions == 0) ||
				(bShowAtLevel && (levelData == null));
			// Without bars, conditions or a needed level series nothing can be hit, and this is
			// checked before the lock is taken.
			if (bNoData)
				return HitTestMatch.None;

			try
			{
				// go into the bar lock
				bars.EnterLock();
				
				// get some more info out
				IChartPane cp = draw.Pane;
				IOverlayArea oa = cp.OverlayArea;
				Rectangle rangeArea = oa.RangeArea;
				IBarAxis barAxis = cp.GetAxis(BarAxisType) as IBarAxis;
				if (barAxis == null) return HitTestMatch.None;
				IValueAxis valueAxis = cp.GetAxis(ValueAxisType) as IValueAxis;
				int nBottom = rangeArea.Bottom;
				int nRangeHeight = rangeArea.Height;
				int nBarSize = barAxis.BarSize;
				int nTotalBarSize = barAxis.TotalBarSize;
				int nBarX = rangeArea.Right - nTotalBarSize;

				// iterate on the bars displayed
				IDisplayInfo displayInfo = draw.DisplayInfo;
				int nIndex;
				int nMax;
				// Unlike Draw, the end is draw.MaxBar itself and the start draw.Bar, mapped the
				// same way and capped to the series length.
				int nEndIndex = draw.MaxBar;
				int nBar = draw.Bar;
				int nLastIndex = nBar;
				int dataBarSize;
				if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nBar, ref nEndIndex, out nIndex, out nMax))
				{
					if (nBar != nLastIndex)
						nBarX -= (nBar - nLastIndex) * nTotalBarSize;
					if (levelData != null)
						dataBarSize = Math.Min(nConditions, levelData.Filled);
					else
						dataBarSize = nConditions;
					int nBarSize2 = dataBarSize;
					if (nMax > nBarSize2)
						nMax = nBarSize2;
				}
				int nBarRight = 0;
				// Finds the first bar whose span from nBarX up to nBarX plus BarSize, exclusive,
				// holds pt.X, e.g. nBarX 400 and bar size 8 cover x 400 to 407; if none matches,
				// nIndex ends at nMax.
				while (nIndex < nMax)
				{
					nBarRight = nBarX + nBarSize;
					if ((pt.X >= nBarX) && (pt.X < nBarRight))
						break;
					nIndex++;
					nLastIndex = nBar;
					nBar = displayInfo.MapBarToTimeBar(bars, nIndex, nLastIndex);
					if (nBar < nEndIndex)
						nBarX -= (nBar - nLastIndex) * nTotalBarSize;
					else
					{
						nIndex = nMax;
						break;
					}
				}

				int nBarY = 0;
				int nBarBottom = 0;
				// Marker size follows Draw's chart-pane rule: half a bar plus one, at least 5.
				int nHalfSize = (nBarSize / 2) + 1;
				if (nHalfSize < 5)
					nHalfSize = 5;
				if (bShowAtLevel)
					nBarY = nHalfSize / 2;
				else
				{
					int nStackedValues = oa.StackedValues;
					int nStackIndex = instance.ValueStackIndex;
					// In stack mode the rectangle top is the range bottom plus row height times
					// the stack row.
					nBarBottom = nBottom + (nStackIndex * oa.StackedValueY);
				}

				if (bShowAtLevel && (valueAxis != null) && !valueAxis.CanScale)
				{
					nIndex = nMax;
				}

				// iterate on the bars displayed
				AxisScale scale = (valueAxis != null) ? valueAxis.Scale : AxisScale.Linear;
				int nSelectHeight = nHalfSize;
				// The top becomes the level y plus the level offset minus half the marker size, so
				// the square is centred on the drawn point.
				int nOffset  = GetLevelOffset(nHalfSize) - nBarY;
				
				// Only the bar found above is tested: a false condition or an unplaceable level
				// ends with no hit, and the loop ends after one pass.
				while (nIndex < nMax)
				{
					if (!conditionData[nIndex])
						break;

					if (bShowAtLevel)
					{
						int nValue;
						if (!valueAxis.OffsetFromValue(out nValue, levelData[nIndex], scale))
							break;
						nBarBottom = nValue + nOffset;
					}
					// Moves x from the bar's left edge so the square is centred on the bar, e.g.
					// bar size 12 and square 7 shift by 6 - 3 = 3.
					nBarX += (nBarSize / 2) - (nHalfSize / 2);
					Rectangle rc = new Rectangle(nBarX, nBarBottom, nHalfSize, nSelectHeight);
					match = draw.HitTestRect(pt, rc);
					if (match != HitTestMatch.None)
						break;

					// end the bar index loop
					break;
				}
			}
			finally
			{
				// exit the lock
				bars.ExitLock();
			}

			return match;
		}

		#endregion

		#region IHScriptPlugin Members

		/// <summary>
		/// The child plugin slots are 0 condition, 1 point style and 2 level; they are hidden from
		/// the designer and XML because they are stored in the plugin list.
		/// </summary>
		[Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValuePlugin Condition
		{
			get { return GetPlugin(0) as ValuePlugin; }
			set { SetPlugin(0, value); }
		}

		[Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValuePlugin Level
		{
			get { return GetPlugin(2) as ValuePlugin; }
			set { SetPlugin(2, value); }
		}

		[Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartPointPlugin Point
		{
			get { return GetPlugin(1) as ChartPointPlugin; }
			set { SetPlugin(1, value);	}
		}
		
		/// <summary>
		/// True for every mode but InValueStack; it also makes HasValueAxis true and
		/// StackedValueCount 0.
		/// </summary>
		public bool ShowAtLevel
		{
			get { return (m_showLevel != ShowLevelType.InValueStack); }
		}

		public ShowLevelType ShowLevelType
		{
			get { return m_showLevel; }
			set { m_showLevel = value; }
		}

		public override void GetUsage(Usage usage)
		{
			base.GetUsage(usage);
			m_pluginList.GetUsage(usage);
		}

		/// <summary>
		/// A deserialized overlay must come back with its child plugin list, or it is rejected as
		/// invalid.
		/// </summary>
		protected override void _OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_pluginList == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}

		#endregion
		
		#region IHChartOverlay Members

		public override ObjectInstanceData CreateData()
		{
			return new ConditionOverlayInstance(this);
		}

        /// <summary>
        /// Draws the legend sample for index 0 only, and other indices throw. The point uses the
        /// current point style, with colours from series 1 and 2 at nBar and clrDefault passed as
        /// the second colour. Its size is the smaller of the square's width less 4 and its height,
        /// e.g. 16 by 12 gives 12. Any failure paints the square in clrDefault instead.
        /// </summary>
        public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
        {
			if (nIndex == 0)
			{
				PointRenderer renderer = null;
				try
				{
					renderer = new PointRenderer();
					ChartPointPlugin osPlugin = Point;
					PointFill fill = osPlugin.PointFill;
					renderer.Fill = fill;
					renderer.Type = osPlugin.PointType;
					if (fill != PointFill.Framed)
					{
						Color clrData = instance.GetColorValue(displayInfo, 1, nBar);
						renderer.FixFillColor(clrData, clrDefault);
					}
					if (fill != PointFill.Solid)
					{
						Color clrData = instance.GetColorValue(displayInfo, 2, nBar);
						renderer.FixFrameColor(clrData, clrDefault);
					}
					int nHeight = rcSquare.Height;
					int nWidth = rcSquare.Width;
					Point pt = new Point(rcSquare.Left + (nWidth / 2), rcSquare.Top + (nHeight / 2));
					int nHalfSize = Math.Min(nWidth - 4, nHeight);
					g.FillRectangle(brBack, rcSquare);
					renderer.DrawPoint(g, pt, nHalfSize, nHalfSize);
				}
				catch
				{
					CydaRo.SDK.Drawing.Canvas.FillRectangle(g, clrDefault, rcSquare);
				}
				finally
				{
					if (renderer != null)
						renderer.Dispose();
				}
			}
			else
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
        }

		public override bool HasValueAxis
		{
			get { return ShowAtLevel; }
		}

		public override PluginItem Item
		{
			get { return aj; }
		}

		/// <summary>
		/// Setting a list attaches it to this overlay and makes it ensure a point style; null is
		/// rejected.
		/// </summary>
		public PluginList ChildPlugins
		{
			get
			{
				return m_pluginList;
			}
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

				m_pluginList = value as ConditionOverlayPluginList;
				
				m_pluginList.Parent = this;
				m_pluginList.EnsurePoint();
			}
		}

		public PluginListItem[] ListItems
		{
			get
			{
				return ConditionOverlayPluginList.Items;
			}
		}

		/// <summary>
		/// The list is created on first use so SetDefaults has one to reset, and the mode returns
		/// to the value stack.
		/// </summary>
		public override void Clear()
		{
			if (m_pluginList == null)
				m_pluginList = new ConditionOverlayPluginList(this);
			base.Clear();
			
			m_showLevel = ShowLevelType.InValueStack;
			m_pluginList.SetDefaults();
		}

		/// <summary>
		/// The level mode is always copied; the child plugins only on a total copy, as a clone set
		/// through ChildPlugins, which reattaches it to this overlay.
		/// </summary>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ConditionOverlay cp = o as ConditionOverlay;
			base.Copy (o, bSet, bTotal);
			
			m_showLevel = cp.m_showLevel;
			if (bTotal)
				ChildPlugins = cp.m_pluginList.Clone(bSet, true) as ConditionOverlayPluginList;
		}

		#endregion

		/// <summary>
		/// PointFill and PointType are fixed and read-only, and writes are ignored; drawing takes
		/// its style from the Point child plugin.
		/// </summary>
		[ReadOnly(true)]
		public PointFill PointFill
		{
			get { return PointFill.Filled; }
			set {}
		}

		[ReadOnly(true)]
		public PointType PointType
		{
			get { return PointType.Dot; }
			set {}
		}

		/// <summary>
		/// Box panes sort numerically; other panes use the base sort.
		/// </summary>
		public override SortValueType SortType
		{
			get
			{
				if (PaneType == ChartPaneType.Box)
					return SortValueType.Numeric;
				return base.SortType;
			}
		}

		/// <summary>
		/// Stack mode takes one stack row, and level mode takes none.
		/// </summary>
		public int StackedValueCount
		{
			get
			{
				return (m_showLevel == ShowLevelType.InValueStack) ?
					1 :
					0;
			}
		}

		public override int TopicId
		{
			get { return 1030; }
		}

		/// <summary>
		/// Four series, read by Draw as condition, fill colour, frame colour and level.
		/// </summary>
		public override int ValuesCount
		{
			get { return 4; }
		}

		/// <summary>
		/// Gives the vertical shift that places a point at, above or below its level; an unknown
		/// mode throws.
		/// </summary>
		private int GetLevelOffset(int nSize)
		{
			switch (m_showLevel)
			{
				case ShowLevelType.AtLevel:
					return 0;
				case ShowLevelType.AboveLevel:
					return -((nSize / 2) + 1);
				case ShowLevelType.InValueStack:
					return 0;
				case ShowLevelType.BelowLevel:
					return ((nSize / 2) + 1);
			}
			throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
		}

		/// <summary>
		/// The sort value comes from series 0, the condition.
		/// </summary>
		public override void UpdateSortValue(IChartDraw draw)
		{
			// get the data
			ConditionOverlayInstance instance = draw.Instance as ConditionOverlayInstance;
			OverlayData data = instance.Data as OverlayData;
			if (data != null)
				data.UpdateValueSortValue(draw, 0);
		}

		public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return m_pluginList.BuildName(instance, displayInfo);
		}

		public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return m_pluginList.BuildShortName(instance, displayInfo);
		}

		public override string GetText()
		{
			return m_pluginList.BuildDescription();
		}

		/// <summary>
		/// Box panes get an edit control and chart panes a settings wrapper, both around the same
		/// condition property form; other pane types get null.
		/// </summary>
		public override IPluginForm CreateForm()
		{
			ChartPaneType ct = PaneType;
			switch (ct)
			{
				case ChartPaneType.Box:
					return new CydaRo.Client.FEZAV.EditControl(
						new global::A.ConditionPropertyForm(
						ct,
						m_pluginList));
				case ChartPaneType.Chart:
					return new global::A.ChartOverlaySettings(
						new global::A.ConditionPropertyForm(
						ct,
						m_pluginList));
			}
			return null;
		}

		/// <summary>
		/// After base sizing succeeds, box panes copy the value axis scale range into the data.
		/// Chart panes in level mode add the level series to range sizing and reserve half-value
		/// space by mode. Stack mode instead reserves one stack row and stores its position for
		/// Draw and HitTest.
		/// </summary>
		public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
		{
			bool b = base.GetOverlaySize(size, draw);
			if (b)
			{
				// get the data
				ConditionOverlayInstance instance = draw.Instance as ConditionOverlayInstance;
				ChartAxisType cax = ValueAxisType;
				OverlayRange rt = RangeType;
				if (PaneType == ChartPaneType.Box)
				{
					OverlayData data = instance.Data as OverlayData;
					if (data != null)
					{
						OverlayScale scale = size.GetScale(cax);
						data.MaxRange = scale.MaxRange;
						data.MinRange = scale.MinRange;
					}
				}
				else
				{
					// see if we are include in the range sizing
					if (ShowAtLevel)
					{
						// Default defers to the pane's range; only entire-series and visible-bar
						// ranges add the level values, with the last flag set for visible bars.
						if (rt == OverlayRange.Default)
						{
							IChartPane cp = draw.Pane;
							rt = cp.DefaultRange;
						}
						if ((rt == OverlayRange.EntireSeries) || (rt == OverlayRange.VisibleBars))
						{
							bool bLast = rt != OverlayRange.EntireSeries;
							size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex + 3, bLast, cax);
						}

						// add any level defines
						switch (m_showLevel)
						{
							case ShowLevelType.BelowLevel:
								size.AddBottomHalfValues(2);
								break;
							case ShowLevelType.InValueStack:
								break;
							case ShowLevelType.AtLevel:
								size.AddBottomHalfValues(1);
								size.AddTopHalfValues(1);
								break;
							case ShowLevelType.AboveLevel:
								size.AddTopHalfValues(2);
								break;
							default:
								throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
						}
						return b;
					}

					// see if we are drawing the value
					int nStackCount = StackedValueCount;
					int nStackIndex;
					// The row index is the stack count before this overlay adds its row, e.g. two
					// rows already taken give index 2; -1 means no row.
					if (nStackCount > 0)
					{
						nStackIndex = size.StackedValues;
						size.AddStackedValues(nStackCount);
					}
					else
						nStackIndex = -1;

					instance.ValueStackIndex = nStackIndex;
				}
			}
			return b;
		}

		/// <summary>
		/// Scrolled and updated bars are passed to the child plugin list for this instance's
		/// values.
		/// </summary>
		public override void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
		{
			m_pluginList.ScrollValues(instance, displayInfo, barScroll, nNewBars);
		}

		public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
			m_pluginList.UpdateValues(instance, displayInfo, nChangedBars);
		}
	}
}
