// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Basic
{
	/// <summary>
	/// A colour for each bar from where its source stands between a minimum and a maximum: the low colour
	/// at the minimum, the midpoint colour halfway, the high colour at the maximum, blended between them
	/// </summary>
	[Serializable]
	public class MidpointGradientValue : SourceValue
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(MidpointGradientValue), PluginType.Value, PluginNames.MidpointGradient, 0x0400000040000000L);

		static readonly PluginListItem[] theListItems =
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Normal, new TypeStyles(15L)),
				new PluginListItem(PluginType.Value, PropertyCaption.Minimum, PluginListItemStyle.Normal, new TypeStyles(15L)),
				new PluginListItem(PluginType.Value, PropertyCaption.Maximum, PluginListItemStyle.Normal, new TypeStyles(15L)),
				new PluginListItem(PluginType.Value, PropertyCaption.Low, PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
				new PluginListItem(PluginType.Value, "Midpoint", PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
				new PluginListItem(PluginType.Value, PropertyCaption.High, PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
			};

		public override PluginItem Item { get { return TheItem; } }

		public override PluginListItem[] ListItems { get { return theListItems; } }

		protected override string TextFormat { get { return "Gradient({0}, {1} to {2})"; } }

		public override Type SeriesType { get { return typeof(ColorSeries); } }

		public override void SetDefaultSources()
		{
			PluginList plugins = ChildPlugins;
			plugins.SetPlugin(0, PluginItems.StochasticValue);
			plugins.SetNumericPlugin(1, 0.0);
			plugins.SetNumericPlugin(2, 100.0);
			plugins.SetColorPlugin(3, Color.Red);
			plugins.SetColorPlugin(4, Color.Yellow);
			plugins.SetColorPlugin(5, Color.Green);
		}

		public override bool Evaluate(Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			ColorSeries results = evaluation.Results as ColorSeries;
			DoubleSeries values = null, minimum = null, maximum = null;
			ColorSeries low = null, middle = null, high = null;
			try
			{
				int nLength = evaluation.SeriesLength;
				if (!DoubleSeries.Fill(ref values, evaluation, ref nLength, (IEvaluator)plugins[0], 0)
				 || !DoubleSeries.Fill(ref minimum, evaluation, ref nLength, (IEvaluator)plugins[1], 0)
				 || !DoubleSeries.Fill(ref maximum, evaluation, ref nLength, (IEvaluator)plugins[2], 0)
				 || !ColorSeries.Fill(ref low, evaluation, ref nLength, (IEvaluator)plugins[3], 0)
				 || !ColorSeries.Fill(ref middle, evaluation, ref nLength, (IEvaluator)plugins[4], 0)
				 || !ColorSeries.Fill(ref high, evaluation, ref nLength, (IEvaluator)plugins[5], 0)
				 || !ColorSeries.CheckLength(ref results, nLength))
					return false;
				for (int i = 0; i < nLength; i++)
				{
					double dMinimum = minimum[i], dMidpoint = (dMinimum + maximum[i]) / 2.0, dValue = values[i];
					if (double.IsNaN(dValue))
						results[i] = Color.Empty;
					else if (dValue < dMidpoint)
						results[i] = Blend(low[i], middle[i], (dValue - dMinimum) / (dMidpoint - dMinimum));
					else
						results[i] = Blend(middle[i], high[i], (dValue - dMidpoint) / (maximum[i] - dMidpoint));
				}
				results.Filled = nLength;
				return true;
			}
			finally
			{
				foreach (ISeries series in new ISeries[] { values, minimum, maximum, low, middle, high })
					if (series != null)
						series.Dispose();
			}
		}

		static Color Blend(Color from, Color to, double dPart)
		{
			dPart = double.IsNaN(dPart) ? 1.0 : Math.Max(0.0, Math.Min(1.0, dPart));
			return Color.FromArgb(
				(int)Math.Round(from.A + (to.A - from.A) * dPart),
				(int)Math.Round(from.R + (to.R - from.R) * dPart),
				(int)Math.Round(from.G + (to.G - from.G) * dPart),
				(int)Math.Round(from.B + (to.B - from.B) * dPart));
		}
	}
}
