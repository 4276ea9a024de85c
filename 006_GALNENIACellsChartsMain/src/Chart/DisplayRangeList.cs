using System.Collections.Generic;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The displays of a chart, one for the symbol of each of its pages, and the bar its drawing starts from.
	/// </summary>
	internal class DisplayRangeList
	{
		private readonly List<ChartSymbolDisplay> m_ranges = new List<ChartSymbolDisplay>();
		private ChartSymbolDisplay m_current;
		private int m_nStart;

		public void Initialize(ChartCell owner, IDataLink dataLink, IDataSourceSink sink)
		{
			foreach (ChartSymbolDisplay range in m_ranges)
				range.Dispose();
			m_ranges.Clear();
			m_current = null;
			if (owner == null)
				return;
			foreach (ChartSymbolPage page in owner.ChartSymbolPages)
				m_ranges.Add(new ChartSymbolDisplay(page.ChartSymbol, dataLink, sink));
		}

		public int GetIndex(ChartSymbol symbol, int nDefault)
		{
			int nIndex = m_ranges.FindIndex(delegate(ChartSymbolDisplay range) { return range.Symbol == symbol; });
			return (nIndex >= 0) ? nIndex : nDefault;
		}

		public ChartSymbolDisplay this[int nIndex]
		{
			get { return m_ranges[nIndex]; }
		}

		public ChartSymbolDisplay CurrentRange
		{
			get { return m_current; }
			set { m_current = value; }
		}

		public int Start
		{
			get { return m_nStart; }
			set { m_nStart = value; }
		}
	}
}
