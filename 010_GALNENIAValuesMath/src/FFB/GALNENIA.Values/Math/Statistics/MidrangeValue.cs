using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Statistics
{
	/// <summary>
	/// Value plugin giving the middle of the highest and the lowest value over a length
	/// </summary>
	[Serializable]
	public class MidrangeValue : SourceOffsetLengthValue
	{
		public const long TypeStyles = 2L;

		public static readonly PluginItem ax = new PluginItem(typeof(MidrangeValue), PluginType.Value, Properties.Resources.sMidrangeValue, TypeStyles);
		private static readonly PluginListItem[] theListItems = 
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.NotStatic, ValuePlugin.LengthTypes),
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(15L))
			};

		public override bool Evaluate(Evaluation evaluation)
		{
			EvaluationPlugin xE = ChildPlugins[1] as EvaluationPlugin;
			DoubleSeries results = evaluation.Results as DoubleSeries;
			bool result = false;
			DoubleSeries x = null;
			try
			{
				int L = GetLength(evaluation);
				int getLength = GetUsageLength(L) - 1 + evaluation.SeriesLength;
				if (L > 0 && DoubleSeries.Fill(ref x, evaluation, ref getLength, xE, Offset))
					result = TA.Midrange(ref results, x, L);
				else
					results.Filled = 0;
			}
			catch { results.Filled = 0; }
			finally
			{
				if (x != null)
					x.Dispose();
			}
			return result;
		}

		public override PluginItem Item { get { return ax; } }
		public override PluginListItem[] ListItems { get { return theListItems; } }
		protected override string TextFormat { get { return Properties.Resources.sMidrangeFormat; } }
		public override int TopicId { get { return 8900; } }
	}
}
