/*
 * Chart overlay that shades the full-height strip of each bar whose boolean condition value is
 * true, and can outline each shaded run with edge lines. Its settings sit in a child plugin list
 * addressed by slot index (condition, fill, edge line). Per-bar data comes from four value series
 * addressed by the VALUE_ indexes. Draw locks the bars, maps the visible time-bar range to data
 * bars, then walks the bars from right to left, feeding vertical segments to an area-fill helper.
 * HitTest repeats that walk to find the bar under a point. Legend, text, scrolling and bar updates
 * are passed to the plugin list.
 */
#region Imports
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;
using CydaRo.Client.FEZAV;
using A;
#endregion

namespace GALNENIA.Overlays.Basic.Fill
{
	/// <summary>
	/// Implements IPluginListParent so its ConditionFillOverlayPluginList can point back through
	/// Parent. m_style and m_pluginList are its only instance state.
	/// </summary>
	[Serializable]
	public sealed class ConditionFillOverlay:OverlayPlugin,IConditionFillOverlay, IPluginListParent
	{ 
		public ConditionFillOverlay():base() {}

		#region Properties

		/// <summary>
		/// The three plugin properties read and write slots through GetPlugin/SetPlugin, using the
		/// PLUGIN_ indexes. The "as" cast yields null when a slot holds another type, and Draw
		/// treats a null Fill as no data.
		/// </summary>
		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValuePlugin Condition 
		{
			get{return GetPlugin(PLUGIN_CONDITION) as ValuePlugin;}
			set{SetPlugin(PLUGIN_CONDITION,value);}
		}

		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartLinePlugin EdgeLine
		{
			get{return GetPlugin(PLUGIN_EDGELINE) as ChartLinePlugin;}
			set{SetPlugin(PLUGIN_EDGELINE,value);}
		}

		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartFillPlugin Fill
		{
			get{return GetPlugin(PLUGIN_FILL) as ChartFillPlugin;}
			set{SetPlugin(PLUGIN_FILL,value);}
		}

		/// <summary>
		/// Stored as a bit of m_style, so Clear resets it to false and Copy carries it over with
		/// the style.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowEdge
		{
			get{return (m_style & Flags.ShowEdge)!=0;}
			set{SetFlag(Flags.ShowEdge,value);}
		}

		#endregion

		#region OverlayPlugin Overrides

		/// <summary>
		/// Draws nothing when the instance is missing or not in draw, the clip is empty, or the
		/// pane has no bar axis. Otherwise it may draw a legend, and then, only when drawing
		/// everything or the selection, the shaded runs inside the intersection of the range area
		/// and the clip.
		/// </summary>
		public override void Draw(IChartDraw draw)
		{
			ConditionFillOverlayInstance data = draw.Instance as ConditionFillOverlayInstance;
			if(data==null || !data.InDraw)return;
			Rectangle rcClip = draw.PaneClip;
			if(rcClip.IsEmpty)return;
			Graphics g = draw.Graphics;
			IChartPane pane = draw.Pane;
			IOverlayArea overlayArea = pane.OverlayArea;
			Rectangle rcTRange = overlayArea.TotalRangeArea;
			IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
			if(barAxis==null)return;// No BarAxis found
			bool bColorEdge = ShowEdge;

			IBars bars = draw.Bars;
			ColorSeries color1 = draw.GetValues(VALUE_FILL1) as ColorSeries;
			ColorSeries color2 = draw.GetValues(VALUE_FILL2) as ColorSeries;
			// Edge colours are fetched only when ShowEdge is set; otherwise the edge stays null
			// and does not count as missing data below.
			ColorSeries edgeColors = bColorEdge?draw.GetValues(VALUE_EDGECOLOR) as ColorSeries:null;
			BoolSeries condValues = draw.GetValues(VALUE_CONDITION) as BoolSeries;

			ChartFillPlugin fill = Fill;
			FillType fillType = fill==null?FillType.Solid:fill.FillType;
			ChartLinePlugin lineColorSquare=EdgeLine;
			int nFilled = bars==null?0:bars.BarsFilled;
			int nCondFilled = condValues == null? 0: condValues.Filled;
			// No data when there are no bars or condition values, no fill plugin, no first colour,
			// a non-solid fill without a second colour, or edges shown without edge colours or an
			// edge line plugin. With no data, the loop range stays empty.
			bool bNoData = 
				nFilled==0 || nCondFilled==0 || fill==null || color1==null ||
				(fillType!=FillType.Solid && color2 == null) || (bColorEdge && (edgeColors == null || lineColorSquare == null));

			// Box panes are ticker panes: they take MaxBars as the bar count and paint an error
			// background when there is no data.
			bool bIsTicker = pane.PaneType==ChartPaneType.Box;
			int nMax;
			if(bNoData)
			{
				color1 = null; color2 = null; edgeColors = null;
				nMax = 0;
			}
			else if(bIsTicker)
			{
				nMax=MaxBars;
			}
			else nMax = PSMath.Min(draw.MaxBar+1,nFilled,nCondFilled);

			bool bDrawAll  = draw.DrawAll;
			bool bLegend = draw.DrawLegends && ShowInLegend;
			bool bSelection = draw.DrawSelection && data.Selected;

			int nBarPad = barAxis.BarPad;
			int nBarSize = barAxis.BarSize;
			int nTotalBar = barAxis.TotalBarSize;
			// nRight is the left x of the current bar slot; it starts one total bar width inside
			// the right edge, and later bars move it left.
			int nRight = rcTRange.Right - nTotalBar;
			int nBarHalf = nBarSize/2;

			AreaFillHelper fillRects=null;
			LineRenderer fillLn=null;
			try
			{
				// The bars stay locked from here until the finally block, so the series cannot
				// change during the walk.
				if(bars!=null)bars.EnterLock();
				IDisplayInfo pichDataDisplayInfo = draw.DisplayInfo;

				int nR = draw.Bar;
				int nEnd = nR + nMax;
				int nTimeEnd;
				int nB;
				int nL;
				if(bNoData)
				{
					nTimeEnd = -1;
					nB = -1;
					nL = -1;
				}
				else
				{
					nB = nR;
					nTimeEnd = nEnd;
					nL = nB;
					// Converts the time-bar range to data bars. If the first time bar moved,
					// nRight moves left one slot per skipped time bar. Example: nB goes 5 to 7
					// with nTotalBar 10, so nRight drops by 20.
					if(pichDataDisplayInfo.MapTimeBarRangeToBars(data.DataIndex,ref nB,ref nTimeEnd,out nR,out nEnd)
						&& nB!=nL)
					{
						nRight -= (nB-nL)*nTotalBar;
					}
					// Caps nEnd so condValues[nR] in the loop never reads past the filled
					// conditions.
					if(nEnd>nCondFilled)nEnd=nCondFilled;
				}

				Brush brdefBack = draw.BackBrush;
				Brush brText = draw.TextBrush;
				int nSpacing = bSelection?overlayArea.SelectionSpacing:0;
				fillRects = new AreaFillHelper(fill);
				fillRects.BarWidth = nBarSize;
				fillRects.DrawChart = bDrawAll;
				// The helper fills between RangeMin (bottom) and RangeMax (top), so each shaded
				// strip spans the whole range height.
				fillRects.FlatTopStep = nBarHalf + nBarPad;
				fillRects.RangeMin = rcTRange.Bottom;
				fillRects.RangeMax = rcTRange.Top;
				fillRects.BackSelection = nSpacing;
				fillRects.StepDrawMode=false;
				// BeginDraw takes nEnd by ref and may lower it.
				fillRects.BeginDraw(draw,color1,color2, nR, ref nEnd);

				bool bUndefError = false;
				Color colDefError = draw.ActiveErrorBackColor;
				// PrepColor may lower nEnd again. When it sets bUndefError, the loop applies edge
				// colours bar by bar, falling back to the active error colour.
				if(bColorEdge && !bNoData)
				{
					ChartLinePlugin clpEdge=EdgeLine;
					fillLn = new LineRenderer();
					(fillLn).Color=PrepColor(edgeColors,ref nEnd,out bUndefError, colDefError);
					(fillLn).DashStyle=clpEdge.DashStyle;
					(fillLn).Thickness=clpEdge.Thickness;
				}

				if(bNoData)
				{
					// The error brush replaces the default background for the legend and for the
					// no-data fill of a ticker pane.
					if(bIsTicker)
					{
						brdefBack=draw.ErrorBackBrush;
					}
				}
				if(bLegend)
				{
					ILegendArea legendArea=pane.LegendArea;
					if(legendArea!=null && legendArea.Show)
					{
						string sLegend = GetLegend(data,pichDataDisplayInfo);
						// The legend is drawn only when the legend area exists and is shown, and
						// the plugin list returns non-empty text.
						if(!string.IsNullOrEmpty(sLegend)) 
							legendArea.DrawLegend(draw,sLegend,brText,brdefBack,1,0,nR);
					}
				}
				if(bDrawAll || bSelection)
				{
					Rectangle rcTClip = Rectangle.Intersect(rcTRange,rcClip);
					ClipState clipState = draw.BeginClip(rcTClip);
					try 
					{
						if(bIsTicker) 
						{
							if(bDrawAll && bNoData)
							{
								g.FillRectangle(brdefBack,rcTClip);
							}
						}
						// Steps back one data bar. If that bar maps to a different time bar, the
						// walk starts there, with nRight moved right by the gap, so the fill joins
						// its predecessor. Otherwise nR is restored.
						if(nR>0 && nR<nEnd)
						{
							--nR;
							nL = pichDataDisplayInfo.MapBarToTimeBar(bars,nR,nB);
							if(nB!=nL)
							{
								nRight += (nB-nL)*nTotalBar;
								nB=nL;
							}
							else ++nR;
						}
						bool bPUndefined;
						bool bPreviousUndefined=false;
						bool bUndefined = false;
						int nMid;
						int nUndefBottom = rcTRange.Bottom;
						int nUndefLeft = 0;
						int nUndefRight = 0;
						int nUndefTop = rcTRange.Top;
						while(nR<nEnd) 
						{
							bPUndefined = bUndefined;
							// A true condition extends the current run; a false one calls Finish
							// on the helper.
							bUndefined = condValues[nR];
							if(bUndefined)
							{
								// nMid is the bar centre, where one vertical top-to-bottom segment
								// is added.
								nMid = nRight + nBarHalf;
								if(!bPUndefined) 
								{
									// Only the first bar of a run sets nUndefRight, its right
									// edge. Because bars advance leftward, this is the run's
									// rightmost x.
									nUndefRight = nRight + nBarSize;
								}
								// Updated on every true bar, so nUndefLeft ends at the left edge
								// of the run's leftmost bar, minus the pad.
								nUndefLeft = nRight - nBarPad;
								// Flags every nSpacing-th bar when a selection spacing applies.
								// Example: spacing 5 flags bars 0, 5 and 10; spacing 0 flags none.
								fillRects.AddPoint(new Point(nMid,nUndefTop), new Point(nMid,nUndefBottom), (nSpacing>0) && ((nR%nSpacing)==0));
								if(bDrawAll)
								{
									// Per-bar colours are applied only in full drawing, and only
									// for colours the helper reports as valid.
									if(fillRects.FillColorValid) fillRects.SetColor(color1[nR]);
									if(fillRects.FillColor2Valid) fillRects.SetColor2(color2[nR]);
									if(bUndefError)fillLn.FixColor(edgeColors[nR],colDefError);
								}
							}
							else fillRects.Finish();
							// The next data bar moves nRight left by its time-bar gap; at or
							// beyond nTimeEnd, or after the last bar, the group is closed instead.
							if(++nR<nEnd)
							{
								nL=nB;
								nB = pichDataDisplayInfo.MapBarToTimeBar(bars,nR,nL);
								if(nB<nTimeEnd)
								{
									nRight -= (nB-nL)*nTotalBar;
								}
								else
								{
									fillRects.CloseGroup();
								}
							}
							else
							{
								fillRects.CloseGroup();
							}
							// When the helper reports an open group, its points are drawn and then
							// reset, and the edge lines are drawn around it.
							if(fillRects.GroupOpen)
							{
								fillRects.DrawPoints(draw);
								if(fillLn!=null)
								{
									// The right edge is skipped when the previous group was
									// transparent; the left edge is skipped when this group is
									// transparent.
									if(!bPreviousUndefined)
									{
										fillLn.DrawLine(g,nUndefRight, nUndefTop, nUndefRight, nUndefBottom);
									}
									bPreviousUndefined=fillRects.TransparentGroup;
									if(!bPreviousUndefined)
									{
										fillLn.DrawLine(g,nUndefLeft, nUndefTop, nUndefLeft, nUndefBottom);
									}
								}
								fillRects.ResetPoints();
							}
						}
						// The ticker is drawn last, inside the same clip, so it lies on top of the
						// fill.
						if(bIsTicker && ShowTicker)
						{
							overlayArea.DrawTicker(draw,rcTRange);
						}
					} 
					finally
					{
						draw.EndClip(clipState);
					}
				}
			}
			finally
			{
				// Runs even when drawing throws: it releases the bar lock and disposes both
				// helpers.
				if(bars!=null)bars.ExitLock();
				if(fillRects!=null){fillRects.Dispose();fillRects=null;}
				if(fillLn!=null){fillLn.Dispose();fillLn=null;}
			}
		}

		/// <summary>
		/// Box panes keep the base result. Elsewhere a base hit counts only if the point lies over
		/// a bar whose condition is true.
		/// </summary>
		public override HitTestMatch HitTest(IChartDraw draw, Point pt)
		{
			HitTestMatch match = 0;
			match = base.HitTest(draw,pt);
			if(match!=0 && PaneType!=ChartPaneType.Box)
			{
				match = 0;
				ConditionFillOverlayInstance destData = draw.Instance as ConditionFillOverlayInstance;
				IBars bars=draw.Bars;
				BoolSeries boolSeries = draw.GetValues(VALUE_CONDITION) as BoolSeries;
				int nFilled = bars==null?0:bars.BarsFilled;
				int nBoolFilled = boolSeries==null?0:boolSeries.Filled;
				// With no bars or condition values, match stays 0.
				if(nFilled!=0 && nBoolFilled!=0)
				{
					try
					{
						bars.EnterLock();
						IChartPane pane=draw.Pane;
						IOverlayArea overlayArea = pane.OverlayArea;
						Rectangle rcTRange = overlayArea.TotalRangeArea;
						IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
						// Returning here still releases the lock in the finally block.
						if(barAxis==null)return match;	// No bar axis found.
						int nBarPad = barAxis.BarPad;
						int nBarSize = barAxis.BarSize;
						int nTotalBar = barAxis.TotalBarSize;
						int nRight = rcTRange.Right - nTotalBar;
						IDisplayInfo pichDataDisplayInfo = draw.DisplayInfo;

						int nBarL;
						int nBarR;
						int nMaxBar=draw.MaxBar;
						int nB;
						int nFirstBar=draw.Bar;
						int nStart = nFirstBar;
						// Maps the visible time range as Draw does, moving nRight left for skipped
						// time bars, and caps nBarR at the filled condition count.
						if(pichDataDisplayInfo.MapTimeBarRangeToBars(destData.DataIndex,ref nFirstBar,ref nMaxBar,out nBarL,out nBarR))
						{
							if(nFirstBar!=nStart)
							{
								nRight -= (nFirstBar-nStart)*nTotalBar;
							}
							if(nBarR>nBoolFilled)nBarR=nBoolFilled;
						}

						// Find if we hit a bar
						int nLeft=0;
						// Walks bars right to left until pt.X falls inside a bar. Example: nRight
						// 490 and nBarSize 6 covers x 490 to 495. Passing the time range end
						// forces nBarL to nBarR, which means no hit.
						while(nBarL<nBarR)
						{
							nLeft = nRight + nBarSize;
							if(pt.X>=nRight && pt.X<nLeft) break;
							++nBarL;
							nB=nFirstBar;
							nFirstBar = pichDataDisplayInfo.MapBarToTimeBar(bars,nBarL,nB);
							if(nFirstBar<nMaxBar){nRight -= (nFirstBar-nB)*nTotalBar;}
							else {nBarL=nBarR;break;}
						}
						if(nBarL<nBarR && boolSeries[nBarL])
						{
							// The hit rectangle widens the bar by the pad on each side and spans
							// the full range height.
							Rectangle recRect = Rectangle.FromLTRB(nRight-nBarPad, rcTRange.Top, nLeft+nBarPad, rcTRange.Bottom);
							match = draw.HitTestRect(pt,recRect);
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
		#endregion

		#region OverlayPlugin Members

		public override void GetUsage(Usage usage)
		{
			base.GetUsage (usage);
			m_pluginList.GetUsage(usage);
		}

		/// <summary>
		/// Deserialization must have restored the plugin list; every delegating member below
		/// dereferences it.
		/// </summary>
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if(m_pluginList==null)throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}

		public override ObjectInstanceData CreateData()
		{
			return new ConditionFillOverlayInstance(this);
		}

		/// <summary>
		/// Only legend index 0 exists. It paints a sample of the fill, plus left and right edge
		/// lines when ShowEdge is set. Any exception while painting falls back to a solid square in
		/// the default colour.
		/// </summary>
		public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
		{
			switch(nIndex)
			{
				case 0:
				{
					FillRenderer fillMain = null;
					LineRenderer lineBorder = null;
					try
					{
						fillMain=new FillRenderer();
						ChartFillPlugin fillPlugin = Fill;
						FillType ft = fillPlugin.FillType;
						fillMain.Type=ft;
						fillMain.FixColor(
							instance.GetColorValue(displayInfo,VALUE_FILL1,nBar),
							clrDefault);
						// Gradients run vertically across the square, and hatched fills take the
						// plugin's hatch style; any non-solid fill needs a second colour.
						if(ft!=FillType.Solid)
						{
							if(ft==FillType.Gradient)
							{
								fillMain.RangeMin=rcSquare.Bottom;
								fillMain.RangeMax=rcSquare.Top;
							}
							else if(ft==FillType.Hatched)
							{
								fillMain.HatchStyle=fillPlugin.HatchStyle;
							}
							fillMain.FixColor2(
								instance.GetColorValue(displayInfo,VALUE_FILL2,nBar),
								clrDefault);
						}
						// A transparent fill is painted over brBack so the square never shows what
						// lies underneath.
						if(fillMain.IsTransparent)
						{	// Transparent drawing so fill with back color first
							g.FillRectangle(brBack,rcSquare);
						}
						fillMain.FillRectangle(g,rcSquare);
						if(ShowEdge)
						{
							ChartLinePlugin lp = EdgeLine;
							lineBorder=new LineRenderer();
							(lineBorder).FixColor(
								instance.GetColorValue(displayInfo,VALUE_EDGECOLOR,nBar),
								clrDefault);
							(lineBorder).DashStyle=lp.DashStyle;
							(lineBorder).Thickness=1;
							(lineBorder).DrawLine(g,rcSquare.Left,rcSquare.Top,rcSquare.Left,rcSquare.Bottom);
							(lineBorder).DrawLine(g,rcSquare.Right-1,rcSquare.Top,rcSquare.Right-1,rcSquare.Bottom);
						}
					}
					catch
					{
						CydaRo.SDK.Drawing.Canvas.FillRectangle(g,clrDefault,rcSquare);
					}
					finally
					{
						if(fillMain!=null){fillMain.Dispose();}
						if(lineBorder!=null){lineBorder.Dispose();}
					}
					break;
				}
				// Any index other than 0 throws InvalidIndex.
				default: throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
		}

		public override bool HasValueAxis
		{
			get
			{ 
				return false;
			}
		}

		public override PluginItem Item
		{
			get
			{
				return m_item;
			}
		}

		public PluginList ChildPlugins
		{
			get{return m_pluginList;}
			// Rejects null. Then it links the list back to this overlay as its parent and enables
			// edge thickness on it.
			set
			{
				if(value==null)throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				m_pluginList = value as ConditionFillOverlayPluginList;
				m_pluginList.Parent=this;
				m_pluginList.AllowEdgeThickness();
			}
		}

		public PluginListItem[] ListItems
		{
			get{return ConditionFillOverlayPluginList.ListItems;}
		}

		/// <summary>
		/// Creates the plugin list before base.Clear if none exists, then clears all style flags
		/// and enables changes on the list.
		/// </summary>
		public override void Clear() 
		{
			if(m_pluginList==null)m_pluginList = new ConditionFillOverlayPluginList(this);
			base.Clear();
			m_style = 0;
			m_pluginList.EnableChanges();
		}

		/// <summary>
		/// The style is always copied. The child plugin list is cloned and installed through
		/// ChildPlugins only for a total copy.
		/// </summary>
		public override void Copy(object copy, bool bSet, bool bTotal) 
		{
			ConditionFillOverlay o = copy as ConditionFillOverlay;
			base.Copy (copy, bSet, bTotal);
			m_style = o.m_style;
			if(bTotal) ChildPlugins = o.m_pluginList.Clone(bSet,true) as ConditionFillOverlayPluginList;
		}

		#endregion

		#region Scale
		public override SortValueType SortType
		{
			get
			{ 
				// Box panes sort numerically; other panes use the base sort type.
				if(PaneType==ChartPaneType.Box)return SortValueType.Numeric;
				return base.SortType;
			}
		}
		#endregion

		#region Misc

		public override int TopicId{get{return CHART_CONDITIONFILL;}}
		
		public override int ValuesCount
		{
			get
			{
				// One series per VALUE_ constant, indexes 0 to 3.
				return 4;	// [Condition,Fill1,FIll2,EdgeColor]
			}
		}

		/// <summary>
		/// Sort values come from the condition series; nothing is updated when the instance data is
		/// not OverlayData.
		/// </summary>
		public override void UpdateSortValue(IChartDraw draw)
		{
			ConditionFillOverlayInstance instance = draw.Instance as ConditionFillOverlayInstance;
			OverlayData od = instance.Data as OverlayData;
			if(od!=null)
			{
				od.UpdateValueSortValue(draw,VALUE_CONDITION);
			}
		}

		#endregion

		#region Private

		private const int
			CHART_CONDITIONFILL=1029;

		/// <summary>
		/// Slot indexes into the child plugin list used by the Condition, Fill and EdgeLine
		/// properties.
		/// </summary>
		private const int
			PLUGIN_CONDITION=0,
			PLUGIN_FILL=1,
			PLUGIN_EDGELINE=2;

		/// <summary>
		/// Series indexes passed to draw.GetValues and GetColorValue; they must stay below
		/// ValuesCount.
		/// </summary>
		private const int
			VALUE_CONDITION=0,
			VALUE_FILL1=1,
			VALUE_FILL2=2,
			VALUE_EDGECOLOR=3;

		public const long
			VERSION64=274435L;

		public static readonly PluginItem
			m_item=new PluginItem(
			typeof(ConditionFillOverlay),
			PluginType.Overlay,
		PluginNames.ConditionFillOverlay,
		VERSION64);

		/// <summary>
		/// Sets or clears the given bits of m_style and leaves the other bits as they were.
		/// </summary>
		private void SetFlag(Flags a,bool bSet)
		{
			if(bSet)	m_style |= a;
			else        m_style &= ~a;
		}

		public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return m_pluginList.GetExtendedText(instance, displayInfo);
		}

		public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			return m_pluginList.GetLegend(instance, displayInfo);
		}

		public override string GetText()
		{
			return m_pluginList.GetPluginText();
		}

		/// <summary>
		/// Box panes get an EditControl, chart panes get ChartOverlaySettings, and any other pane
		/// type returns null.
		/// </summary>
		public override IPluginForm CreateForm()
		{ 
			switch(PaneType)
			{
				case ChartPaneType.Box: return new EditControl(new ConditionFillPropertyForm(m_pluginList));
				case ChartPaneType.Chart: return new ChartOverlaySettings(new ConditionFillPropertyForm(m_pluginList));
			}
			return null;
		}

		/// <summary>
		/// After the base sizing succeeds, copies the value-axis scale range into the instance's
		/// OverlayData.
		/// </summary>
		public override bool GetOverlaySize(OverlaySize size,IChartDraw draw)
		{
			bool ok = base.GetOverlaySize(size,draw);
			if(ok)
			{
				ConditionFillOverlayInstance instance = draw.Instance as ConditionFillOverlayInstance;
				ChartAxisType ct = ValueAxisType;
				OverlayData data = instance.Data as OverlayData;
				if(data!=null)
				{
					OverlayScale scale = size.GetScale(ct);
					data.MaxRange=scale.MaxRange;
					data.MinRange=scale.MinRange;
				}
			}
			return ok;
		}

		public override void ScrollBars(OverlayInstance instance,IDisplayInfo displayInfo,BarScroll barScroll,int nNewBars)
		{
			m_pluginList.ScrollBars(instance,displayInfo,barScroll,nNewBars);
		}

		public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
			m_pluginList.UpdateBars(instance, displayInfo, nChangedBars);
		}

		[Flags]
		private enum Flags
		{
			None = 0,
			ShowEdge = 0x0001,
		}
		/// <summary>
		/// Bit set behind ShowEdge; Clear resets it to None.
		/// </summary>
		private Flags m_style = Flags.None;
		private ConditionFillOverlayPluginList m_pluginList;
		#endregion
	}
}
