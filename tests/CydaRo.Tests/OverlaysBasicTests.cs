using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using A;
using CydaRo.Client.Charting;
using CydaRo.Client.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>Bars a test gives: rows of open, high, low, close and volume, the newest first.</summary>
	public sealed class GivenBars : Bars
	{
		readonly double[][] rows;

		public GivenBars(params double[][] rows) : base(false) { this.rows = rows; }

		public override bool ProcessRequest(BarRequest request) { return false; }
		public override int BarsFilled { get { return rows.Length; } }
		public override int ValueSize(BarValue barValue) { return rows.Length; }
		public override double Open(int nBar) { return rows[nBar][0]; }
		public override double High(int nBar) { return rows[nBar][1]; }
		public override double Low(int nBar) { return rows[nBar][2]; }
		public override double Close(int nBar) { return rows[nBar][3]; }
		public override double Volume(int nBar) { return rows[nBar].Length > 4 ? rows[nBar][4] : 0; }
	}

	/// <summary>A value a test puts in an overlay's value slot; the chart is asked to compute it bar for bar.</summary>
	public sealed class GivenValue : ValuePlugin
	{
		public static readonly PluginItem Given = new PluginItem(typeof(GivenValue), PluginType.Value, "Given", 0x2100000008000003L);

		public GivenValue(long lStyle) { InstanceStyle = lStyle; }

		public override PluginItem Item { get { return Given; } }
		public override Type SeriesType { get { return null; } }
		public override void GetUsage(Usage usage) { }
		public override bool Evaluate(Evaluation evaluation) { return false; }
	}

	/// <summary>What a chart shows an overlay: one set of bars and the values its plug-ins computed, bar for bar.</summary>
	public sealed class GivenDisplay : IDisplayInfo
	{
		public IBars TheBars;
		public ISeries[] TheValues = new ISeries[0];

		public IBars Bars(int nBarsIndex) { return TheBars; }
		public ISeries Values(int nValuesIndex) { return nValuesIndex < TheValues.Length ? TheValues[nValuesIndex] : null; }
		public Color ColorValue(int nValuesIndex, int nBar) { return ((ColorSeries)TheValues[nValuesIndex])[nBar]; }
		public int MapBarToTimeBar(IBars bars, int nBar, int nLastTimeBar) { return nBar; }
		public bool MapTimeBarRangeToBars(int nBarsIndex, ref int nTimeBar, ref int nMaxTimeBar, out int nBar, out int nMaxBar)
		{
			nBar = nTimeBar;
			nMaxBar = nMaxTimeBar;
			return true;
		}
		public string BarsName(int nBarsIndex, bool bResolveLink, bool bTickerOnly, out string sStatus) { sStatus = string.Empty; return "XYZ"; }
		public Interval ResolveInterval(Interval interval, IDataLink intervalLink) { return interval; }
		public int BarsCount { get { return 1; } }
		public int TotalBars { get { return TheBars.BarsFilled; } }
		public object ClientObject { get; set; }
		public IDataSourceSink DataSourceSink { get; set; }
		public IDataLink DataLink { get; set; }
		public Evaluation Evaluation { get; set; }
		public int ExtraBars { get; set; }
		public int ScrollBars { get; set; }
		public int ValuesCount { get; set; }
		public bool IsRequestPending { get { return false; } }
		public void AbortRequest() { }
		public int BarIndexForTime(DateTime tim) { throw new NotSupportedException(); }
		public int BarIndexForTime(int nBarsIndex, DateTime tim) { throw new NotSupportedException(); }
		public DateTime BarsTime(int nBarsIndex, int nBar) { throw new NotSupportedException(); }
		public int FindBarsIndex(ISymbol symbol, Interval interval) { throw new NotSupportedException(); }
		public IFundamentals Fundamentals(int nFundamentalsIndex) { return null; }
		public bool IsDataAvailable(Usage usage) { return true; }
		public DateTime MappedTime(int nBar) { throw new NotSupportedException(); }
		public DateTime MappedTime(int nBarsIndex, int nBar) { throw new NotSupportedException(); }
		public IQuotes Quotes(int nQuotesIndex) { return null; }
		public void RefreshValues() { }
		public void RestoreBarReferences() { }
		public void SaveBarReferences(int nBar) { }
		public void Scroll(BarScroll barScroll) { }
		public void ScrollValues(int nDataIndex, int nValuesIndex, Type resultType, IValuePlugin values, int nTotalBars, BarScroll barScroll, int nNewBars) { }
		public bool SetBars(Usage usage, BarScroll barScroll) { return true; }
		public bool UpdateTimeMap(DateTime timStart) { return false; }
		public string Updated = string.Empty;
		public void UpdateValues(int nDataIndex, int nValuesIndex, Type resultType, IValuePlugin values, int nTotalBars, int nChangedBars)
		{
			Updated += nValuesIndex + ":" + resultType.Name + " ";
		}
		public void Dispose() { }
	}

	/// <summary>
	/// The overlay and chart style plug-ins of GALNENIA.Overlays.Basic as the client's plug-in manager loads them, drawn in a
	/// pane of the client's chart with values and bars a test gives (no value plug-in of the repository makes colors or
	/// numbers, so the styles and overlays are put together here as a chart would get them, with their lists filled).
	/// </summary>
	[Collection("Client")]
	public class OverlaysBasicTests : IDisposable
	{
		const int Width = 60, Height = 101;
		readonly TestHost host;
		readonly GivenDisplay display = new GivenDisplay();
		readonly Bitmap bitmap = new Bitmap(Width, Height);
		readonly ChartPane pane = new ChartPane(null, ChartPaneType.Chart);
		readonly OverlayDraw draw = new OverlayDraw();

		public OverlaysBasicTests(ClientFixture fixture)
		{
			host = new TestHost(fixture.Folder);
			BasicValuesTests.Start(host);
			pane.XAxis = new TimeBarAxis { Style = new TimeBarAxisStyle(), BarScale = 2, BarPad = 1 };
			pane.YAxis = new ValueAxis();
			((OverlayArea)pane.OverlayArea).Bounds = new Rectangle(0, 0, Width, Height);
			pane.Bounds = pane.OverlayArea.Bounds;
			draw.Graphics = Graphics.FromImage(bitmap);
			draw.Graphics.Clear(Color.White);
			draw.ClipBounds = pane.Bounds;
			draw.DrawAll = true;
			draw.Pane = pane;
			draw.DisplayInfo = display;
		}

		public void Dispose()
		{
			draw.Graphics.Dispose();
			bitmap.Dispose();
			BasicValuesTests.Stop();
			Assert.Empty(host.Errors);
		}

		static T Style<T>(PluginItem item) where T : Plugin
		{
			T style = (T)PSReflection.CreateInstance(item.Type);
			Set(style, "ChildPlugins", new PluginList((IPluginListParent)style));
			return style;
		}

		static ChartFillPlugin Fill(FillType type) { ChartFillPlugin fill = Style<ChartFillPlugin>(PluginItems.ChartFill); fill.FillType = type; return fill; }
		static ChartPointPlugin Point() { ChartPointPlugin point = Style<ChartPointPlugin>(PluginItems.ChartPoint); point.PointFill = PointFill.Solid; return point; }
		static ChartLinePlugin Line() { ChartLinePlugin line = Style<ChartLinePlugin>(PluginItems.ChartLine); line.Thickness = 1; return line; }

		static void Set(object o, string sProperty, object value) { o.GetType().GetProperty(sProperty).SetValue(o, value); }

		/// <summary>An overlay of the plug-in manager's overlay slot, its list holding the styles given, in a chart pane.</summary>
		static OverlayPlugin Overlay(string sName, params Plugin[] styles)
		{
			PluginItem item = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, sName);
			OverlayPlugin overlay = (OverlayPlugin)PSReflection.CreateInstance(item.Type);
			Type listType = item.Type.Assembly.GetTypes().FirstOrDefault(t => t.Name == item.Type.Name + "PluginList") ?? typeof(PluginList);
			PluginList list = (PluginList)Activator.CreateInstance(listType, overlay);
			for (int i = 0; i < styles.Length; i++)
				if (styles[i] != null)
					list[i] = styles[i];
			Set(overlay, "ChildPlugins", list);
			overlay.DataLinkRefList = new DataLinkRefList(overlay);
			overlay.PaneType = ChartPaneType.Chart;
			return overlay;
		}

		static BoolSeries Conditions(params bool[] values) { return Fill(new BoolSeries(values.Length), values); }
		internal static DoubleSeries Numbers(params double[] values) { return Fill(new DoubleSeries(values.Length), values); }
		static ColorSeries Colors(Color color, int n) { return Fill(new ColorSeries(n), Enumerable.Repeat(color, n).ToArray()); }

		static S Fill<S, T>(S series, T[] values) where S : Series<T>
		{
			for (int i = 0; i < values.Length; i++)
				series[i] = values[i];
			series.Filled = values.Length;
			return series;
		}

		/// <summary>The overlay's instance in the pane, over the bars given with the values given, the value axis from min to max.</summary>
		OverlayInstance Show(OverlayPlugin overlay, double dMin, double dMax, params ISeries[] values)
		{
			OverlayInstance instance = (OverlayInstance)overlay.CreateData();
			instance.DataIndex = 0;
			instance.ValuesIndex = 0;
			display.TheValues = values;
			if (display.TheBars == null)
				display.TheBars = new GivenBars(Enumerable.Range(0, values.Length == 0 ? 0 : values[0].Filled).Select(i => new double[4]).ToArray());
			((ValueAxis)pane.YAxis).UpdateRange(dMin, dMax);
			draw.Instance = instance;
			draw.Bar = 0;
			draw.MaxBar = display.TheBars.BarsFilled;
			((ValueAxis)pane.YAxis).CalcValue(draw);
			overlay.BeginDraw(draw, instance);
			return instance;
		}

		/// <summary>Pixels of the bar's column (the newest bar is at the right) that are not white, from the top.</summary>
		int[] Painted(int nBar, int nColumn = 2)
		{
			int x = Width - 6 * (nBar + 1) + nColumn;
			return Enumerable.Range(0, Height).Where(y => bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb()).ToArray();
		}

		static int[] Span(int nFirst, int nLast) { return Enumerable.Range(nFirst, nLast - nFirst + 1).ToArray(); }

		[Fact]
		public void TheProviderListsItsStylesAndOverlaysInTheirSlots()
		{
			Assert.Equal("GALNENIA.Overlays.Basic.Charting.ChartFill", PluginItems.ChartFill.Type.FullName);
			Assert.Equal("GALNENIA.Overlays.Basic.Charting.ChartLine", PluginItems.ChartLine.Type.FullName);
			Assert.Equal("GALNENIA.Overlays.Basic.Charting.ChartPoint", PluginItems.ChartPoint.Type.FullName);
			string[] overlays = { PluginNames.AreaFillOverlay, PluginNames.BarOverlay, PluginNames.CandlestickOverlay, PluginNames.ConditionOverlay,
				PluginNames.ConditionFillOverlay, PluginNames.HistogramOverlay, PluginNames.LineOverlay, PluginNames.PointLineOverlay,
				PluginNames.RangeFillOverlay, PluginNames.TextOverlay, PluginNames.ThresholdFillOverlay, PluginNames.ValueGaugeOverlay };
			foreach (string name in overlays)
				Assert.Equal("GALNENIA.Overlays.Basic", PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, name).Type.Assembly.GetName().Name);
		}

		[Fact]
		public void PriceBarsSpanTheirBarsAndSizeTheAxisToThem()
		{
			display.TheBars = new GivenBars(new[] { 40.0, 60, 20, 50 }, new[] { 50.0, 70, 30, 40 });
			OverlayPlugin bar = Overlay(PluginNames.BarOverlay);
			Show(bar, 0, 100, Colors(Color.Black, 2));
			bar.Draw(draw);
			Assert.Equal(Span(40, 81), Painted(0));
			Assert.Equal(Span(30, 71), Painted(1));

			draw.Graphics.Clear(Color.White);
			OverlayPlugin candle = Overlay(PluginNames.CandlestickOverlay);
			Show(candle, 0, 100, Colors(Color.Green, 2), null, null, Colors(Color.Black, 2));
			candle.Draw(draw);
			Assert.Equal(Span(50, 60), Painted(0, 0));
			Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(Width - 6, 55).ToArgb());

			OverlaySize size = new OverlaySize(0, 2, Width, Height);
			candle.RangeType = OverlayRange.EntireSeries;
			Assert.True(candle.GetOverlaySize(size, draw));
			Assert.Equal(20, size.GetScale(ChartAxisType.Y).MinRange);
			Assert.Equal(70, size.GetScale(ChartAxisType.Y).MaxRange);
		}

		[Fact]
		public void LinesPointsAndHistogramsFollowTheirValues()
		{
			OverlayPlugin line = Overlay(PluginNames.LineOverlay, null, Line());
			Show(line, 0, 100, Numbers(50, 50, 50), Colors(Color.Blue, 3));
			line.Draw(draw);
			Assert.Equal(new[] { 50 }, Painted(1));

			OverlaySize size = new OverlaySize(0, 3, Width, Height);
			line.RangeType = OverlayRange.EntireSeries;
			Assert.True(line.GetOverlaySize(size, draw));
			Assert.Equal(50, size.GetScale(ChartAxisType.Y).MinRange);

			draw.Graphics.Clear(Color.White);
			OverlayPlugin points = Overlay(PluginNames.PointLineOverlay, null, Point(), Line());
			Show(points, 0, 100, Numbers(50, 40, 30), Colors(Color.Blue, 3));
			points.Draw(draw);
			Assert.Equal(Span(48, 52), Painted(0));
			Assert.Equal(Span(68, 72), Painted(2));

			draw.Graphics.Clear(Color.White);
			OverlayPlugin histogram = Overlay(PluginNames.HistogramOverlay, null, Fill(FillType.Solid));
			((IHistogramOverlay)histogram).ZeroBased = true;
			Show(histogram, -50, 50, Numbers(20, -20, 0), Colors(Color.Blue, 3));
			histogram.Draw(draw);
			Assert.Equal(Span(30, 50), Painted(0));
			Assert.Equal(Span(50, 70), Painted(1));
		}

		[Fact]
		public void FillsFillBetweenTheirValues()
		{
			OverlayPlugin area = Overlay(PluginNames.AreaFillOverlay, null, Fill(FillType.Solid), Line());
			Show(area, 0, 100, Numbers(50, 40, 30), Colors(Color.Blue, 3));
			area.Draw(draw);
			Assert.Equal(Span(50, 100), Painted(0));

			draw.Graphics.Clear(Color.White);
			OverlayPlugin range = Overlay(PluginNames.RangeFillOverlay, null, null, Fill(FillType.Solid), Line(), Line());
			Show(range, 0, 100, Numbers(60, 60, 60), Numbers(20, 30, 40), Colors(Color.Blue, 3));
			range.Draw(draw);
			Assert.Equal(Span(40, 79), Painted(0));
			Assert.Equal(Span(40, 60), Painted(2));

			draw.Graphics.Clear(Color.White);
			OverlayPlugin threshold = Overlay(PluginNames.ThresholdFillOverlay, null, null, null, Line(), Fill(FillType.Solid), Fill(FillType.Solid), Line(), Line());
			Show(threshold, 0, 100, Numbers(80, 50, 20), Numbers(70, 70, 70), Numbers(30, 30, 30), Colors(Color.Black, 3),
				Colors(Color.Green, 3), null, Colors(Color.Red, 3));
			threshold.Draw(draw);
			Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(Width - 4, 25).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(Width - 16, 75).ToArgb());

			draw.Graphics.Clear(Color.White);
			OverlayPlugin condition = Overlay(PluginNames.ConditionFillOverlay, null, Fill(FillType.Solid), Line());
			Show(condition, 0, 100, Conditions(true, false, true), Colors(Color.Blue, 3));
			condition.Draw(draw);
			Assert.Equal(Span(0, 100), Painted(0));
			Assert.Empty(Painted(1));
		}

		[Fact]
		public void ConditionGaugeAndTextBoxMarkTheirBars()
		{
			OverlayPlugin condition = Overlay(PluginNames.ConditionOverlay, null, Point());
			((IConditionOverlay)condition).ShowLevelType = ShowLevelType.AtLevel;
			Show(condition, 0, 100, Conditions(false, true, false), Colors(Color.Blue, 3), null, Numbers(30, 30, 30));
			condition.Draw(draw);
			Assert.Empty(Painted(0));
			Assert.Equal(Span(68, 72), Painted(1));

			draw.Graphics.Clear(Color.White);
			OverlayPlugin gauge = Overlay(PluginNames.ValueGaugeOverlay);
			pane.OverlayArea.StackedValues = 1;
			pane.OverlayArea.StackedValueY = 10;
			Show(gauge, 0, 100, Numbers(10, 20, 30), Fill(new ColorSeries(3), new[] { Color.Red, Color.Red, Color.Blue }));
			Assert.True(gauge.GetOverlaySize(new OverlaySize(0, 3, Width, Height), draw));
			gauge.Draw(draw);
			Assert.Equal(Span(91, 100), Painted(0));
			Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(Width - 4, 95).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(Width - 16, 95).ToArgb());

			OverlayPlugin text = Overlay(PluginNames.TextOverlay);
			text.PaneType = ChartPaneType.Box;
			OverlayInstance instance = Show(text, 0, 100);
			instance.Data = instance.CreateData();
			Set(instance.Data, "Text", "42.50");
			Set(instance.Data, "BackColor", Color.Yellow);
			Set(instance.Data, "TextColor", Color.Black);
			draw.Font = SystemFonts.DefaultFont;
			text.Draw(draw);
			Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
			Assert.Contains(Enumerable.Range(0, Width), x => bitmap.GetPixel(x, 45).GetBrightness() < 0.5);
		}

		[Fact]
		public void HitTestingPicksTheOverlayUnderTheMouse()
		{
			OverlayPlugin line = Overlay(PluginNames.LineOverlay, null, Line());
			Show(line, 0, 100, Numbers(50, 50, 50), Colors(Color.Blue, 3));
			Assert.Equal(HitTestMatch.Exact, line.HitTest(draw, new Point(Width - 10, 50)));
			Assert.Equal(HitTestMatch.None, line.HitTest(draw, new Point(Width - 10, 20)));

			display.TheBars = new GivenBars(new[] { 40.0, 60, 20, 50 });
			OverlayPlugin candle = Overlay(PluginNames.CandlestickOverlay);
			Show(candle, 0, 100, Colors(Color.Green, 1), null, null, Colors(Color.Black, 1));
			Assert.Equal(HitTestMatch.Exact, candle.HitTest(draw, new Point(Width - 6, 55)));
			Assert.Equal(HitTestMatch.None, candle.HitTest(draw, new Point(Width - 6, 90)));
		}

		[Fact]
		public void AThresholdFillIsHitOnlyBetweenItsValueAndItsThreshold()
		{
			OverlayPlugin threshold = Overlay(PluginNames.ThresholdFillOverlay, null, null, null, Line(), Fill(FillType.Solid), Fill(FillType.Solid), Line(), Line());
			Show(threshold, 0, 100, Numbers(75, 45, 45), Numbers(70, 70, 70), Numbers(30, 30, 30), Colors(Color.Black, 3),
				Colors(Color.Green, 3), null, Colors(Color.Red, 3));
			Assert.Equal(HitTestMatch.Exact, threshold.HitTest(draw, new Point(Width - 4, 27)));
			Assert.Equal(HitTestMatch.None, threshold.HitTest(draw, new Point(Width - 6, 18)));
		}

		[Fact]
		public void AnEmptySeriesDrawsNothingAndValuesWithoutNumbersLeaveTheRangeOpen()
		{
			OverlayPlugin area = Overlay(PluginNames.AreaFillOverlay, null, Fill(FillType.Solid), Line());
			display.TheBars = new GivenBars(new double[4], new double[4]);
			Show(area, 0, 100, Numbers(), Colors(Color.Blue, 2));
			area.Draw(draw);
			Assert.Empty(Painted(0));

			OverlayPlugin histogram = Overlay(PluginNames.HistogramOverlay, null, Fill(FillType.Solid));
			((IHistogramOverlay)histogram).ZeroBased = true;
			histogram.RangeType = OverlayRange.EntireSeries;
			Show(histogram, 0, 100, Numbers(double.NaN, double.NaN), Colors(Color.Blue, 2));
			OverlaySize size = new OverlaySize(0, 2, Width, Height);
			Assert.True(histogram.GetOverlaySize(size, draw));
			Assert.True(double.IsNaN(size.GetScale(ChartAxisType.Y).MinRange));
			Assert.True(double.IsNaN(size.GetScale(ChartAxisType.Y).MaxRange));
		}

		[Fact]
		public void SettingsPagesEditTheStylesAndTheOverlays()
		{
			ChartFillPlugin fill = Fill(FillType.Solid);
			PluginPropertyListForm fillForm = (PluginPropertyListForm)fill.CreateForm();
			fillForm.Plugin = fill;
			fillForm.UpdateData(false);
			EnumPropertyItem<FillType> type = (EnumPropertyItem<FillType>)fillForm.GetItem(0);
			Assert.Equal(FillType.Solid, type.Value);
			type.Value = FillType.Hatched;
			fillForm.UpdateData(true);
			Assert.Equal(FillType.Hatched, fill.FillType);

			OverlayPlugin area = Overlay(PluginNames.AreaFillOverlay, null, fill, Line());
			PluginUserControl form = (PluginUserControl)area.CreateForm();
			form.Plugin = area;
			form.UpdateData(false);
			PluginPropertyListForm page = form.Controls.OfType<TabControl>().Single().TabPages[0].Controls.OfType<PluginPropertyListForm>().Single();
			CheckboxPropertyItem showEdge = (CheckboxPropertyItem)page.GetItem(2);
			Assert.False(showEdge.Check);
			showEdge.Check = true;
			form.UpdateData(true);
			Assert.True(((IAreaFillOverlay)area).ShowEdge);
		}

		[Fact]
		public void UpdatedBarsAskTheChartForEachSourceInItsValueSlot()
		{
			const long Numbers = 0x2100000000000003L, Conditions = 0x08000000L;
			string Updated(OverlayPlugin overlay, long lStyle, params int[] sources)
			{
				foreach (int nSource in sources)
					((IPluginListParent)overlay).ChildPlugins[nSource] = new GivenValue(lStyle);
				OverlayInstance instance = (OverlayInstance)overlay.CreateData();
				instance.DataIndex = 0;
				instance.ValuesIndex = 10;
				display.Updated = string.Empty;
				overlay.UpdateBars(instance, display, 1);
				return display.Updated.Trim();
			}
			Assert.Equal("10:DoubleSeries", Updated(Overlay(PluginNames.LineOverlay, null, Line()), Numbers, 0));
			Assert.Equal("10:DoubleSeries", Updated(Overlay(PluginNames.PointLineOverlay, null, Point(), Line()), Numbers, 0));
			Assert.Equal("10:DoubleSeries", Updated(Overlay(PluginNames.HistogramOverlay, null, Fill(FillType.Solid)), Numbers, 0));
			Assert.Equal("10:DoubleSeries", Updated(Overlay(PluginNames.AreaFillOverlay, null, Fill(FillType.Solid), Line()), Numbers, 0));
			Assert.Equal("10:DoubleSeries 11:DoubleSeries",
				Updated(Overlay(PluginNames.RangeFillOverlay, null, null, Fill(FillType.Solid), Line(), Line()), Numbers, 0, 1));
			Assert.Equal("10:DoubleSeries 11:DoubleSeries 12:DoubleSeries", Updated(Overlay(PluginNames.ThresholdFillOverlay, null, null, null,
				Line(), Fill(FillType.Solid), Fill(FillType.Solid), Line(), Line()), Numbers, 0, 1, 2));
			Assert.Equal("10:DoubleSeries", Updated(Overlay(PluginNames.ValueGaugeOverlay), Numbers, 0));
			Assert.Equal("10:BoolSeries", Updated(Overlay(PluginNames.ConditionOverlay, null, Point()), Conditions, 0));
			Assert.Equal("10:BoolSeries", Updated(Overlay(PluginNames.ConditionFillOverlay, null, Fill(FillType.Solid), Line()), Conditions, 0));
		}
	}
}
