// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Basic
{
	/// <summary>
	/// The stochastic %K: where the close stands in the high-low range of the last Length bars, 0 to 100
	/// </summary>
	[Serializable]
	public class StochasticValue : SourceOffsetLengthValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(StochasticValue), PluginType.Value, PluginNames.Stochastic, 2L);

		static readonly PluginListItem[] theListItems =
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.NotStatic, ValuePlugin.LengthTypes),
				new PluginListItem(PluginType.Value, PropertyCaption.Close, PluginListItemStyle.NotStatic, new TypeStyles(SourceStyle)),
				new PluginListItem(PluginType.Value, PropertyCaption.High, PluginListItemStyle.NotStatic, new TypeStyles(SourceStyle)),
				new PluginListItem(PluginType.Value, PropertyCaption.Low, PluginListItemStyle.NotStatic, new TypeStyles(SourceStyle)),
			};

		public override PluginItem Item { get { return TheItem; } }

		public override PluginListItem[] ListItems { get { return theListItems; } }

		protected override string TextFormat { get { return "Stochastic({0}, {1}, {2}, {3}){4}"; } }

		public override bool Evaluate(Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			DoubleSeries results = evaluation.Results as DoubleSeries;
			DoubleSeries close = null, high = null, low = null;
			try
			{
				int nLength = GetLength(evaluation);
				int nBars = GetUsageLength(nLength) - 1 + evaluation.SeriesLength;
				return nLength > 0
					&& DoubleSeries.Fill(ref close, evaluation, ref nBars, (IEvaluator)plugins[1], Offset)
					&& DoubleSeries.Fill(ref high, evaluation, ref nBars, (IEvaluator)plugins[2], Offset)
					&& DoubleSeries.Fill(ref low, evaluation, ref nBars, (IEvaluator)plugins[3], Offset)
					&& TA.StochasticFastK(ref results, close, high, low, nLength);
			}
			finally
			{
				if (close != null)
					close.Dispose();
				if (high != null)
					high.Dispose();
				if (low != null)
					low.Dispose();
			}
		}
	}
}
