// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Basic
{
	/// <summary>
	/// The ticker of the symbol evaluated
	/// </summary>
	[Serializable]
	public class SymbolValue : ConstantValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(SymbolValue), PluginType.Value, PluginNames.Symbol, 0x04000000L);
		string m_sTicker;

		public override PluginItem Item { get { return TheItem; } }

		public override Type SeriesType { get { return typeof(StringSeries); } }

		public override bool Evaluate(Evaluation evaluation)
		{
			ISymbol symbol = evaluation.Symbol;
			if (symbol == null)
				return false;
			m_sTicker = symbol.Ticker;
			return base.Evaluate(evaluation);
		}

		protected override void SetResult(ISeries results, int nIndex)
		{
			((StringSeries)results)[nIndex] = m_sTicker;
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return Name;
		}
	}

	/// <summary>
	/// The newest quote's change from the prior day's close, in percent; from the last two bars' closes where the quotes hold no prior close
	/// </summary>
	[Serializable]
	public class QuoteNetPercentValue : ValuePlugin
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(QuoteNetPercentValue), PluginType.Value, PluginNames.QuoteNetPercent, 2L);

		public override PluginItem Item { get { return TheItem; } }

		public override bool Evaluate(Evaluation evaluation)
		{
			DoubleSeries results = evaluation.Results as DoubleSeries;
			IQuotes quotes = evaluation.Quotes;
			IBars bars = evaluation.Bars;
			if (quotes == null || evaluation.Bar != 0 || !DoubleSeries.CheckLength(ref results, 1))
				return false;
			double dNet;
			if (quotes.PriorDailyClose > 0.0)
				dNet = PSMath.PercentChange(quotes.DailyClose, quotes.PriorDailyClose);
			else
				dNet = bars != null && bars.ValueSize(BarValue.Close) > 1 ? PSMath.PercentChange(bars.Close(0), bars.Close(1)) : double.NaN;
			if (double.IsNaN(dNet))
				return false;
			results[0] = dNet;
			results.Filled = 1;
			return true;
		}

		public override void GetUsage(Usage usage)
		{
			usage.SetUsage(BadIndex, UsageStyle.Quotes | UsageStyle.Close, 2, 1, 1);
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return Name;
		}
	}
}
