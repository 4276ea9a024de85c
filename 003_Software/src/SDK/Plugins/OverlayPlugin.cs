/*
 * An abstract base for chart overlay plugins that holds the settings every overlay shares: style
 * flags, font scale, a fixed bar interval or a linked one, value scale, range and height modes,
 * and, for box panes, a BoxInfo with box colors and bar counts. Subclasses supply drawing, legend
 * and text, while the base gives each instance its data-source and values slots, wraps drawing in
 * the instance's BeginDraw/EndDraw, hit-tests against the overlay area and maps points to bar
 * indexes. The fixed interval and the interval link exclude each other: setting either one empties
 * the other. Clear creates the link list when none exists, and IntervalLink, Copy and
 * deserialization all rely on that list being present and parented to this plugin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Plugins
{
	[Serializable]
	public abstract class OverlayPlugin : EvaluationPlugin, IDataLinkRefListParent, IObjectInstanceProvider, IOverlay
	{
		/// <summary>
		/// Appended by BuildApplyToName after a non-empty apply-to name, so the legend text can
		/// follow it directly.
		/// </summary>
		public static readonly string LegendSeparator = "; ";

		public const int CaptionGapY = 2;
		/// <summary>
		/// Style that Clear restores: legend, tracker and value labels on, every other flag off.
		/// </summary>
		public const OverlayPluginStyle DefaultOverlayStyle =
			OverlayPluginStyle.ShowInLegend |
			OverlayPluginStyle.ShowInTracker |
			OverlayPluginStyle.ShowValueLabels;
		/// <summary>
		/// FontScale stores only values inside [MinFontScale, MaxFontScale]; anything else becomes
		/// NaN, meaning "use DefaultFontScale".
		/// </summary>
		public const double MaxFontScale = 25;
		public const double MinFontScale = 1;

		/// <summary>
		/// Holds exactly one item, matching the single interval-resolution slot in
		/// m_dataLinkRefListItems; slot 0 is the interval link read by IntervalLink.
		/// </summary>
		private DataLinkRefList m_dataLinkRefList;
		private RangeScale m_height;
		private ChartPaneType m_paneType;
		private OverlayPluginStyle m_style;


		//! Abstract //////////////////////////////

		static readonly DataLinkRefListItem[] m_dataLinkRefListItems = new DataLinkRefListItem[]
			{ new DataLinkRefListItem(LinkResolution.Interval) };

		/// <summary>
		/// Subclasses render the overlay here, between BeginDraw and EndDraw on the instance.
		/// </summary>
		public abstract void Draw(IChartDraw draw);

		public abstract string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo);
		/// <summary>
		/// Only used for legend entries when HasLegendSquare is true; nBar and nIndex let the
		/// square match a per-bar or per-level color.
		/// </summary>
		public abstract void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack);

		public abstract string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo);
		public abstract string GetText();


		private ChartAxisType m_barAxisType = ChartAxisType.X;

		/// <summary>
		/// Box-only settings; SetBoxInfo sets this to null when the pane becomes Chart, and the box
		/// properties below then return fixed defaults and throw on set.
		/// </summary>
		private BoxInfo m_boxInfo = new BoxInfo();


		/// <summary>
		/// For a Box pane, copies the given settings into the existing BoxInfo (clearing it on
		/// null) or builds a new one if there is none; a Chart pane drops the BoxInfo; any other
		/// pane type leaves it as it is.
		/// </summary>
		private void SetBoxInfo(BoxInfo boxInfo)
		{
			if (m_paneType == ChartPaneType.Box)
			{
				if (m_boxInfo != null)
				{
					if (boxInfo != null)
					{
						// PaneType passes the current object back in, so a self-copy is skipped.
						if (m_boxInfo != boxInfo)
							m_boxInfo.Copy(boxInfo, true, true);
					}
					else
						m_boxInfo.Clear();
				}
				else
					m_boxInfo = new BoxInfo(boxInfo);
			}
			else if (m_paneType == ChartPaneType.Chart)
				m_boxInfo = null;
		}


		private OverlayDataType m_dataType = OverlayDataType.Default;

		/// <summary>
		/// NaN means no explicit scale was chosen; ActiveFontScale then uses DefaultFontScale.
		/// </summary>
		private double m_dFontScale = Double.NaN;

		/// <summary>
		/// Empty while IntervalLink is set; the Interval and IntervalLink setters keep only one of
		/// the two.
		/// </summary>
		private Interval m_interval = Interval.Empty;
		private OverlayRange m_range = OverlayRange.VisibleBars;
		private OverlayScale m_scale = new OverlayScale();
		private string m_sShortName = String.Empty;
		private ChartAxisType m_valueAxisType = ChartAxisType.Y;


		public OverlayPlugin()
		{
			// Starts from the plugin's declared style bits; Clear later replaces them with
			// DefaultOverlayStyle.
			m_style = (OverlayPluginStyle)PluginStyle;
		}


		/// <summary>
		/// Maps DataType to a source slot, testing in order: enum values from Default through
		/// Cursor are used as their own number, Source1..Source9 become 1..9, anything else gives
		/// -1.
		/// </summary>
		public void AssignDataSourceIndex(OverlayInstance instance, int nSources)
		{
			int nIndex;
			if (m_dataType >= OverlayDataType.Default && m_dataType <= OverlayDataType.Cursor)
				nIndex = (int)m_dataType;
			else if (m_dataType == OverlayDataType.Default)
				nIndex = 0;
			else if (m_dataType >= OverlayDataType.Source1 && m_dataType <= OverlayDataType.Source9)
				nIndex = m_dataType - OverlayDataType.Source1 + 1;
			else
				nIndex = -1;

			// A slot the chart does not have also becomes -1; for example Source3 with nSources 3
			// gives 3, which is out of range, so the result is -1.
			if (nIndex >= nSources)
				nIndex = -1;

			instance.DataIndex = nIndex;
		}


		/// <summary>
		/// Hands out consecutive blocks of a shared values array as callers pass the same running
		/// base from overlay to overlay. For example, with nValueBase 4 and ValuesCount 3 the
		/// instance gets 4 and the base moves to 7. An overlay with no values gets -1 and leaves
		/// the base unchanged.
		/// </summary>
		public void AssignValuesIndex(OverlayInstance instance, ref int nValueBase)
		{
			int nValuesIndex;
			int nCount = ValuesCount;
			if (nCount > 0)
			{
				nValuesIndex = nValueBase;
				nValueBase += nCount;
			}
			else
				nValuesIndex = -1;
			instance.ValuesIndex = nValuesIndex;
		}


		/// <summary>
		/// Overrides should call this base method, because HitTest only matches while the instance
		/// reports InDraw.
		/// </summary>
		public virtual void BeginDraw(IChartDraw draw, OverlayInstance instance)
		{
			instance.BeginDraw(draw);
		}


		public virtual void EndDraw(OverlayInstance instance)
		{
			instance.EndDraw();
		}


		/// <summary>
		/// Lets the display info choose between the fixed interval and the one the interval link
		/// supplies.
		/// </summary>
		public Interval GetInterval(IDisplayInfo displayInfo)
		{ return displayInfo.ResolveInterval(m_interval, IntervalLink); }


		/// <summary>
		/// Returns the series' first color, or clrDefault when the series is null or empty or its
		/// first color is empty. bChange reports that colors vary per bar, meaning the series has
		/// more than one color. In that case nMaxBar is capped at the color count: 5 colors and
		/// nMaxBar 8 give 5.
		/// </summary>
		public static Color PrepColor(ColorSeries colorSeries, ref int nMaxBar, out bool bChange, Color clrDefault)
		{
			Color clrBar;
			int nBarColors = colorSeries != null ? colorSeries.Length : 0;
			if (nBarColors > 0)
			{
				clrBar = colorSeries[0];
				if (clrBar.IsEmpty)
					clrBar = clrDefault;
				bChange = nBarColors > 1;
				if (bChange && nMaxBar > nBarColors && nMaxBar != -1)
					nMaxBar = nBarColors;
			}
			else
			{
				clrBar = clrDefault;
				bChange = false;
			}
			return clrBar;
		}

		/// <summary>
		/// Tests only while the instance is drawing, and always against the whole overlay area
		/// rather than drawn shapes; otherwise the result is None.
		/// </summary>
		public virtual HitTestMatch HitTest(IChartDraw draw, Point pt)
		{
			HitTestMatch match = HitTestMatch.None;
			OverlayInstance instance = draw.Instance;
			if (instance != null && instance.InDraw)
			{
				IChartPane pane = draw.Pane;
				IOverlayArea area = pane.OverlayArea;
				Rectangle rcBounds = area.Bounds;

				match = draw.HitTestRect(pt, rcBounds);
			}
			return match;
		}

		/// <summary>
		/// Comes from the parent Overlay; null when the plugin is not attached to one.
		/// </summary>
		public CydaRo.SDK.Links.DataLinkManager DataLinkManager
		{
			get
			{
				Overlay overlay = Parent as Overlay;
				if (overlay != null)
					return overlay.DataLinkManager;
				return null;
			}
		}

		public DataLinkRefList DataLinkRefList
		{
			get { return m_dataLinkRefList; }
			set
			{
				// Keeps the one-slot invariant that IntervalLink and deserialization depend on.
				if (value == null || value.Count != m_dataLinkRefListItems.Length)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

				m_dataLinkRefList = value;
				// Reparenting is required; _OnDeserialized rejects a list whose Parent is not this
				// plugin.
				m_dataLinkRefList.Parent = this;
			}
		}

		public bool IsDataLinkUsed(IDataLink link)
		{
			return link != null && m_dataLinkRefList != null && m_dataLinkRefList.IsLinkUsed(link);
		}

		DataLinkRefListItem[] IDataLinkRefListParent.ListItems { get { return m_dataLinkRefListItems; } }


		/// <summary>
		/// Overlays are not evaluated through this path; the call always throws NotSupported.
		/// </summary>
		public override bool Evaluate(Evaluation evaluation)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}


		/// <summary>
		/// Reports data needs only for a Box pane with bars. A set active interval adds a source
		/// for the same symbol at that interval and makes it the default source. The bar request is
		/// MaxBars plus the extra history that evaluation values need: MaxBars 10 with
		/// EvaluationValues 3 requests 12 bars.
		/// </summary>
		public override void GetUsage(Usage usage) // only for Box
		{
			if (m_paneType == ChartPaneType.Box && HasBars)
			{
				int nSource = usage.DefaultSource;
				Interval interval = ActiveInterval;
				if (interval.Units != 0)
				{
					SourceUsage sourceUsage = usage.GetSource(nSource);
				    nSource = usage.AddSource(sourceUsage.Symbol, interval);
					usage.DefaultSource = nSource;
				}

				int nBars = MaxBars;
				int nNeedsValues = usage.EvaluationValues;
				if (nNeedsValues > 0)
				{
					if (nNeedsValues > 1)
						nBars += (nNeedsValues - 1);

					// Reset to zero once it has been folded into the bar count here.
					usage.EvaluationValues = 0;
				}

				usage.AddOverlapMaxBars(nSource, nBars);
			}
		}

		public override Type SeriesType { get { return null; } }

		/// <summary>
		/// SwapDataLink replaces the old link with the new one in this plugin's list; result stays
		/// null, so the base class also handles every message.
		/// </summary>
		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			MessageResult result = null;
			switch (code)
			{
				case MessageCode.SwapDataLink:
					SwapObjectMessageArgs args = m as SwapObjectMessageArgs;
					IDataLink linkNew = args.NewObject as IDataLink;
					IDataLink linkOld = args.OldObject as IDataLink;
					m_dataLinkRefList.SwapLink(linkOld, linkNew);
					break;
			}
			if (result == null)
				result = base.OnMessage(code, m);
			return result;
		}

		/// <summary>
		/// Checks after loading that the link list exists, belongs to this plugin and that a scale
		/// is present; otherwise it throws InvalidObject.
		/// </summary>
		protected override void _OnDeserialized(StreamingContext ctx)
		{
			base._OnDeserialized(ctx);
			if (m_dataLinkRefList == null || m_dataLinkRefList.Parent != this || m_scale == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}


		//! Virtual ///////////////////////////////


		public virtual ObjectInstanceData CreateData()
		{ return null; }

		/// <summary>
		/// The base class keeps no instance data, so only null can be assigned.
		/// </summary>
		[XmlIgnore]
		public virtual ObjectInstanceData Data
		{
			get { return null; }
			set
			{
				if (value != null)
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		public virtual bool AllowBox { get { return true; } }

		public virtual bool AllowChart { get { return true; } }

		public virtual double DefaultFontScale { get { return 1.0; } }

		/// <summary>
		/// Gates the box bar logic in GetUsage and GetBarFromPoint.
		/// </summary>
		public virtual bool HasBars { get { return true; } }

		public virtual bool HasDisplayText { get { return false; } }

		public virtual bool HasLegendSquare { get { return true; } }

		public virtual bool HasValueAxis { get { return true; } }

		/// <summary>
		/// A change calls SetBoxInfo with the current settings, so switching to Chart drops them
		/// and switching to Box keeps or creates them.
		/// </summary>
		public CydaRo.SDK.Charting.ChartPaneType PaneType
		{
			get { return m_paneType; }
			set
			{
				if (m_paneType != value)
				{
					m_paneType = value;
					SetBoxInfo(m_boxInfo);
				}
			}
		}


		/// <summary>
		/// Creates the link list before base.Clear runs, if it does not exist yet. Resets the scale
		/// to linear with no range (NaN limits) and 100 pixels within 0..2000, and restores the
		/// default style. Box settings are cleared for a Box pane or dropped for a Chart pane.
		/// </summary>
		public override void Clear()
		{
			if (m_dataLinkRefList == null)
				m_dataLinkRefList = new DataLinkRefList(this);

			base.Clear();

			m_dataType = OverlayDataType.Default;
			m_dFontScale = Double.NaN;
			m_height = RangeScale.Default;
			m_interval = Interval.Empty;
			m_range = OverlayRange.VisibleBars;
			m_scale.Axis = AxisScale.Linear;

			m_scale.UpdateRange(Double.NaN, Double.NaN);

			m_scale.MaxPixels = 2000;
			m_scale.MinPixels = 0;
			m_scale.Pixels = 100;
			m_sShortName = String.Empty;
			m_style = DefaultOverlayStyle;

			SetBoxInfo(null);

			m_dataLinkRefList.Clear();
		}

		/// <summary>
		/// Takes the source's pane type only while this plugin's is still Default, and does so
		/// before base.Copy, so the SetBoxInfo call below sees the final pane type. The scale is
		/// copied into the existing object. The link list is cloned only when bTotal is set;
		/// otherwise this plugin keeps its own links.
		/// </summary>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			OverlayPlugin source = o as OverlayPlugin;
			if (m_paneType == ChartPaneType.Default)
				PaneType = source.m_paneType;
			base.Copy(o, bSet, bTotal);

			m_dataType = source.m_dataType;
			m_dFontScale = source.m_dFontScale;
			m_height = source.m_height;
			m_interval = source.m_interval;
			m_range = source.m_range;
			m_scale.Copy(source.m_scale);
			m_sShortName = source.m_sShortName;
			m_style = source.m_style;
			SetBoxInfo(source.m_boxInfo);

			if (bTotal)
				DataLinkRefList = source.m_dataLinkRefList.Clone(bSet, true) as DataLinkRefList;
		}


		/// <summary>
		/// Like every box-only property below, the getter falls back to the attribute's default
		/// when there is no BoxInfo, and the setter throws NotSupported.
		/// </summary>
		[DefaultValue(typeof(Color), "Gray")]
		public Color CursorLabelBackColor
		{
			get { return m_boxInfo != null ? m_boxInfo.OhclyCursorBack : Color.Gray; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.OhclyCursorBack = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "Black")]
		public Color CursorLabelTextColor
		{
			get { return m_boxInfo != null ? m_boxInfo.OhclyCursorFore : Color.Black; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.OhclyCursorFore = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "Gray")]
		public Color GridColor
		{
			get { return m_boxInfo != null ? m_boxInfo.Lines : Color.Gray; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.Lines = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}



		[DefaultValue(typeof(Color), "Gray")]
		public Color SessionBreaksColor
		{
			get { return m_boxInfo != null ? m_boxInfo.MarketBreaks : Color.Gray; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.MarketBreaks = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "Gray")]
		public Color TickerBackColor
		{
			get { return m_boxInfo != null ? m_boxInfo.TickerBack : Color.Gray; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.TickerBack = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "Black")]
		public Color TickerTextColor
		{
			get { return m_boxInfo != null ? m_boxInfo.TickerFore : Color.Black; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.TickerFore = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "Black")]
		public Color TimeAreaBackColor
		{
			get { return m_boxInfo != null ? m_boxInfo.TimeAreaBack : Color.Black; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.TimeAreaBack = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "White")]
		public Color TimeAreaLinesColor
		{
			get { return m_boxInfo != null ? m_boxInfo.TimeAreaLines : Color.White; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.TimeAreaLines = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "White")]
		public Color TimeAreaTextColor
		{
			get { return m_boxInfo != null ? m_boxInfo.TimeAreaFore : Color.White; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.TimeAreaFore = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "Black")]
		public Color ValueAreaBackColor
		{
			get { return m_boxInfo != null ? m_boxInfo.ValueAreaBack : Color.Black; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.ValueAreaBack = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "White")]
		public Color ValueAreaLinesColor
		{
			get { return m_boxInfo != null ? m_boxInfo.ValueAreaLines : Color.White; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.ValueAreaLines = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(typeof(Color), "White")]
		public Color ValueAreaTextColor
		{
			get { return m_boxInfo != null ? m_boxInfo.ValueAreaFore : Color.White; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.ValueAreaFore = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		/// <summary>
		/// The explicit FontScale when one is set, else DefaultFontScale.
		/// </summary>
		public double ActiveFontScale { get { return Double.IsNaN(m_dFontScale) ? DefaultFontScale : m_dFontScale; } }

		/// <summary>
		/// With a link, the default link gives an empty interval and any other link gives its
		/// interval at the default index; without a link, the fixed Interval is used.
		/// </summary>
		public Interval ActiveInterval
		{
			get
			{
				IDataLink linkInterval = IntervalLink;
				if (linkInterval != null)
					return linkInterval != DataLink.Default ? linkInterval.GetInterval(DataLink.DefaultIndex, true) : Interval.Empty;
				else
					return Interval;
			}
		}

		/// <summary>
		/// Without a parent Overlay, hiding is allowed.
		/// </summary>
		public bool AllowHidden
		{
			get
			{
				Overlay overlay = Parent as Overlay;
				return overlay == null || overlay.AllowHidden;
			}
		}

		[DefaultValue(typeof(ChartAxisType), "X")]
		public ChartAxisType BarAxisType { get { return m_barAxisType; } set { m_barAxisType = value; } }


		[DefaultValue(1)]
		public int BarPad
		{
			// Spacing added to each bar in TotalBarSize and once more in MaxBarsSize.
			get { return m_boxInfo != null ? m_boxInfo.BarPad : 1; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.BarPad = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		[DefaultValue(3)]
		public int BarScale
		{
			get { return m_boxInfo != null ? m_boxInfo.BarScale : 3; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.BarScale = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		[DefaultValue(OverlayDataType.Default)]
		public OverlayDataType DataType { get { return m_dataType; } set { m_dataType = value; } }

		/// <summary>
		/// For example, 0.5 or 30 both store NaN, while 2 is kept.
		/// </summary>
		[DefaultValue(Double.NaN)]
		public double FontScale { get { return m_dFontScale; } set { if (value >= MinFontScale && value <= MaxFontScale) m_dFontScale = value; else m_dFontScale = Double.NaN; } }

		[DefaultValue(RangeScale.Default)]
		public RangeScale HeightType { get { return m_height; } set { m_height = value; } }

		/// <summary>
		/// Setting a non-empty interval detaches the interval link.
		/// </summary>
		public Interval Interval // interval of bars in chart
		{
			get { return m_interval; }
			set
			{
				m_interval = value;
				if (!m_interval.IsEmpty && IntervalLink != null)
					IntervalLink = null;
			}
		}

		/// <summary>
		/// Setting a non-null link empties the fixed interval; setting null leaves the interval
		/// untouched.
		/// </summary>
		[XmlIgnore]
		public CydaRo.SDK.Links.IDataLink IntervalLink // interval to evaluate it
		{
			get { return m_dataLinkRefList[0].Link; }
			set
			{
				m_dataLinkRefList[0].Link = value;
				if (value != null && !m_interval.IsEmpty)
					m_interval = Interval.Empty;
			}
		}

		public virtual int Levels { get { return 1; } }

		[DefaultValue(10)]
		public int MaxBars
		{
			get { return m_boxInfo != null ? m_boxInfo.MaxBars : 10; }
			set
			{
				if (m_boxInfo != null)
					m_boxInfo.MaxBars = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		/// <summary>
		/// With defaults, 10 bars × 8 + 1 pad = 81.
		/// </summary>
		public virtual int MaxBarsSize { get { return MaxBars * TotalBarSize + BarPad; } }


		[DefaultValue(OverlayRange.VisibleBars)]
		public OverlayRange RangeType { get { return m_range; } set { m_range = value; } }

		/// <summary>
		/// Null is rejected because Clear, Copy and deserialization all use the scale without a
		/// null check.
		/// </summary>
		public OverlayScale Scale { get { return m_scale; } set { if (value == null) throw new PSSDKException(PSSDKExceptionCode.InvalidProperty); m_scale = value; } }


		[DefaultValue("")]
		public override string ShortName { get { return m_sShortName; } set { m_sShortName = value; } }

		public virtual SortValueType SortType { get { return SortValueType.None; } }

		public virtual bool Symbol { get { return false; } }

		/// <summary>
		/// The parent Overlay's text wins when it is non-empty; otherwise the subclass's GetText is
		/// used.
		/// </summary>
		public override string Text
		{
			get
			{
				Overlay overlay = Parent as Overlay;
				if (overlay != null)
				{
					string sText = overlay.Text;
					if (!String.IsNullOrEmpty(sText))
						return sText;
				}
				return GetText();
			}
		}

		/// <summary>
		/// One unit for the bar, BarScale on each side and the pad: 1 + 3×2 + 1 = 8 with defaults.
		/// </summary>
		public virtual int TotalBarSize { get { return 1 + BarScale * 2 + BarPad; } }


		[DefaultValue(typeof(ChartAxisType), "Y")]
		public ChartAxisType ValueAxisType { get { return m_valueAxisType; } set { m_valueAxisType = value; } }

		public virtual int ValuesCount { get { return 0; } }


		/// <summary>
		/// An empty legend adds nothing; otherwise one legend line is added, with a square when
		/// HasLegendSquare is true.
		/// </summary>
		public virtual void AddLegend(OverlayInstance instance, OverlaySize size, IChartDraw draw)
		{
			string sLegend = GetLegend(instance, draw.DisplayInfo);
			if (sLegend != String.Empty)
				size.AddLegend(draw, sLegend, HasLegendSquare, 1);
		}


		public virtual bool GetOverlaySize(OverlaySize size, IChartDraw draw)
		{
			return size.GetOverlaySize(this, draw);
		}


		public virtual void UpdateSortValue(IChartDraw draw)
		{
		}

		[DefaultValue(false)]
		public bool Background { get { return (m_style & OverlayPluginStyle.Background) != 0; } set { SetStyle(OverlayPluginStyle.Background, value); } }

		/// <summary>
		/// Reads false whenever the parent disallows hiding, even if the flag bit is set.
		/// </summary>
		[DefaultValue(false)]
		public bool Hidden { get { return AllowHidden && (m_style & OverlayPluginStyle.Hidden) != 0; } set { SetStyle(OverlayPluginStyle.Hidden, value); } }

		[DefaultValue(false)]
		public bool MaxPixels { get { return (m_style & OverlayPluginStyle.MaxPixels) != 0; } set { SetStyle(OverlayPluginStyle.MaxPixels, value); } }

		[DefaultValue(false)]
		public bool MinPixels { get { return (m_style & OverlayPluginStyle.MinPixels) != 0; } set { SetStyle(OverlayPluginStyle.MinPixels, value); } }


		/// <summary>
		/// Sets or clears only the given bits, leaving the other style flags intact.
		/// </summary>
		private void SetStyle(OverlayPluginStyle style, bool bSet)
		{
			if (bSet)
				m_style |= style;
			else
				m_style &= ~style;
		}

		[DefaultValue(false)]
		public bool ShowApplyToSymbol { get { return (m_style & OverlayPluginStyle.ShowApplyToSymbol) != 0; } set { SetStyle(OverlayPluginStyle.ShowApplyToSymbol, value); } }

		[DefaultValue(false)]
		public bool ShowCursorLabel { get { return (m_style & OverlayPluginStyle.ShowCursorLabel) != 0; } set { SetStyle(OverlayPluginStyle.ShowCursorLabel, value); } }

		[DefaultValue(false)]
		public bool ShowCrosshairs { get { return (m_style & OverlayPluginStyle.ShowCrosshairs) != 0; } set { SetStyle(OverlayPluginStyle.ShowCrosshairs, value); } }

		[DefaultValue(false)]
		public bool ShowGrid { get { return (m_style & OverlayPluginStyle.ShowGrid) != 0; } set { SetStyle(OverlayPluginStyle.ShowGrid, value); } }

		[DefaultValue(true)]
		public bool ShowInLegend { get { return (m_style & OverlayPluginStyle.ShowInLegend) != 0; } set { SetStyle(OverlayPluginStyle.ShowInLegend, value); } }

		[DefaultValue(true)]
		public bool ShowInTracker { get { return (m_style & OverlayPluginStyle.ShowInTracker) != 0; } set { SetStyle(OverlayPluginStyle.ShowInTracker, value); } }

		[DefaultValue(false)]
		public bool ShowSessionBreaks { get { return (m_style & OverlayPluginStyle.ShowSessionBreaks) != 0; } set { SetStyle(OverlayPluginStyle.ShowSessionBreaks, value); } }

		[DefaultValue(false)]
		public bool ShowTicker { get { return (m_style & OverlayPluginStyle.ShowTicker) != 0; } set { SetStyle(OverlayPluginStyle.ShowTicker, value); } }

		[DefaultValue(false)]
		public bool ShowTimeArea { get { return (m_style & OverlayPluginStyle.ShowTimeArea) != 0; } set { SetStyle(OverlayPluginStyle.ShowTimeArea, value); } }

		[DefaultValue(true)]
		public bool ShowValueLabels { get { return (m_style & OverlayPluginStyle.ShowValueLabels) != 0; } set { SetStyle(OverlayPluginStyle.ShowValueLabels, value); } }

		[DefaultValue(false)]
		public bool ShowValuesOnLeft { get { return (m_style & OverlayPluginStyle.ShowValuesOnLeft) != 0; } set { SetStyle(OverlayPluginStyle.ShowValuesOnLeft, value); } }

		[DefaultValue(false)]
		public bool ShowValuesOnRight { get { return (m_style & OverlayPluginStyle.ShowValuesOnRight) != 0; } set { SetStyle(OverlayPluginStyle.ShowValuesOnRight, value); } }


		/// <summary>
		/// Raw flag word, kept out of XML and the designer; the bool properties expose its
		/// individual bits.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OverlayPluginStyle Style { get { return m_style; } set { m_style = value; } }


		/// <summary>
		/// Counts bars leftward from the right edge. With Right 200, pt.X 180 and TotalBarSize 8,
		/// the result is (199 − 180) / 8 = 2. A non-Box pane, a zero bar size or an index at or
		/// beyond MaxBars returns 0.
		/// </summary>
		public virtual int GetBarFromPoint(Point pt, Rectangle rcBounds)
		{
			if (m_paneType == ChartPaneType.Box && HasBars)
			{
				int nTotalBarSize = TotalBarSize;
				if (nTotalBarSize > 0)
				{
					int nBar = (rcBounds.Right - 1 - pt.X) / nTotalBarSize;
					if (nBar < MaxBars)
						return nBar;
				}
			}
			return 0;
		}


		/// <summary>
		/// Builds a ticker-only apply-to name followed by LegendSeparator; the result is empty for
		/// a null instance or an empty name.
		/// </summary>
		public string BuildApplyToName(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			string sName;
			if (instance != null)
			{
				string s;
				sName = instance.GetApplyToName(displayInfo, false, false, true, out s);
				if (sName != String.Empty)
					sName += LegendSeparator;
			}
			else
				sName = String.Empty;
			return sName;
		}

		/// <summary>
		/// Without an instance, the name is empty and the status reports not initialized.
		/// </summary>
		public string BuildApplyToSections(OverlayInstance instance, IDisplayInfo displayInfo, bool bForce, bool bResolveLink, bool bTickerOnly, out string sStatus)
		{
			string sName;
			if (instance != null)
				sName = instance.GetApplyToName(displayInfo, bForce, bResolveLink, bTickerOnly, out sStatus);
			else
			{
				sName = String.Empty;
				sStatus = OverlayInstance.sNotInitialized;
			}
			return sName;
		}


		/// <summary>
		/// A non-empty ShortName takes priority over the generated legend.
		/// </summary>
		public virtual string GetCaption(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			if (m_sShortName != String.Empty)
				return m_sShortName;

			return GetLegend(instance, displayInfo);
		}


		/// <summary>
		/// Level and wrap arguments are ignored; overlays have a single text.
		/// </summary>
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return GetText();
		}


		/// <summary>
		/// Hook for subclasses that keep per-bar state; the base does nothing.
		/// </summary>
		public virtual void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
		{
			// no implementation
		}


		/// <summary>
		/// Hook called when bars change; the base does nothing.
		/// </summary>
		public virtual void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
			// no implementation
		}
	}
}
