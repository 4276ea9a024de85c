/*
 * Computes a covariance of two double series over a configured length, as a plugin value. Evaluate
 * reads the length, fills both sources from child plugins into temporary series long enough for
 * the window, hands them with the length to TA.Covariance, and disposes the temporaries afterward.
 * A non-positive length, a failed fill or any exception leaves the shared result series with
 * Filled set to 0 and returns false.
 */
using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;


namespace GALNENIA.Values.Math.Statistics
{
	/// <summary>
	/// The covariance value is a statistical operator that computes the covariance
	/// of two floating-point source series over the given length.
	/// </summary>
	[Serializable]
	public class CovarianceValue : SourceOffsetLengthValue
	{
		public const long VarianceStyles = 0x02;

		public static readonly PluginItem ItemInit = new PluginItem(typeof(CovarianceValue), PluginType.Value, Properties.Resources.sCovarianceValue, VarianceStyles);
		/// <summary>
		/// The order of these entries fixes the child indexes Evaluate reads: 0 is Length, 1 is
		/// Source, 2 is Source2.
		/// </summary>
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.Required, ValuePlugin.LengthTypes),
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required, new TypeStyles(0x0F)),
				new PluginListItem(PluginType.Value, PropertyCaption.Source2, PluginListItemStyle.Optional, new TypeStyles(0x0F))
			};

		public override bool Evaluate(CydaRo.SDK.Analytics.Evaluation evaluation)
		{
			PluginList plugins = ChildPlugins;
			EvaluationPlugin sourcePlugin = plugins[1] as EvaluationPlugin;
			EvaluationPlugin source2Plugin = plugins[2] as EvaluationPlugin;

			DoubleSeries resultSeries = evaluation.Results as DoubleSeries;
			bool bResult = false;
			DoubleSeries sourceSeries = null;
			DoubleSeries source2Series = null;
			try
			{
				int nLength = this.GetLength(evaluation);
				if (nLength > 0)
				{
					// Requests history ahead of the evaluated range; if GetUsageLength returns 20
					// and SeriesLength is 100, 119 points are asked for.
					int nDefineLength = GetUsageLength(nLength) - 1 + evaluation.SeriesLength;
					int nSourceOffset = Offset;

					// Both fills share nDefineLength by ref, so the second fill receives whatever
					// value the first one left; && skips the second fill when the first fails.
					if (DoubleSeries.Fill(ref sourceSeries, evaluation, ref nDefineLength, sourcePlugin, nSourceOffset) &&
						DoubleSeries.Fill(ref source2Series, evaluation, ref nDefineLength, source2Plugin, nSourceOffset))
						bResult = TA.Covariance(ref resultSeries, sourceSeries, source2Series, nLength);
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
				// Temporaries are disposed on every path; source2Series is still null if the first
				// fill failed or threw, hence the null checks.
				if (sourceSeries != null) sourceSeries.Dispose();
				if (source2Series != null) source2Series.Dispose();
			}
			return bResult;
		}

		#region SeriesPlugin Members

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sCovarianceFormat; } }
		public override int TopicId { get { return 8820; } }

		#endregion
	}
}
