using System;
using System.Collections.Generic;
using System.Drawing;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using A;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The client's data engine behind a chart or a row: the bars of each usage source, a time map across them and the value series computed from them.
	/// </summary>
	public sealed class DisplayInfo : DisposableObject, IDisplayInfo
	{
		private bool m_bHistoricalBars;
		private bool m_bAnalyzing;
		private object m_clientObject;
		private IDataSourceSink m_dataSourceSink;
		private IDataLink m_dataLink;
		private Evaluation m_evaluation;
		private int m_nExtraBars;
		private int m_nScrollBars;
		private List<IBars> m_bars = new List<IBars>();
		private IBarReference[] m_barReferences;
		private ISeries[] m_values = new ISeries[0];
		// Times of all bar sets, newest first; null while there is only one bar set, whose bars are then the time bars.
		private DateTimeSeries m_timeMap;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="bRealTimeSession">Whether a real-time or historical session.</param>
		/// <param name="bHistoricalBars">Whether to request bars of its own (history bars) rather than the provider's shared bars.</param>
		/// <param name="bAnalyzing">Whether only the bars the analysis needs are requested.</param>
		public DisplayInfo(bool bRealTimeSession, bool bHistoricalBars, bool bAnalyzing)
		{
			m_evaluation = new Evaluation(bRealTimeSession);
			m_bHistoricalBars = bHistoricalBars;
			m_bAnalyzing = bAnalyzing;
		}

		protected override bool PerformDisposeOperation()
		{
			bool bRet = base.PerformDisposeOperation();
			if (bRet)
			{
				foreach (IBars bars in m_bars)
				{
					if (bars != null)
						ReleaseBars(bars);
				}
				m_bars = new List<IBars>();
				m_barReferences = null;
				ValuesCount = 0;
				SetTimeMap(null);
				m_clientObject = null;
				m_dataSourceSink = null;
			}
			return bRet;
		}

		#region IProviderChildClient Members

		public object ClientObject
		{
			get { return m_clientObject; }
			set { m_clientObject = value; }
		}

		public IDataSourceSink DataSourceSink
		{
			get { return m_dataSourceSink; }
			set { m_dataSourceSink = value; }
		}

		#endregion

		#region Bars

		public bool SetBars(Usage usage, BarScroll barScroll)
		{
			List<IBars> oldBars = m_bars;
			List<IBars> newBars = new List<IBars>();
			try
			{
				IDataSourcePlugin provider = DataSource;
				if (usage != null && provider != null)
				{
					PSList<SourceUsage> sources = usage.Sources;
					int nCount = sources.Count;
					for (int i = 0; i < nCount; i++)
					{
						SourceUsage source = sources[i];
						newBars.Add(RequestBars(provider, oldBars, source.Symbol, GetSourceInterval(usage, source),
							GetRequestBars(usage, source), barScroll));
					}
				}
			}
			finally
			{
				foreach (IBars bars in oldBars)
				{
					if (bars != null && !newBars.Contains(bars))
						ReleaseBars(bars);
				}
				m_bars = newBars;
				m_barReferences = null;
				IBars mainBars = MainBars;
				m_evaluation.Bars = mainBars;
				m_evaluation.Symbol = mainBars != null ? mainBars.Symbol : null;
				UpdateTimeMap(DateTime.MinValue);
			}
			return MainBars != null;
		}

		private IBars RequestBars(IDataSourcePlugin provider, List<IBars> oldBars, ISymbol symbol, Interval interval,
			int nTotalBars, BarScroll barScroll)
		{
			if (symbol == null || interval.IsEmpty)
				return null;
			if (!m_bHistoricalBars)
				return provider.CreateBars(this, symbol, interval, nTotalBars);
			foreach (IBars bars in oldBars)
			{
				if (bars != null && Object.ReferenceEquals(bars.Provider, provider) && IsBars(bars, symbol, interval)
					&& bars.TotalBars >= nTotalBars)
					return bars;
			}
			return provider.CreateHistoryBars(this, symbol, interval, nTotalBars, barScroll);
		}

		private int GetRequestBars(Usage usage, SourceUsage source)
		{
			int nBars = Math.Max(source.RequestBars, source.MaxBars);
			if (!m_bAnalyzing)
			{
				nBars = Math.Max(nBars, source.MaxBars + usage.VisibleBars);
				if (m_nExtraBars > 0)
					nBars += m_nExtraBars;
			}
			return nBars;
		}

		private void ReleaseBars(IBars bars)
		{
			IProviderPlugin provider = bars.Provider;
			if (provider != null)
				provider.RemoveChild(this, bars);
		}

		public void AbortRequest()
		{
			foreach (IBars bars in m_bars)
			{
				if (bars != null)
					bars.AbortRequest();
			}
		}

		public IBars Bars(int nBarsIndex)
		{
			if (nBarsIndex >= 0 && nBarsIndex < m_bars.Count)
				return m_bars[nBarsIndex];
			return null;
		}

		public int BarsCount
		{
			get { return m_bars.Count; }
		}

		public string BarsName(int nBarsIndex, bool bResolveLink, bool bTickerOnly, out string sStatus)
		{
			IBars bars = Bars(nBarsIndex);
			if (bars == null)
			{
				sStatus = DataSource == null ? IH.sDataNotAvailable : IH.sNoSymbol;
				return String.Empty;
			}

			Exception exception = bars.Exception;
			if (exception != null)
				sStatus = exception.Message;
			else if (bars.IsRequestPending)
				sStatus = IH.sWaitingForData;
			else if (bars.BarsFilled == 0)
				sStatus = IH.sNoBars;
			else
				sStatus = String.Empty;

			ISymbol symbol = bars.Symbol;
			if (symbol == null)
				return String.Empty;
			if (!bTickerOnly && !bResolveLink && m_dataLink != null)
			{
				ISymbol linkSymbol = m_dataLink.GetSymbol(SDK.Links.DataLink.DefaultIndex, true);
				if (linkSymbol != null && linkSymbol.CompareTo(symbol) == 0)
					return m_dataLink.GetSymbolName(SDK.Links.DataLink.DefaultIndex);
			}
			return symbol.Ticker;
		}

		public DateTime BarsTime(int nBarsIndex, int nBar)
		{
			IBars bars = Bars(nBarsIndex);
			if (bars == null || nBar < 0)
				return DateTime.MinValue;
			try
			{
				bars.EnterLock();
				if (nBar < bars.ValueSize(BarValue.DateTime))
					return bars.DateTime(nBar);
			}
			finally
			{
				bars.ExitLock();
			}
			return DateTime.MinValue;
		}

		public int BarIndexForTime(int nBarsIndex, DateTime tim)
		{
			IBars bars = Bars(nBarsIndex);
			if (bars == null)
				return Int32.MinValue;
			try
			{
				bars.EnterLock();
				return bars.BarIndexForTime(tim);
			}
			finally
			{
				bars.ExitLock();
			}
		}

		public int FindBarsIndex(ISymbol symbol, Interval interval)
		{
			int nCount = m_bars.Count;
			for (int i = 0; i < nCount; i++)
			{
				IBars bars = m_bars[i];
				if (bars != null && IsBars(bars, symbol, interval))
					return i;
			}
			return -1;
		}

		public IFundamentals Fundamentals(int nFundamentalsIndex)
		{
			IBars bars = Bars(nFundamentalsIndex);
			return bars != null ? bars.Fundamentals : null;
		}

		public IQuotes Quotes(int nQuotesIndex)
		{
			IBars bars = Bars(nQuotesIndex);
			return bars != null ? bars.Quotes : null;
		}

		public bool IsDataAvailable(Usage usage)
		{
			if (usage == null)
				return false;
			PSList<SourceUsage> sources = usage.Sources;
			int nCount = sources.Count;
			for (int i = 0; i < nCount; i++)
			{
				SourceUsage source = sources[i];
				if (source.Style == UsageStyle.None)
					continue;
				IBars bars = Bars(FindBarsIndex(source.Symbol, GetSourceInterval(usage, source)));
				if (bars == null)
					return false;
				if ((source.Style & ~UsageStyle.Quotes) != UsageStyle.None && bars.BarsFilled == 0)
					return false;
				if (source.IsStyle(UsageStyle.Quotes) && bars.Quotes == null)
					return false;
			}
			return true;
		}

		public bool IsRequestPending
		{
			get
			{
				foreach (IBars bars in m_bars)
				{
					if (bars != null && bars.IsRequestPending)
						return true;
				}
				return false;
			}
		}

		public void Scroll(BarScroll barScroll)
		{
			foreach (IBars bars in m_bars)
			{
				IDataSourcePlugin provider = bars != null ? bars.Provider as IDataSourcePlugin : null;
				if (provider != null)
					provider.ScrollBars(bars, barScroll, m_nScrollBars);
			}
		}

		public void SaveBarReferences(int nBar)
		{
			int nCount = m_bars.Count;
			IBarReference[] references = new IBarReference[nCount];
			for (int i = 0; i < nCount; i++)
			{
				IBars bars = m_bars[i];
				if (bars == null)
					continue;
				try
				{
					bars.EnterLock();
					int nFilled = bars.ValueSize(BarValue.DateTime);
					int nBarsBar = BarForTimeBar(bars, nFilled, nBar);
					if (nBarsBar < nFilled)
						references[i] = bars.BarReference(nBarsBar);
				}
				finally
				{
					bars.ExitLock();
				}
			}
			m_barReferences = references;
		}

		public void RestoreBarReferences()
		{
			IBarReference[] references = m_barReferences;
			m_barReferences = null;
			if (references == null)
				return;
			int nCount = Math.Min(references.Length, m_bars.Count);
			for (int i = 0; i < nCount; i++)
			{
				IBars bars = m_bars[i];
				IDataSourcePlugin provider = bars != null ? bars.Provider as IDataSourcePlugin : null;
				if (provider != null && references[i] != null)
					provider.MoveBarsToReference(bars, references[i]);
			}
		}

		public Interval ResolveInterval(Interval interval, IDataLink intervalLink)
		{
			if (intervalLink != null && intervalLink != SDK.Links.DataLink.Default)
				return intervalLink.GetInterval(SDK.Links.DataLink.DefaultIndex, true);
			if (interval.IsEmpty && m_dataLink != null)
				return m_dataLink.GetInterval(SDK.Links.DataLink.DefaultIndex, true);
			return interval;
		}

		#endregion

		#region Time Map

		public int TotalBars
		{
			get
			{
				if (m_timeMap != null)
					return m_timeMap.Filled;
				IBars bars = MainBars;
				return bars != null ? bars.ValueSize(BarValue.DateTime) : 0;
			}
		}

		public bool UpdateTimeMap(DateTime timStart)
		{
			SetTimeMap(BarSetCount > 1 ? BuildTimeMap() : null);
			return MappedTime(0) != timStart;
		}

		public int BarIndexForTime(DateTime tim)
		{
			if (m_timeMap == null)
				return BarIndexForTime(m_bars.IndexOf(MainBars), tim);
			return m_timeMap.FindNearest(tim);
		}

		public DateTime MappedTime(int nBar)
		{
			if (m_timeMap == null)
				return BarsTime(m_bars.IndexOf(MainBars), nBar);
			if (nBar >= 0 && nBar < m_timeMap.Filled)
				return m_timeMap[nBar];
			return DateTime.MinValue;
		}

		public DateTime MappedTime(int nBarsIndex, int nBar)
		{
			DateTime time = MappedTime(nBar);
			IBars bars = Bars(nBarsIndex);
			if (m_timeMap == null || bars == null || time == DateTime.MinValue)
				return time;
			try
			{
				bars.EnterLock();
				int nFilled = bars.ValueSize(BarValue.DateTime);
				int nBarsBar = FirstAtOrBefore(bars.DateTime, nFilled, time);
				if (nBarsBar < nFilled)
					time = bars.DateTime(nBarsBar);
			}
			finally
			{
				bars.ExitLock();
			}
			return time;
		}

		public int MapBarToTimeBar(IBars bars, int nBar, int nLastTimeBar)
		{
			if (m_timeMap == null || bars == null || nBar < 0)
				return nBar;
			try
			{
				bars.EnterLock();
				int nFilled = bars.ValueSize(BarValue.DateTime);
				if (nFilled <= 0)
					return nBar;
				if (nBar >= nFilled)
					return TimeBarForTime(bars.DateTime(nFilled - 1), nLastTimeBar) + nBar - nFilled + 1;
				return TimeBarForTime(bars.DateTime(nBar), nLastTimeBar);
			}
			finally
			{
				bars.ExitLock();
			}
		}

		public bool MapTimeBarRangeToBars(int nBarsIndex, ref int nTimeBar, ref int nMaxTimeBar,
			out int nBar, out int nMaxBar)
		{
			nBar = 0;
			nMaxBar = 0;
			IBars bars = Bars(nBarsIndex);
			if (bars == null)
				return false;
			try
			{
				bars.EnterLock();
				int nFilled = bars.ValueSize(BarValue.DateTime);
				if (nFilled <= 0)
					return false;
				nBar = BarForTimeBar(bars, nFilled, nTimeBar);
				nMaxBar = Math.Max(nBar, BarForTimeBar(bars, nFilled, nMaxTimeBar));
				if (nBar < nFilled)
					nTimeBar = MapBarToTimeBar(bars, nBar, nTimeBar);
			}
			finally
			{
				bars.ExitLock();
			}
			return nBar < nMaxBar;
		}

		// The first bar of bars at or after time bar nTimeBar (nFilled when there is none).
		private int BarForTimeBar(IBars bars, int nFilled, int nTimeBar)
		{
			if (nTimeBar <= 0)
				return 0;
			if (m_timeMap == null)
				return Math.Min(nTimeBar, nFilled);
			if (nTimeBar >= m_timeMap.Filled)
				return nFilled;
			return FirstAtOrBefore(bars.DateTime, nFilled, m_timeMap[nTimeBar]);
		}

		private int TimeBarForTime(DateTime time, int nLastTimeBar)
		{
			int nTimeBars = m_timeMap.Filled;
			if (nLastTimeBar >= 0 && nLastTimeBar < nTimeBars && m_timeMap[nLastTimeBar] == time)
				return nLastTimeBar;
			return FirstAtOrBefore(delegate(int i) { return m_timeMap[i]; }, nTimeBars, time);
		}

		// Times run newest first: the first index whose time is at or before time (nCount when there is none).
		private static int FirstAtOrBefore(Func<int, DateTime> timeAt, int nCount, DateTime time)
		{
			int nLow = 0;
			int nHigh = nCount;
			while (nLow < nHigh)
			{
				int nMid = (nLow + nHigh) / 2;
				if (timeAt(nMid) <= time)
					nHigh = nMid;
				else
					nLow = nMid + 1;
			}
			return nLow;
		}

		private DateTimeSeries BuildTimeMap()
		{
			List<DateTime> times = new List<DateTime>();
			foreach (IBars bars in m_bars)
			{
				if (bars == null)
					continue;
				try
				{
					bars.EnterLock();
					int nFilled = bars.ValueSize(BarValue.DateTime);
					for (int i = 0; i < nFilled; i++)
						times.Add(bars.DateTime(i));
				}
				finally
				{
					bars.ExitLock();
				}
			}
			if (times.Count == 0)
				return null;

			times.Sort(delegate(DateTime x, DateTime y) { return y.CompareTo(x); });
			DateTimeSeries timeMap = new DateTimeSeries(times.Count);
			int nTimeBars = 0;
			DateTime last = DateTime.MinValue;
			foreach (DateTime time in times)
			{
				if (nTimeBars == 0 || time != last)
				{
					timeMap[nTimeBars++] = time;
					last = time;
				}
			}
			timeMap.Filled = nTimeBars;
			return timeMap;
		}

		private void SetTimeMap(DateTimeSeries timeMap)
		{
			DateTimeSeries old = m_timeMap;
			m_timeMap = timeMap;
			if (old != null)
				old.Dispose();
		}

		#endregion

		#region Values

		public void ScrollValues(int nDataIndex, int nValuesIndex, Type resultType, IValuePlugin values,
			int nTotalBars, BarScroll barScroll, int nNewBars)
		{
			IEvaluator source = values as IEvaluator;
			if (source == null || nValuesIndex < 0 || nValuesIndex >= m_values.Length)
				return;
			Evaluation evaluation = m_evaluation;
			try
			{
				evaluation.EnterLock();
				SelectBars(evaluation, nDataIndex);
				ISeries results = m_values[nValuesIndex];
				evaluation.ScrollResults(ref results, resultType, source, nTotalBars, barScroll, nNewBars);
				m_values[nValuesIndex] = results;
			}
			finally
			{
				evaluation.ExitLock();
			}
		}

		public void UpdateValues(int nDataIndex, int nValuesIndex, Type resultType, IValuePlugin values,
			int nTotalBars, int nChangedBars)
		{
			IEvaluator source = values as IEvaluator;
			if (source == null || nValuesIndex < 0 || nValuesIndex >= m_values.Length)
				return;
			Evaluation evaluation = m_evaluation;
			try
			{
				evaluation.EnterLock();
				SelectBars(evaluation, nDataIndex);
				ISeries results = m_values[nValuesIndex];
				evaluation.UpdateResults(ref results, resultType, source, nTotalBars, nChangedBars);
				m_values[nValuesIndex] = results;
			}
			finally
			{
				evaluation.ExitLock();
			}
		}

		private void SelectBars(Evaluation evaluation, int nDataIndex)
		{
			IBars bars = Bars(nDataIndex);
			evaluation.Bars = bars;
			evaluation.Symbol = bars != null ? bars.Symbol : null;
		}

		public void RefreshValues()
		{
			foreach (ISeries series in m_values)
			{
				if (series != null)
					series.LastTime = DateTime.MinValue;
			}
		}

		public ISeries Values(int nValuesIndex)
		{
			if (nValuesIndex >= 0 && nValuesIndex < m_values.Length)
				return m_values[nValuesIndex];
			return null;
		}

		public Color ColorValue(int nValuesIndex, int nBar)
		{
			ColorSeries colors = Values(nValuesIndex) as ColorSeries;
			if (colors == null || nBar < 0)
				return Color.Empty;
			return colors[nBar];
		}

		public int ValuesCount
		{
			get { return m_values.Length; }
			set
			{
				int nCount = Math.Max(value, 0);
				int nOldCount = m_values.Length;
				if (nCount == nOldCount)
					return;
				ISeries[] values = new ISeries[nCount];
				Array.Copy(m_values, values, Math.Min(nCount, nOldCount));
				for (int i = nCount; i < nOldCount; i++)
				{
					if (m_values[i] != null)
						m_values[i].Dispose();
				}
				m_values = values;
			}
		}

		#endregion

		#region Properties

		public IDataLink DataLink
		{
			get { return m_dataLink; }
			set { m_dataLink = value; }
		}

		public Evaluation Evaluation
		{
			get { return m_evaluation; }
			set { m_evaluation = value; }
		}

		public int ExtraBars
		{
			get { return m_nExtraBars; }
			set { m_nExtraBars = value; }
		}

		public int ScrollBars
		{
			get { return m_nScrollBars; }
			set { m_nScrollBars = value; }
		}

		#endregion

		#region Helpers

		private IDataSourcePlugin DataSource
		{
			get
			{
				IProviderObject providerObject = m_dataLink != null ? m_dataLink.DefaultProvider : null;
				return providerObject != null ? providerObject.Provider as IDataSourcePlugin : null;
			}
		}

		// The first bar set; its bars are the time bars while there is no time map.
		private IBars MainBars
		{
			get
			{
				foreach (IBars bars in m_bars)
				{
					if (bars != null)
						return bars;
				}
				return null;
			}
		}

		private int BarSetCount
		{
			get
			{
				int nCount = 0;
				foreach (IBars bars in m_bars)
				{
					if (bars != null)
						nCount++;
				}
				return nCount;
			}
		}

		private static Interval GetSourceInterval(Usage usage, SourceUsage source)
		{
			Interval interval = source.Interval;
			return interval.Units == IntervalUnits.Default ? usage.DefaultInterval : interval;
		}

		private static bool IsBars(IBars bars, ISymbol symbol, Interval interval)
		{
			ISymbol barsSymbol = bars.Symbol;
			return symbol != null && barsSymbol != null && barsSymbol.CompareTo(symbol) == 0
				&& bars.Interval.CompareTo(interval) == 0;
		}

		#endregion
	}
}
