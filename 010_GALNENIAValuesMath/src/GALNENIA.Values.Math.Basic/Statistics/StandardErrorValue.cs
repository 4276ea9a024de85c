/*
 * Computes a standard-error series over a configured length of one double source, as a plugin
 * value. Evaluate fills the source from child slot 1, then calls TA.StandardError with the result,
 * a working series passed by ref and the length. Both temporaries are disposed in finally; on a
 * non-positive length, a failed fill or an exception, the result gets Filled set to 0 and false is
 * returned.
 */
using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;


namespace GALNENIA.Values.Math.Statistics
{
	/// <summary>
	/// The standard-error value is a statistical operator that computes the expected value
	/// of the standard deviation of a floating-point source series.
	/// </summary>
	[Serializable]
	public class StandardErrorValue : SourceOffsetLengthValue
	{
		public const long StandardErrorStyleId = 0x02;

		public static readonly PluginItem ItemInit = new PluginItem(typeof(StandardErrorValue), PluginType.Value, Properties.Resources.sStandardErrorValue, StandardErrorStyleId);
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.Required, ValuePlugin.LengthTypes),
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required, new TypeStyles(0x0F))
			};

		public override bool Evaluate(CydaRo.SDK.Analytics.Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			EvaluationPlugin sourcePlugin = plugins[1] as EvaluationPlugin;

			DoubleSeries resultSeries = evaluation.Results as DoubleSeries;
			bool bResult = false;
			DoubleSeries sourceSeries = null;
			// Starts null and is handed to TA.StandardError by ref, so the callee may assign it;
			// finally disposes it only if it ended up non-null.
			DoubleSeries functionSeries = null;
			try
			{
				int nLength = this.GetLength(evaluation);
				if (nLength > 0)
				{
					// For example, a usage length of 14 and SeriesLength of 200 request 213 source
					// points.
					int nDefineLength = GetUsageLength(nLength) - 1 + evaluation.SeriesLength;
					if (DoubleSeries.Fill(ref sourceSeries, evaluation, ref nDefineLength, sourcePlugin, Offset))
						bResult = TA.StandardError(ref resultSeries, ref functionSeries, sourceSeries, nLength);
					else
						resultSeries.Filled = 0;
				}
				else
					resultSeries.Filled = 0;
			}
			catch
			{
				resultSeries.Filled = 0;		// ensure result length is zero
			}
			finally
			{
				if (functionSeries != null) functionSeries.Dispose();
				if (sourceSeries != null) sourceSeries.Dispose();
			}
			return bResult;
		}

		#region SeriesPlugin Members

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sStandardErrorFormat; } }
		public override int TopicId { get { return 8940; } }

		#endregion
	}
}
