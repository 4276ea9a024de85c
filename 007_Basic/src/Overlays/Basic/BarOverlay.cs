using System;
using System.ComponentModel;
using System.Drawing;
using Analytics = CydaRo.SDK.Analytics;
using Charts = CydaRo.SDK.Charting;
using Drawing2 = CydaRo.SDK.Drawing;
using Plugins = CydaRo.SDK.Plugins;
using SDK = CydaRo.SDK;

namespace GALNENIA.Overlays.Basic.Bar
{
	[Serializable]
	public class BarOverlay :
		Plugins.OverlayPlugin,
		Charts.IBarOverlay,
		Plugins.IPluginListParent
	{
		private const BarOverlayStyle DefaultStyle = BarOverlayStyle.ShowOpen | BarOverlayStyle.ShowClose | BarOverlayStyle.UseDownColor;
		public const long at = 274435L;
		public static readonly Plugins.PluginItem au = new Plugins.PluginItem(typeof(BarOverlay), Plugins.PluginType.Overlay, Plugins.PluginNames.BarOverlay, at);
		private BarOverlayPluginList m_pluginList;
		private BarOverlayStyle m_style;

		public BarOverlay()
		{
		}

		public override void Draw(Charts.IChartDraw draw)
		{
			BarOverlayInstance instance = draw.Instance as BarOverlayInstance;
			if (instance == null || ! instance.InDraw)
				return;
			
			Rectangle rectPaneClip = draw.PaneClip;
			if (rectPaneClip.IsEmpty)
				return;
	
			Graphics graphics = draw.Graphics;

			Charts.IChartPane pane = draw.Pane;
			Charts.IOverlayArea overlayArea = pane.OverlayArea;
			Rectangle rectPlot = overlayArea.RangeArea;
			Charts.IBarAxis barAxis = pane.GetAxis(BarAxisType) as Charts.IBarAxis;
			if (barAxis == null)
				return;

			Charts.IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as Charts.IValueAxis;
			if (valueAxis == null)
				return;

			bool bShowClose = ShowClose;
			bool bShowOpen = ShowOpen;
			bool bUseDownColor = UseDownColor;
			bool bUseOpenCloseColors = UseOpenCloseColors;

			Plugins.IBars bars = draw.Bars;
			Analytics.ColorSeries csUpCloseOrDownColor = draw.GetValues(0) as Analytics.ColorSeries;
			Analytics.ColorSeries csCloseColorUp = draw.GetValues(2) as Analytics.ColorSeries;
			Analytics.ColorSeries csDownColor = draw.GetValues(1) as Analytics.ColorSeries;
			Analytics.ColorSeries csOpenColor = draw.GetValues(3) as Analytics.ColorSeries;
			int nBarsFilled = bars == null ? 0 : bars.BarsFilled;

			bool bIgnore =
				nBarsFilled == 0 ||
				csUpCloseOrDownColor == null ||
				(bShowClose && bUseOpenCloseColors && csCloseColorUp == null) ||
				(bUseDownColor && csDownColor == null) ||
				(bShowOpen && bUseOpenCloseColors && csOpenColor == null);

			bool bPreview = pane.PaneType == Charts.ChartPaneType.Box;
			int nMaxBars;
			if (bIgnore)
				nMaxBars = 0;
			else if (bPreview)
				nMaxBars = MaxBars;
			else
				nMaxBars = Math.Min(draw.MaxBar, nBarsFilled);

			bool bDrawAll = draw.DrawAll;
			bool bLabels = draw.DrawLabels && ShowValueLabels;
			bool bDrawLegends = draw.DrawLegends && ShowInLegend;
			bool bDrawSelection = draw.DrawSelection && instance.Selected;
			int cxBar = barAxis.BarSize;
			int cxTotalBar = barAxis.TotalBarSize;
			int nXLeft = rectPlot.Right - cxTotalBar;

			int nBar;
			int nNextBar;
			Charts.AxisScale axisScale;
			int nYClose;
			int nYHigh;
			int nYLow;
			int nYOpen;
			int halfBarWidth = cxBar / 2;
			int nXRight;

			Pen penUpClose = null;
			Pen penClose = null;
			Pen penDown = null;
			Pen penOpen = null;
			
			try
			{
				if (bars != null)
					bars.EnterLock();

				SDK.IDisplayInfo displayInfo = draw.DisplayInfo;
				nBar = draw.Bar;
				nNextBar = nBar + nMaxBars;
				int nBarTimeIndex;
				int nEndTimeIndex;
				int nPrevBarTimeIndex;

				if (bIgnore || bars == null)
				{
					nEndTimeIndex = nBarTimeIndex = nPrevBarTimeIndex = -1;
				}
				else
				{
					nBarTimeIndex = nBar;
					nEndTimeIndex = nNextBar;
					nPrevBarTimeIndex = nBarTimeIndex;
					if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nBarTimeIndex, ref nEndTimeIndex, out nBar, out nNextBar) && nBarTimeIndex != nPrevBarTimeIndex)
						nXLeft -= (nBarTimeIndex - nPrevBarTimeIndex) * cxTotalBar;

					int nCount = Math.Min(Math.Min(bars.ValueSize(Plugins.BarValue.Close), bars.ValueSize(Plugins.BarValue.Open)), Math.Min(bars.ValueSize(Plugins.BarValue.High), bars.ValueSize(Plugins.BarValue.Low)));
					if (nNextBar > nCount)
						nNextBar = nCount;
				}

				axisScale = valueAxis.Scale;
				Brush brushBack = draw.BackBrush;
				Brush brushText = draw.TextBrush;
				bool bErrorUpClose;

				bool bErrorClose = false;
				bool bErrorDown = false;
				bool bErrorOpen = false;
				Color clrErrorBack = draw.ActiveErrorBackColor;
				if (bIgnore)
				{
					bErrorUpClose = false;
					if (bPreview)
						brushBack = draw.ErrorBackBrush;
				}
				else
				{
					penUpClose = new Pen(Plugins.OverlayPlugin.PrepColor(csUpCloseOrDownColor, ref nNextBar, out bErrorUpClose, clrErrorBack));

					if (bUseDownColor)
					{
						penDown = new Pen(Plugins.OverlayPlugin.PrepColor(csDownColor, ref nNextBar, out bErrorDown, clrErrorBack));
					}
					
					if (bUseOpenCloseColors)
					{
						if (bShowClose)
						{
							penClose = new Pen(Plugins.OverlayPlugin.PrepColor(csCloseColorUp, ref nNextBar, out bErrorClose, clrErrorBack));
						}

						if (bShowOpen)
						{
							penOpen = new Pen(Plugins.OverlayPlugin.PrepColor(csOpenColor, ref nNextBar, out bErrorOpen, clrErrorBack));
						}
					}
				}

				if (bDrawLegends)
				{
					Charts.ILegendArea legendArea = pane.LegendArea;
					if (legendArea != null && legendArea.Show)
					{
						m_pluginList.DrawLegend(instance, draw, legendArea, brushText, brushBack);
					}
				}

				if (bLabels && nBar < nNextBar && bars != null && valueAxis.LabelType != Charts.LabelType.None)
				{
					valueAxis.DrawLabel(draw, bars.Close(nBar), draw.LabelTextBrush, draw.LabelBackBrush);
				}

				if (bDrawAll || bDrawSelection)
				{
					Rectangle rcDraw = Rectangle.Intersect(rectPlot, rectPaneClip);
					Charts.ClipState clip = draw.BeginClip(rcDraw);
					Pen penDraw = null;
					try
					{
						if (bPreview)
						{
							if (bDrawAll)
							{
								if (bIgnore)
									graphics.FillRectangle(brushBack, rcDraw);
							}
						}

						int nSelectionInterval = overlayArea.SelectionSpacing;

						if (! valueAxis.CanScale)
							nBar = nNextBar;

						while (nBar < nNextBar)
						{
							double close = bars.Close(nBar);
							double open = bars.Open(nBar);
							if (valueAxis.OffsetFromValue(out nYClose, close, axisScale) &&
								valueAxis.OffsetFromValue(out nYHigh, bars.High(nBar), axisScale) &&
								valueAxis.OffsetFromValue(out nYLow, bars.Low(nBar), axisScale) &&
								valueAxis.OffsetFromValue(out nYOpen, open, axisScale))
							{
								nXRight = nXLeft + halfBarWidth;

								if (bDrawAll)
								{
									int nXEnd = nXLeft + cxBar;
									if (bUseDownColor && open > close)
									{
										if (bErrorDown)
											Drawing2.Canvas.FixPen(ref penDown, csDownColor[nBar], clrErrorBack);
										penDraw = penDown;
									}
									else
									{
										if (bErrorUpClose)
											Drawing2.Canvas.FixPen(ref penUpClose, csUpCloseOrDownColor[nBar], clrErrorBack);
										penDraw = penUpClose;
									}

									graphics.DrawLine(penDraw, nXRight, nYHigh, nXRight, nYLow + 1);
									if (bShowOpen)
									{
										if (bUseOpenCloseColors)
										{
											if (bErrorOpen)
												Drawing2.Canvas.FixPen(ref penOpen, csOpenColor[nBar], clrErrorBack);
											graphics.DrawLine(penOpen, nXLeft, nYOpen, nXRight, nYOpen);
										}
										else
										{
											graphics.DrawLine(penDraw, nXLeft, nYOpen, nXRight, nYOpen);
										}
									}
									if (bShowClose)
									{
										if (bUseOpenCloseColors)
										{
											if (bErrorClose)
												Drawing2.Canvas.FixPen(ref penClose, csCloseColorUp[nBar], clrErrorBack);
											graphics.DrawLine(penClose, nXEnd - 1, nYClose, nXRight, nYClose);
										}
										else
										{
											graphics.DrawLine(penDraw, nXEnd - 1, nYClose, nXRight, nYClose);
										}
									}
								}

								if (bDrawSelection)
								{
									if (nBar % nSelectionInterval == 0)
									{
										overlayArea.DrawSelectionHandle(draw, nXRight, nYClose);
									}
								}
							}
							nBar++;
							nPrevBarTimeIndex = nBarTimeIndex;
							nBarTimeIndex = displayInfo.MapBarToTimeBar(bars, nBar, nPrevBarTimeIndex);
							if (nBarTimeIndex < nEndTimeIndex)
							{
								nXLeft -= (nBarTimeIndex - nPrevBarTimeIndex) * cxTotalBar;
							}
							else
							{
								nBar = nNextBar;
								break;
							}
						}

						if (bPreview && base.ShowTicker)
						{
							overlayArea.DrawTicker(draw, rectPlot);
						}
					}
					finally
					{
						draw.EndClip(clip);
						Drawing2.Canvas.DisposePen(ref penDraw);
					}
				}
			}
			finally
			{
				if (bars != null)
					bars.ExitLock();

				Drawing2.Canvas.DisposePen(ref penUpClose);
				Drawing2.Canvas.DisposePen(ref penClose);
				Drawing2.Canvas.DisposePen(ref penDown);
				Drawing2.Canvas.DisposePen(ref penOpen);
			}
		}

		public override Charts.HitTestMatch HitTest(Charts.IChartDraw draw, Point pt)
		{
			Charts.HitTestMatch match = base.HitTest(draw, pt);
			if (match != Charts.HitTestMatch.None && PaneType != Charts.ChartPaneType.Box)
			{
				match = Charts.HitTestMatch.None;
				BarOverlayInstance instance = draw.Instance as BarOverlayInstance;
				Plugins.IBars bars = draw.Bars;
				if (bars != null)
				{
					try
					{
						bars.EnterLock();

						Charts.IChartPane pane = draw.Pane;
						Charts.IOverlayArea overlayArea = pane.OverlayArea;
						Rectangle rectPlot = overlayArea.RangeArea;
						Charts.IBarAxis barAxis = pane.GetAxis(BarAxisType) as Charts.IBarAxis;
						if (barAxis == null)
							return match;

						Charts.IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as Charts.IValueAxis;
						if (valueAxis == null)
							return match;

						int cxBar = barAxis.BarSize;
						int cxTotalBar = barAxis.TotalBarSize;
						int nXLeft = rectPlot.Right - cxTotalBar;
						SDK.IDisplayInfo displayInfo = draw.DisplayInfo;
						int nBar;
						int nNextBar;
						int nEndTimeIndex = draw.MaxBar;
						int nBarTimeIndex = draw.Bar;
						int nPrevBarTimeIndex = nBarTimeIndex;

						if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nBarTimeIndex, ref nEndTimeIndex, out nBar, out nNextBar))
						{
							if (nBarTimeIndex != nPrevBarTimeIndex)
								nXLeft -= (nBarTimeIndex - nPrevBarTimeIndex) * cxTotalBar;

							int nCount = Math.Min(Math.Min(bars.ValueSize(Plugins.BarValue.Close), bars.ValueSize(Plugins.BarValue.Open)), Math.Min(bars.ValueSize(Plugins.BarValue.High), bars.ValueSize(Plugins.BarValue.Low)));
							if (nNextBar > nCount)
								nNextBar = nCount;
						}

						if (! valueAxis.CanScale)
							nBar = nNextBar;

						int nXEnd = 0;
						while (nBar < nNextBar)
						{
							nXEnd = nXLeft + cxBar;
							if (pt.X >= nXLeft && pt.X < nXEnd)
								break;

							nBar++;
							nPrevBarTimeIndex = nBarTimeIndex;
							nBarTimeIndex = displayInfo.MapBarToTimeBar(bars, nBar, nPrevBarTimeIndex);
							if (nBarTimeIndex < nEndTimeIndex)
							{
								nXLeft -= (nBarTimeIndex - nPrevBarTimeIndex) * cxTotalBar;
							}
							else
							{
								nBar = nNextBar;
								break;
							}
						}

						if (nBar < nNextBar)
						{
							Charts.AxisScale axisScale = valueAxis.Scale;
							int nYClose;
							int nYHigh = 0;
							int nYLow = 0;
							int nYOpen = 0;
							if (valueAxis.OffsetFromValue(out nYClose, bars.Close(nBar), axisScale) &&
								valueAxis.OffsetFromValue(out nYHigh, bars.High(nBar), axisScale) &&
								valueAxis.OffsetFromValue(out nYLow, bars.Low(nBar), axisScale) &&
								valueAxis.OffsetFromValue(out nYOpen, bars.Open(nBar), axisScale))
							{
								int nXRight = nXLeft + cxBar / 2;

								match = draw.HitTestLine(pt, nXRight, nYHigh, nXRight, nYLow + 1, 1);
								if (match == Charts.HitTestMatch.None && ShowOpen)
									match = draw.HitTestLine(pt, nXLeft, nYOpen, nXRight, nYOpen, 1);

								if (match == Charts.HitTestMatch.None && ShowClose)
									match = draw.HitTestLine(pt, nXRight, nYClose, nXEnd - 1, nYClose, 1);

								if (match == Charts.HitTestMatch.None)
								{
									Rectangle rcBar = Rectangle.FromLTRB(nXLeft, nYHigh, nXEnd, nYLow + 1);
									match = draw.HitTestRect(pt, rcBar);
									if (match != Charts.HitTestMatch.None)
										match = Charts.HitTestMatch.Near;
								}
							}
						}
					}
					finally
					{
						bars.ExitLock();
					}
				}
			}
			return match;
		}

		[DefaultValue(true)]
		public bool ShowClose
		{
			get { return (m_style & BarOverlayStyle.ShowClose) != 0; }
			set { SetStyle(BarOverlayStyle.ShowClose, value); }
		}

		[DefaultValue(true)]
		public bool ShowOpen
		{
			get { return (m_style & BarOverlayStyle.ShowOpen) != 0; }
			set { SetStyle(BarOverlayStyle.ShowOpen, value); }
		}

		[DefaultValue(true)]
		public bool UseDownColor
		{
			get { return (m_style & BarOverlayStyle.UseDownColor) != 0; }
			set { SetStyle(BarOverlayStyle.UseDownColor, value); }
		}

		[DefaultValue(false)]
		public bool UseOpenCloseColors
		{
			get { return (m_style & BarOverlayStyle.UseOpenCloseColors) != 0; }
			set { SetStyle(BarOverlayStyle.UseOpenCloseColors, value); }
		}

		public override void GetUsage(Analytics.Usage usage)
		{
			base.GetUsage(usage);
			m_pluginList.GetUsage(usage);
		}

		/// <summary>
		/// Create data specific for this object's instance, for scanning, etc.
		/// </summary>
		public override SDK.ObjectInstanceData CreateData()
		{
			return new BarOverlayInstance(this);
		}

		public override void DrawLegendSquare(Graphics g, SDK.IDisplayInfo displayInfo, Rectangle rcSquare, Plugins.OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
		{
			throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.NotSupported);
		}

		public override bool HasLegendSquare
		{
			get { return false; }
		}

		public override Plugins.PluginItem Item
		{
			get { return au; }
		}

		public Plugins.PluginList ChildPlugins
		{
			get
			{
				return m_pluginList;
			}
			set
			{
				if (value == null) throw new SDK.PSSDKException(SDK.PSSDKExceptionCode.InvalidObject);
				
				m_pluginList = value as BarOverlayPluginList;
				m_pluginList.Parent = this;
			}
		}

		public Plugins.PluginListItem[] ListItems
		{
			get { return BarOverlayPluginList.Items; }
		}

		public override void Clear()
		{
			if (m_pluginList == null)
				m_pluginList = new BarOverlayPluginList(this);

			base.Clear();
			m_style = BarOverlayStyle.ShowOpen | BarOverlayStyle.ShowClose | BarOverlayStyle.UseDownColor;
			m_pluginList.OnClear();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			BarOverlay barOverlayTo = o as BarOverlay;
			base.Copy(o, bSet, bTotal);
			m_style = barOverlayTo.m_style;
			if (bTotal)
			{
				ChildPlugins = barOverlayTo.m_pluginList.Clone(bSet, true) as BarOverlayPluginList;
			}
		}

		public override SDK.SortValueType SortType
		{
			get
			{
				if (PaneType == Charts.ChartPaneType.Box)
					return SDK.SortValueType.Numeric;
				return base.SortType;
			}
		}

		public override int TopicId
		{
			get { return 1010; }
		}

		public override int ValuesCount
		{
			get { return m_pluginList.Count; }
		}

		public override void AddLegend(Plugins.OverlayInstance instance, Plugins.OverlaySize size, Charts.IChartDraw draw)
		{
			((SymbolOverlayPluginList)m_pluginList).PlotLegend(instance, size, draw);
		}

		public override void UpdateSortValue(Charts.IChartDraw draw)
		{
			BarOverlayInstance instance = draw.Instance as BarOverlayInstance;
			Plugins.OverlayData overlayData = instance.Data as Plugins.OverlayData;
			
			if (overlayData != null)
				overlayData.UpdateDataSortValue(draw);
		}

		[ReadOnly(true)]
		public BarOverlayStyle BarStyle
		{
			get { return m_style; }
			set { m_style = value; }
		}

		[ReadOnly(true)]
		public BarOverlayStyle PrivateStyle
		{
			get { return m_style; }
			set { m_style = value; }
		}

		private void SetStyle(BarOverlayStyle barStyle, bool bSet)
		{
			if (bSet)
				m_style |= barStyle;
			else
				m_style &= ~barStyle;
		}

		/// <summary>
		/// Get the basic text for this entire object
		/// </summary>
		/// <param name="instance">the object's data instance to use in the retrieval</param>
		/// <param name="displayInfo">The current display parameters (periodicity, bartime, etc.)</param>
		public override string GetCaption(Plugins.OverlayInstance instance, SDK.IDisplayInfo displayInfo)
		{
			return m_pluginList.GetLegendText(instance, displayInfo);
		}

		public override string GetExtendedText(Plugins.OverlayInstance instance, SDK.IDisplayInfo displayInfo)
		{
			return m_pluginList.GetItemName(instance, displayInfo);
		}

		public override string GetLegend(Plugins.OverlayInstance instance, SDK.IDisplayInfo displayInfo)
		{
			return m_pluginList.BuildText(instance, displayInfo);
		}

		/// <summary>
		/// Get the basic text for this entire object
		/// </summary>
		/// <returns>A text representation of this object</returns>
		public override string GetText()
		{
			return m_pluginList.Suffix();
		}

		public override CydaRo.SDK.Controls.IPluginForm CreateForm()
		{
			switch (this.PaneType)
			{
				case Charts.ChartPaneType.Box:
					return new CydaRo.Client.FEZAV.EditControl(new BarOverlayForm(m_pluginList));
				case Charts.ChartPaneType.Chart:
					return new global::A.ChartOverlaySettings(new BarOverlayForm(m_pluginList));
			}
			return null;
		}

		public override bool GetOverlaySize(SDK.Plugins.OverlaySize size, Charts.IChartDraw draw)
		{
			bool bChange = base.GetOverlaySize(size, draw);

			if (bChange)
			{
				BarOverlayInstance instance = draw.Instance as BarOverlayInstance;
				Charts.ChartAxisType valueAxisType = ValueAxisType;
				bool bPreview = PaneType == Charts.ChartPaneType.Box;
				Charts.OverlayRange rangeType = RangeType;
				if (rangeType == Charts.OverlayRange.Default)
					rangeType = draw.Pane.DefaultRange;

				if ((bPreview && rangeType == Charts.OverlayRange.Default) || rangeType == Charts.OverlayRange.VisibleBars || rangeType == Charts.OverlayRange.EntireSeries)
				{
					bool bDrawInPane = rangeType != Charts.OverlayRange.EntireSeries;
					size.AddDataSourceRange(draw, instance.DataIndex, bDrawInPane, valueAxisType);
				}

				Plugins.OverlayData data = instance.Data as Plugins.OverlayData;
				if (data != null)
				{
					Plugins.OverlayScale scale = size.GetScale(valueAxisType);
					data.MaxRange = scale.MaxRange;
					data.MinRange = scale.MinRange;
				}
			}
			return bChange;
		}

		public override void ScrollBars(Plugins.OverlayInstance instance, SDK.IDisplayInfo displayInfo, Plugins.BarScroll barScroll, int nNewBars)
		{
			m_pluginList.OnScrollBars(instance, displayInfo, barScroll, nNewBars);
		}

		public override void UpdateBars(Plugins.OverlayInstance instance, SDK.IDisplayInfo displayInfo, int nChangedBars)
		{
			m_pluginList.OnUpdateBars(instance, displayInfo, nChangedBars);
		}
	}
}
