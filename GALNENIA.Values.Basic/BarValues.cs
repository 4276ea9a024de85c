// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Basic
{
	/// <summary>
	/// A field of the evaluation's bars, most recent bar first
	/// </summary>
	[Serializable]
	public abstract class BarFieldValue : ValuePlugin
	{
		public const long PriceStyles = 0x7L;
		public const long VolumeStyles = 0xBL;

		protected abstract BarValue Field { get; }

		public override bool Evaluate(Evaluation evaluation)
		{
			DoubleSeries results = evaluation.Results as DoubleSeries;
			IBars bars = evaluation.Bars;
			int nBar = evaluation.Bar;
			int nLength = bars == null ? 0 : Math.Min(evaluation.SeriesLength, bars.ValueSize(Field) - nBar);
			if (!DoubleSeries.CheckLength(ref results, nLength))
				return false;
			for (int i = 0; i < nLength; i++)
				results[i] = GetValue(bars, nBar + i);
			results.Filled = nLength;
			return true;
		}

		double GetValue(IBars bars, int nBar)
		{
			switch (Field)
			{
				case BarValue.Open: return bars.Open(nBar);
				case BarValue.High: return bars.High(nBar);
				case BarValue.Low: return bars.Low(nBar);
				case BarValue.Volume: return bars.Volume(nBar);
				default: return bars.Close(nBar);
			}
		}

		public override void GetUsage(Usage usage)
		{
			UsageStyle style;
			switch (Field)
			{
				case BarValue.Open: style = UsageStyle.Open; break;
				case BarValue.High: style = UsageStyle.High; break;
				case BarValue.Low: style = UsageStyle.Low; break;
				case BarValue.Volume: style = UsageStyle.Volume; break;
				default: style = UsageStyle.Close; break;
			}
			usage.SetUsage(BadIndex, style, 1, 1, 1);
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return Name;
		}
	}

	[Serializable]
	public class CloseValue : BarFieldValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(CloseValue), PluginType.Value, PluginNames.Close, PriceStyles);
		public override PluginItem Item { get { return TheItem; } }
		protected override BarValue Field { get { return BarValue.Close; } }
	}

	[Serializable]
	public class OpenValue : BarFieldValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(OpenValue), PluginType.Value, PluginNames.Open, PriceStyles);
		public override PluginItem Item { get { return TheItem; } }
		protected override BarValue Field { get { return BarValue.Open; } }
	}

	[Serializable]
	public class HighValue : BarFieldValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(HighValue), PluginType.Value, PluginNames.High, PriceStyles);
		public override PluginItem Item { get { return TheItem; } }
		protected override BarValue Field { get { return BarValue.High; } }
	}

	[Serializable]
	public class LowValue : BarFieldValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(LowValue), PluginType.Value, PluginNames.Low, PriceStyles);
		public override PluginItem Item { get { return TheItem; } }
		protected override BarValue Field { get { return BarValue.Low; } }
	}

	[Serializable]
	public class VolumeValue : BarFieldValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(VolumeValue), PluginType.Value, PluginNames.Volume, VolumeStyles);
		public override PluginItem Item { get { return TheItem; } }
		protected override BarValue Field { get { return BarValue.Volume; } }
	}
}
