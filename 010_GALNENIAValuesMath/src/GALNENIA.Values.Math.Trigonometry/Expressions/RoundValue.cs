using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// The RoundValue is a unary arithmetic operator, returning the source floating-point value
	/// rounded to the number of decimal places specified by the editable value.
	/// If this value is zero the result is rounded to the nearest integral value.
	/// The <em>Round</em> operator accepts any floating-point value in its input.
	/// </summary>
	[Serializable]
	public class RoundValue : SourceEditValue
	{
		public const long NumericStyleMask = 0x0F;
		public const long Options = 0x02;
		public static readonly PluginItem ItemInit = new PluginItem(typeof(RoundValue), PluginType.Value, Properties.Resources.sRoundValue, Options);
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required, new TypeStyles(NumericStyleMask))
			};

		#region Evaluation Members

		public override bool Evaluate(CydaRo.SDK.Analytics.Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			// There is a single source slot, so it is read from index 0.
			EvaluationPlugin sourcePlugin = plugins[0] as EvaluationPlugin;

			DoubleSeries resultSeries = evaluation.Results as DoubleSeries;
			DoubleSeries sourceSeries = null;
			bool bResult = false;
			try
			{
				// The source is filled at offset 0 with UsageLength - 1 points of lookback. A
				// usage length of 1 and a series length of 100 give 100.
				int nDefineLength = UsageLength - 1 + evaluation.SeriesLength;
				// Edit is passed as the number of decimal places. MinEdit and MaxEdit declare its
				// range as 0 to 9.
				if (DoubleSeries.Fill(ref sourceSeries, evaluation, ref nDefineLength, sourcePlugin, 0))
					bResult = TA.Round(ref resultSeries, sourceSeries, Edit);
				else
					resultSeries.Filled = 0;
			}
			catch
			{
				resultSeries.Filled = 0;		// ensure result length is zero
			}
			finally
			{
				// The null check covers the case where Fill never assigned the series.
				if (sourceSeries != null)
					sourceSeries.Dispose();
			}
			return bResult;
		}

		public override PluginItem Item { get { return ItemInit; } }
		/// <summary>
		/// This is the label for the Edit value that supplies the decimal places.
		/// </summary>
		public override string EditName { get { return Properties.Resources.sPlaces; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		public override int MaxEdit { get { return 9; } }
		public override int MinEdit { get { return 0; } }
		protected override string TextFormat { get { return Properties.Resources.sRoundFormat; } }
		public override int TopicId { get { return 8380; } }

		#endregion
	}
}
