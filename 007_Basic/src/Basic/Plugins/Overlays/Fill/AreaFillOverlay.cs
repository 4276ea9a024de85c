using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.ComponentModel;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using CydaRo.Client.FEZAV;
using A;
using CydaRo.SDK.Controls;

namespace GALNENIA.Overlays.Basic.Fill
{
	[Serializable]
	public sealed class AreaFillOverlay : OverlayPlugin, IAreaFillOverlay, IPluginListParent
	{
		//
		// constructors
		//
	
		public AreaFillOverlay()
		{
		}
			
		//
		// information
		//
		public static readonly PluginItem PluginInfo = new PluginItem(
			typeof(AreaFillOverlay),	// type
			PluginType.Overlay,			// type of plugin
			PluginNames.AreaFillOverlay,	// name of plugin
			274435L);					// plugin id

		public override void Draw(IChartDraw draw)
		{
            AreaFillOverlayInstance instance = draw.Instance as AreaFillOverlayInstance;
            if (instance == null || !instance.InDraw)
			{
				return;   
            }

            Rectangle rcClip = draw.PaneClip;
            if (rcClip.IsEmpty)
            {
                return;
            }

            Graphics gr = draw.Graphics;

			IChartPane pane = draw.Pane;
			IOverlayArea area = pane.OverlayArea;
			Rectangle rcArea = area.RangeArea;

            IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
			if (barAxis == null)
			{
				return;   
            }

            IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
            if (valueAxis == null)
            {
                return;
            }

			bool bShowEdge = ShowEdge;
			bool bUseStep = UseStep;
			bool bZeroBased = this.ZeroBased;

            IBars bars = draw.Bars;
            ColorSeries seriesLowFill = draw.GetValues(1) as ColorSeries; // low color
            ColorSeries seriesHighFill = draw.GetValues(2) as ColorSeries; // high color
			ColorSeries seriesEdge = bShowEdge ? draw.GetValues(3) as ColorSeries : null;	// edge value
			DoubleSeries doubles = draw.GetValues(0) as DoubleSeries;	// source

			ChartFillPlugin fill = this.Fill;
			FillType fillType = fill != null ? fill.FillType : FillType.Solid;
			ChartLinePlugin pen = this.EdgeLine;

			int barCount = bars != null ? bars.BarsFilled : 0;
			int valueCount = doubles != null ? doubles.Filled : 0;

			bool bInvalid = barCount == 0 || valueCount == 0 || fill == null || seriesLowFill == null ||
				(fillType != FillType.Solid && seriesHighFill == null) ||
				(bShowEdge && (seriesEdge == null || pen == null));
			bool bHistory = pane.PaneType == ChartPaneType.Box;
			
			if (bInvalid)
            {
				seriesLowFill = null;
				seriesHighFill = null;
				seriesEdge = null;
				barCount = 0;
			}
			else if (bHistory)
			{
				barCount = this.MaxBars;
			}
			else
			{
				barCount = PSMath.Min(draw.MaxBar + 1, barCount, valueCount);
			}

			bool bDrawAll = draw.DrawAll;
			bool bDrawValues = draw.DrawLabels && this.ShowValueLabels;
            bool bDrawLegend = draw.DrawLegends && this.ShowInLegend;
			bool bDrawSelect = draw.DrawSelection && instance.Selected;

			AxisScale scale = valueAxis.Scale;
			bool bCanScale = valueAxis.CanScale;

			int barPad = barAxis.BarPad;
			int barSize = barAxis.BarSize;
			int barSizeTotal = barAxis.TotalBarSize;
			int x = rcArea.Right - barSizeTotal;
			int barHalf = barSize / 2;

            int zeroPos;
            if (bZeroBased && bCanScale)
            {
                if (valueAxis.OffsetFromValue(out zeroPos, 0, scale))
                {
                    ++zeroPos;
                }
            }
            else
            {
                zeroPos = rcArea.Bottom;
            }

			AreaFillHelper rendFill = null;
			ChartLineDrawHelper rendLine = null;
			try
			{
				if (bars != null)
				{
					((ILockObject)bars).EnterLock();
				}

				IDisplayInfo di = draw.DisplayInfo;
				int startIndex = draw.Bar;
				int stopIndex = startIndex + barCount;

				int stopBar, bar, prevIndex;
				if (bInvalid)
				{
					stopBar = -1;
					bar = -1;
					prevIndex = -1;
				}
				else
				{
					bar = startIndex;
					stopBar = stopIndex;
					prevIndex = bar;

					if (di.MapTimeBarRangeToBars(instance.DataIndex, ref bar, ref stopBar, out startIndex, out stopIndex) &&
						bar != prevIndex)
					{
						x -= (bar - prevIndex) * barSizeTotal;
					}
					if (stopIndex > valueCount)
					{
						stopIndex = valueCount;
					}
				}

				Brush brBack = draw.BackBrush;
				Brush brBackLabel;
				Brush brTextLabel = draw.TextBrush;
				
				int edgeSpace = bDrawSelect ? area.SelectionSpacing : 0;

				rendFill = new AreaFillHelper(fill);
				rendFill.BarWidth = barSize;
				rendFill.DrawChart = bDrawAll;
				rendFill.FlatTopStep = barHalf + barPad;
				rendFill.RangeMin = zeroPos;
				rendFill.RangeMax = rcArea.Top;
				rendFill.StepDrawMode = bUseStep;

				rendFill.BeginDraw(draw, seriesLowFill, seriesHighFill, startIndex, ref stopIndex);

				if (bShowEdge && !bInvalid)
				{
					rendLine = new ChartLineDrawHelper(pen);
					rendLine.BarPad = barSize;
					rendLine.DrawLine = bDrawAll;
					rendLine.LineOffset = barHalf + barPad;
					rendLine.MarkerInterval = edgeSpace;
					rendLine.BarWidth = barSizeTotal;
					rendLine.Stepped = bUseStep;

					rendLine.AddSeries(draw, seriesEdge, startIndex, ref stopIndex);
				}

				if (bInvalid)
				{
					if (bHistory)
					{
						brBack = draw.ErrorBackBrush;
					}
				}

				if (bDrawLegend)
				{
					ILegendArea legend = pane.LegendArea;
					if (legend != null && legend.Show)
					{
						string s = GetLegend(instance, di);
						if (!String.IsNullOrEmpty(s))
						{
							legend.DrawLegend(draw, s, brTextLabel, brBack, 1, 0, startIndex);
						}
					}
				}
				
				if (bDrawValues && startIndex < stopIndex && doubles != null &&
					valueAxis.LabelType != LabelType.None)
				{
					brBackLabel = fillType != FillType.Gradient ? rendFill.Brush : null;
					if (brBackLabel == null)
					{
						if (rendLine != null)
						{
							brBackLabel = rendLine.Brush;
						}
						if (brBackLabel == null)
						{
							brBackLabel = draw.LabelBackBrush;
						}
					}
					valueAxis.DrawLabel(draw, doubles[startIndex], draw.LabelTextBrush, brBackLabel);
				}

                if (bDrawAll || bDrawSelect)
                {
					Rectangle rcView = Rectangle.Intersect(area.TotalRangeArea, rcClip);
					ClipState drawState = draw.BeginClip(rcView);
                    try
					{
						if (bHistory)
						{
							if (bDrawAll && bInvalid)
							{
								gr.FillRectangle(brBack, rcView);
							}
						}

						bool bEdgeStep = edgeSpace > 0 && !bShowEdge;
						rendFill.BackSelection = bEdgeStep ? edgeSpace : 0;

						if (!bCanScale)
						{
							startIndex = stopIndex;
						}
						int startBackup = startIndex;
						int xBarBackup = x;
						int stopBackup = stopIndex;
						int stopBarBackup = stopBar;
						int timeBarBackup = bar;
						
						if (startIndex > 0 && startIndex < stopIndex)
						{
							--startIndex;
							prevIndex = di.MapBarToTimeBar(bars, startIndex, bar);
							if (bar != prevIndex)
							{
								x += (bar - prevIndex) * barSizeTotal;
								bar = prevIndex;
							}
							else
							{
								++startIndex;
							}
						}

						bool bFixed;
						FillSide statePrev;
						int xLabelStart;
						int zeroTop = zeroPos - 1;
						int rw = bShowEdge ? 1 : 0;
						int yPrev;
						int yTop = 0, yBottom = 0;
						int yStart;
						int yValue = 0;
						int xFixed, yEnd, x2Fix;
						FillSide state = FillSide.Unknown;
						while (startIndex < stopIndex)
						{
							yPrev = yValue;
							if (valueAxis.OffsetFromValue(out yValue, doubles[startIndex], scale))
							{
								xLabelStart = x + barHalf; // new point
								
								statePrev = state;
								if (yValue < zeroPos)	// above
								{
									state = FillSide.High;
								}
								else if (yValue > zeroPos)	// below
								{
									state = FillSide.Low;
								}
								else
								{
									state = statePrev == FillSide.High ? FillSide.Low : FillSide.High;
								}
								if (state != statePrev && state != FillSide.Unknown && statePrev != FillSide.Unknown)
								{
									yStart = statePrev == FillSide.High ? zeroPos : zeroTop;
									if (bUseStep)
									{
										xFixed = x + barSize;
										rendFill.AddPoint(new Point(xFixed, yPrev), new Point(xFixed, yStart), false);
									}
									else
									{
										xFixed = xLabelStart + barSizeTotal;
										x2Fix = xLabelStart + rw;
										bFixed = ClipRegion.Intersection(out xFixed, out yEnd, xFixed, yPrev, x2Fix, yValue, xFixed, yStart, x2Fix, yStart);
										if (!bFixed)
										{
											xFixed = x2Fix;
											yEnd = yStart;
										}
										rendFill.AddPoint(new Point(xFixed, yStart), new Point(xFixed, yStart), false);
									}
									rendFill.FlushPoints(draw);

									yStart = state == FillSide.High ? zeroPos : zeroTop;
									if (bUseStep)
									{
										xFixed = x + barSize;
										rendFill.AddPoint(new Point(xFixed, yValue), new Point(xFixed, yStart), false);
									}
									else
									{
										xFixed = xLabelStart + barSizeTotal + rw;
										x2Fix = xLabelStart;
										bFixed = ClipRegion.Intersection(out xFixed, out yEnd, xFixed, yPrev, x2Fix, yValue, xFixed, yStart, x2Fix, yStart);
										if (!bFixed)
										{
											xFixed = x2Fix;
											yEnd = yStart;
										}
										rendFill.AddPoint(new Point(xFixed, yStart), new Point(xFixed, yStart), false);
									}
								}
								if (state == FillSide.Unknown)
								{
									state = FillSide.High;
								}
								if (state == FillSide.High)
								{
									yTop = yValue;
									yBottom = zeroPos;
								}
								else
								{
									yTop = zeroTop;
									yBottom = yValue;
								}
								rendFill.AddPoint(new Point(xLabelStart, yTop), new Point(xLabelStart, yBottom), bEdgeStep && startIndex % edgeSpace == 0);
								
								if (bDrawAll)
								{
									if (bZeroBased && fillType == FillType.Gradient)
									{
										if (state == FillSide.High)
										{
											rendFill.RangeMin = zeroPos;
											rendFill.RangeMax = rcArea.Top;
										}
										else
										{
											rendFill.RangeMin = zeroPos - 1;
											rendFill.RangeMax = rcArea.Bottom;
										}
									}
									if (rendFill.FillColorValid)
									{
										rendFill.SetColor(seriesLowFill[startIndex]);
									}
									if (rendFill.FillColor2Valid)
									{
										rendFill.SetColor2(seriesHighFill[startIndex]);
									}
								}
							}
							else
							{
								rendFill.Finish();
							}

							if (++startIndex < stopIndex)
							{
								prevIndex = bar;
								bar = di.MapBarToTimeBar(bars, startIndex, prevIndex);
								if (bar < stopBar)
								{
									x -= (bar - prevIndex) * barSizeTotal; // next bar
								}
								else
								{
									rendFill.CloseGroup();
								}
							}
							else
							{
								rendFill.CloseGroup();
							}

							if (rendFill.GroupOpen)
							{
								rendFill.DrawPoints(draw);
								rendFill.ResetPoints();
							}
						}

						if (rendLine != null)
						{
							rendLine.Draw(draw, bars, valueAxis, doubles, seriesEdge, xBarBackup, startBackup, stopBackup, timeBarBackup, stopBarBackup);
						}
						
						if (bHistory && ShowTicker)
						{
							area.DrawTicker(draw, rcArea);
						}
					}
					finally
					{
						draw.EndClip(drawState);
					}
				}
			}
			finally
			{
				if (bars != null)
				{
					((ILockObject)bars).ExitLock();
				}
				if (rendFill != null)
				{
					rendFill.Dispose();
					rendFill = null;
				}
				if (rendLine != null)
				{
					rendLine.Dispose();
					rendLine = null;
				}
			}
		}

		public override HitTestMatch HitTest(IChartDraw draw, Point pt)
		{
			HitTestMatch match = HitTestMatch.None;

			match = base.HitTest(draw, pt);

			if (match != HitTestMatch.None && this.PaneType != ChartPaneType.Box)
			{
				match = HitTestMatch.None;

				AreaFillOverlayInstance instance = draw.Instance as AreaFillOverlayInstance;

				IBars bars = draw.Bars;
				DoubleSeries doubles = draw.GetValues(0) as DoubleSeries;
				int barCount = bars != null ? bars.BarsFilled : 0;
				int valueCount = doubles != null ? doubles.Filled : 0;
				
				if (barCount != 0 && valueCount != 0)
				{
					try
					{
						((ILockObject)bars).EnterLock();

						IChartPane pane = draw.Pane;
						IOverlayArea area = pane.OverlayArea;
						Rectangle rcArea = area.RangeArea;

						IBarAxis barAxis = pane.GetAxis(this.BarAxisType) as IBarAxis;
						if (barAxis == null) return match;
						IValueAxis valueAxis = pane.GetAxis(this.ValueAxisType) as IValueAxis;
						if (valueAxis == null) return match;

						AxisScale scale = valueAxis.Scale;
						bool bCanScale = valueAxis.CanScale;
						bool bZeroBased = this.ZeroBased;

						int barSize = barAxis.BarSize;
						int barSizeTotal = barAxis.TotalBarSize;
						int x = rcArea.Right - barSizeTotal;

						int zeroPos;
						if (bZeroBased && bCanScale)
						{
							if (valueAxis.OffsetFromValue(out zeroPos, 0, scale))
							{
								++zeroPos;
							}
						}
						else
						{
							zeroPos = rcArea.Bottom;
						}

						// map view to data
						IDisplayInfo di = draw.DisplayInfo;
						int startDataIndex, endDataIndex;
						
						int curPos = draw.MaxBar;
						int tempIndex = draw.Bar;
						int tempIndex2 = tempIndex;
						if (di.MapTimeBarRangeToBars(instance.DataIndex, ref tempIndex, ref curPos, out startDataIndex, out endDataIndex))
						{
							if (tempIndex != tempIndex2)
							{
								x -= (tempIndex - tempIndex2) * barSizeTotal;
							}
							if (endDataIndex > valueCount)
							{
								endDataIndex = valueCount;
							}
						}

						if (!bCanScale)
						{
							startDataIndex = endDataIndex;
						}

						int barEnd = 0;
						while (startDataIndex < endDataIndex)
						{
							barEnd = x + barSize;
							if (pt.X >= x && pt.X < barEnd)
							{
								break;
							}
							++startDataIndex;
							tempIndex2 = tempIndex;
							tempIndex = di.MapBarToTimeBar(bars, startDataIndex, tempIndex2);
							if (tempIndex < curPos)
							{
								x -= (tempIndex - tempIndex2) * barSizeTotal;
							}
							else
							{
								startDataIndex = endDataIndex;	// force end
								break;
							}
						}

						// test the position found
						bool bUseStep = UseStep;
						int xLabelStart, xLabelEnd, y, yEnd;
						int half = barSize / 2;

						if (startDataIndex < endDataIndex && valueAxis.OffsetFromValue(out y, doubles[startDataIndex], scale))
						{
							xLabelStart = x + half; // new point

							if (startDataIndex > 0 && valueAxis.OffsetFromValue(out yEnd, doubles[startDataIndex - 1], scale))
							{
								xLabelEnd = xLabelStart + barSizeTotal;
								match = AreaFillHelper.HitTestArea(draw, pt, 
									xLabelStart, y, zeroPos,
									xLabelEnd, yEnd, zeroPos,
									bUseStep);
							}
							else
							{
								Rectangle rc = Rectangle.FromLTRB(xLabelStart, y, x + barSizeTotal, zeroPos);
								match = draw.HitTestRect(pt, rc);
							}

							if (match == HitTestMatch.None)
							{
								if (startDataIndex + 1 < endDataIndex && valueAxis.OffsetFromValue(out yEnd, doubles[startDataIndex + 1], scale))
								{
									xLabelEnd = xLabelStart - barSizeTotal;
									match = AreaFillHelper.HitTestArea(draw, pt,
										xLabelEnd, yEnd, zeroPos,
										xLabelStart, y, zeroPos,
										bUseStep);
								}
								else
								{
									Rectangle r = Rectangle.FromLTRB(x - barAxis.BarPad, y, xLabelStart, zeroPos);
									match = draw.HitTestRect(pt, r);
								}
							}
						}
					}
					finally
					{
						((ILockObject)bars).ExitLock();
					}
				}
			}
			return match;
		}

		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartLinePlugin EdgeLine
		{
			get
			{
				return GetPlugin(2) as ChartLinePlugin;
			}
			set
			{
				SetPlugin(2, value);
			}
		}

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartFillPlugin Fill
		{
			get
			{
				return GetPlugin(1) as ChartFillPlugin;
			}
			set
			{
				SetPlugin(1, value);
			}
		}

        [DefaultValue(false)]
        public bool ShowEdge
		{
			get
			{
                return (this.m_style & AreaFillOverlayStyle.ShowEdge) != 0;
			}
			set
			{
				SetStyle(AreaFillOverlayStyle.ShowEdge, value);
			}
        }

        [ReadOnly(true)]
        public bool ShowLine
        {
            get
            {
                return (this.m_style & AreaFillOverlayStyle.ShowEdge) != 0;
            }
            set
            {
                SetStyle(AreaFillOverlayStyle.ShowEdge, value);
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ValuePlugin Source
		{
			get
			{
                return GetPlugin(0) as ValuePlugin;
			}
			set
			{
				SetPlugin(0, value);
			}
        }

        [DefaultValue(false)]
        public bool UseStep
		{
			get
			{
                return (this.m_style & AreaFillOverlayStyle.UseStep) != 0;
			}
			set
			{
				SetStyle(AreaFillOverlayStyle.UseStep, value);
			}
		}

        [DefaultValue(true)]
        public bool ZeroBased
		{
			get
			{
                return (this.m_style & AreaFillOverlayStyle.ZeroBased) != 0;
			}
			set
			{
				SetStyle(AreaFillOverlayStyle.ZeroBased, value);
			}
		}

        #region Usage

        public override void GetUsage(Usage usage)
        {
            base.GetUsage(usage);
            this.m_pluginList.GetUsage(usage);
        }
        #endregion

		#region Serialization

		protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
			if (m_pluginList == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }
		#endregion

		//
		// access
		//
		public override ObjectInstanceData CreateData()
		{
			return new AreaFillOverlayInstance(this);
		}

		//
		// overrides
		//
        public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
		{
            if (nIndex == 0)
            {
				FillRenderer r = null;
				LineRenderer rLine = null;
				try
				{
                    try
					{
						r = new FillRenderer();
						ChartFillPlugin fill = this.Fill;
						FillType fillType = fill.FillType;
						r.Type = fillType;

						r.FixColor(instance.GetColorValue(displayInfo, nIndex + 1, nBar), clrDefault); // low color
						if (fillType != FillType.Solid)
						{
							if (fillType == FillType.Gradient)
							{
								r.RangeMin = rcSquare.Bottom;
								r.RangeMax = rcSquare.Top;
							}
							else if (fillType == FillType.Hatched)
							{
								r.HatchStyle = fill.HatchStyle;
							}
							r.FixColor2(instance.GetColorValue(displayInfo, nIndex + 2, nBar), clrDefault); // high color
						}
						if (r.IsTransparent)
						{
							g.FillRectangle(brBack, rcSquare);
						}
                        r.FillRectangle(g, rcSquare);

						if (ShowEdge)
						{
						    ChartLinePlugin pen = this.EdgeLine;
							rLine = new LineRenderer();
							rLine.FixColor(instance.GetColorValue(displayInfo, 3, nBar), clrDefault); 	// edge value
							rLine.DashStyle = pen.DashStyle;
							rLine.Thickness = 1f;
							rLine.DrawLine(g, rcSquare.Left, rcSquare.Top, rcSquare.Right, rcSquare.Top);
						}
					}
                    catch
					{
                        Canvas.FillRectangle(g, clrDefault, rcSquare);
					}
				}
				finally
				{
					if (r != null)
					{
						r.Dispose();
					}
					if (rLine != null)
					{
						rLine.Dispose();
					}
				}
			}
			else
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
		}

        private AreaFillOverlayPluginList m_pluginList;
		private AreaFillOverlayStyle m_style;
		private const AreaFillOverlayStyle g_defaultStyle = AreaFillOverlayStyle.ZeroBased;
		public const long m_id = 274435L;

        public override PluginItem Item
        {
            get { return PluginInfo; }
        }
        public PluginList ChildPlugins
        {
            get
            {
                return this.m_pluginList;
            }
            set
            {
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                this.m_pluginList = value as AreaFillOverlayPluginList;
                this.m_pluginList.Parent = this;
                this.m_pluginList.SetupUI();
            }
        }
        public PluginListItem[] ListItems
        {
            get { return AreaFillOverlayPluginList._rgUIStructure; }
        }

		public override void Clear()
        {
            if (this.m_pluginList == null)
            {
                this.m_pluginList = new AreaFillOverlayPluginList(this);
            }
			base.Clear();
            this.m_style = AreaFillOverlayStyle.ZeroBased;
			this.m_pluginList.SetDefaults();
		}

        public override void Copy(Object o, bool bSet, bool bTotal)
		{
			AreaFillOverlay plugin = o as AreaFillOverlay;
			base.Copy(o, bSet, bTotal);
            this.m_style = plugin.m_style;
            if (bTotal)
                this.ChildPlugins = plugin.m_pluginList.Clone(bSet, true) as AreaFillOverlayPluginList;
		}

        public override SortValueType SortType
        {
            get
            {
                return this.PaneType == ChartPaneType.Box ? SortValueType.Numeric : base.SortType; // sort based on this value
            }
        }

		public override int TopicId
		{
			get { return 1005; }
		}
		public override int ValuesCount
		{
            get { return 4; }
		}

		public override void UpdateSortValue(IChartDraw draw)
		{
			AreaFillOverlayInstance instance = draw.Instance as AreaFillOverlayInstance;
			OverlayData data = instance.Data as OverlayData;
			if (data != null)
			{
				data.UpdateValueSortValue(draw, 0);
			}
        }
        private void SetStyle(AreaFillOverlayStyle style, bool bSet)
        {
            if (bSet)
            {
                this.m_style |= style;
            }
            else
            {
                this.m_style &= ~style;
            }
        }

		public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return this.m_pluginList.BuildMenuText(instance, displayInfo);
		}
		public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return this.m_pluginList.BuildInstanceName(instance, displayInfo);
		}
		public override string GetText()
		{ 
			return this.m_pluginList.BuildMiniMenuText();
		}

		public override IPluginForm CreateForm()
		{
			switch (this.PaneType)
			{
                case ChartPaneType.Box:
					return new EditControl(new PointLineOverlayForm(this.m_pluginList));
                case ChartPaneType.Chart:
					return new ChartOverlaySettings(new PointLineOverlayForm(this.m_pluginList));
			}
			return null;
		}
		public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
		{
			bool r = base.GetOverlaySize(size, draw);

			if (r)
			{
                AreaFillOverlayInstance instance = draw.Instance as AreaFillOverlayInstance;

				ChartAxisType axisType = this.ValueAxisType;
                bool bHistory = this.PaneType == ChartPaneType.Box;

				OverlayRange rangeType = this.RangeType;
				if (rangeType == OverlayRange.Default)
                {
                    IChartPane pane = draw.Pane;
					rangeType = pane.DefaultRange;
				}
				bool bAddRange;
				switch (rangeType)
				{
					case OverlayRange.EntireSeries:
					case OverlayRange.VisibleBars:
						bAddRange = true;
						break;
                    default:
						bAddRange = bHistory && rangeType == OverlayRange.Default;
                        break;
                }
				if (bAddRange)
				{
					bool bVisibleRange = rangeType != OverlayRange.EntireSeries;
					size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex, bVisibleRange, axisType);

					if (this.ZeroBased)
					{
						OverlayScale scale = size.GetScale(axisType);
						double max = scale.MaxRange;
						double min = scale.MinRange;
						if (!double.IsNaN(max) && max < 0)
						{
							max = 0;
						}
						if (!double.IsNaN(min) && min > 0)
						{
							min = 0;
						}
						scale.UpdateRange(min, max);
					}
				}

				OverlayData data = instance.Data as OverlayData;
				if (data != null)
				{
					OverlayScale dataScale = size.GetScale(axisType);
					data.MaxRange = dataScale.MaxRange;
					data.MinRange = dataScale.MinRange;
				}
			}
			return r;
		}

        public override void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
        {
            this.m_pluginList.ApplyValues(instance, displayInfo, barScroll, nNewBars);
        }

        public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
        {
            this.m_pluginList.AddValues(instance, displayInfo, nChangedBars);
        }
    }
}
