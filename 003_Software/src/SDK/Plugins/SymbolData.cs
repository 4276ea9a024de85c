using System;
using System.Collections.Generic;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The quotes, fundamentals and bars a <see cref="ProviderRequestManager"/> keeps for one symbol.
	/// </summary>
	public class SymbolData
	{
		#region Private Members
		private								ISymbol						m_symbol;
		private								Quotes						m_quotes;
		private								Fundamentals				m_fundamentals;
		private								List<Bars>					m_bars = new List<Bars>();
		#endregion

		#region Public Methods
		public SymbolData(ISymbol symbol)
		{
			if (symbol == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);

			m_symbol = symbol;
		}

		public void AddBars(Bars bars)
		{
			lock (this)
			{
				m_bars.Add(bars);
			}
		}

		public Bars FindBars(Interval interval)
		{
			return FindBars(interval, false);
		}

		public Bars FindHistoryBars(Interval interval)
		{
			return FindBars(interval, true);
		}

		public void RemoveChild(ProviderChild child)
		{
			lock (this)
			{
				if (Object.ReferenceEquals(child, m_quotes))
					m_quotes = null;
				else if (Object.ReferenceEquals(child, m_fundamentals))
					m_fundamentals = null;
				else
					m_bars.Remove(child as Bars);
			}
		}

		public void SwapProvider(IProviderPlugin oldProvider, IProviderPlugin newProvider)
		{
			foreach (ProviderChild child in Children)
				child.SwapProvider(oldProvider, newProvider);
		}

		public void UpdateBars(Quotes quotes)
		{
			Bars[]		bars;

			lock (this)
			{
				bars = m_bars.ToArray();
			}

			foreach (Bars item in bars)
			{
				if (item.BarScroll == BarScroll.Newest)
					item.UpdateQuotes(quotes, true);
			}
		}
		#endregion

		#region Public Properties
		public Fundamentals Fundamentals
		{
			get
			{
				return m_fundamentals;
			}
			set
			{
				m_fundamentals = value;
			}
		}

		public Quotes Quotes
		{
			get
			{
				return m_quotes;
			}
			set
			{
				m_quotes = value;
			}
		}

		public ISymbol Symbol
		{
			get
			{
				return m_symbol;
			}
		}

		public string Ticker
		{
			get
			{
				return m_symbol.Ticker;
			}
		}
		#endregion

		#region Private Methods
		private Bars FindBars(Interval interval, bool bHistorical)
		{
			lock (this)
			{
				foreach (Bars bars in m_bars)
				{
					if (bars.Historical == bHistorical && bars.Interval.CompareTo(interval) == 0)
						return bars;
				}
			}
			return null;
		}

		private List<ProviderChild> Children
		{
			get
			{
				List<ProviderChild>		children = new List<ProviderChild>();

				lock (this)
				{
					if (m_quotes != null)
						children.Add(m_quotes);
					if (m_fundamentals != null)
						children.Add(m_fundamentals);
					children.AddRange(m_bars.ToArray());
				}
				return children;
			}
		}
		#endregion
	} // SymbolData
} // CydaRo.SDK.Plugins
