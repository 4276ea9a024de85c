/*
 * Computes a rolling standard deviation over a source series. Evaluate reads the window length,
 * fills the source with enough extra history and the configured offset, and hands both to
 * TA.StandardDeviation, which also receives a working series that is disposed afterwards. A
 * non-positive length, a failed fill or any exception leaves the result empty.
 */
namespace GALNENIA.Values.Math.Statistics
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Plugins;
	using CydaRo.SDK.Analytics;
	using GALNENIA.Values.Math.Resources;
	
	#region StandardDeviationValue

	[Serializable]
    public class StandardDeviationValue : SourceOffsetLengthValue
	{
		#region Declaration
		
		public static readonly PluginItem PluginInfo = new PluginItem(typeof (StandardDeviationValue), PluginType.Value, Properties.Resources.sStandardDeviationValue, StandardDeviationValue.ResultType);
		public const long ResultType = 2L;
		/// <summary>
		/// Slot 0 holds the window length and slot 1 the source, which is why Evaluate reads the
		/// source from index 1.
		/// </summary>
		private static readonly PluginListItem[] listItems =
			new PluginListItem[]{new PluginListItem(PluginType.Value, PropertyCaption.Length, PluginListItemStyle.Normal, ValuePlugin.LengthTypes), 
									new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Normal, new TypeStyles(15L))};
		
		#endregion

		#region EvaluationPlugin
		
        public override bool Evaluate(Evaluation evaluation)
		{
			PluginList evaluationPlugins = ChildPlugins;

			EvaluationPlugin cSource = (evaluationPlugins[1] as EvaluationPlugin);
			DoubleSeries mResultsSeries = evaluation.Results as DoubleSeries;
			bool retVal = false;
			DoubleSeries standardDeviation = null;
    		DoubleSeries nextSeries = null;
            
			try
			{
				int usageLength = this.GetLength(evaluation);
				// A zero or negative window cannot be computed, so the result is emptied and false
				// returned.
				if (usageLength <= 0)
				{
					mResultsSeries.Filled = 0;
				}
				else
				{
					// Extra history so the first output bar has a full window, e.g. a usage length
					// of 20 and 100 output points request 119 source points.
					int lengthAndUsage = GetUsageLength(usageLength) + evaluation.SeriesLength - 1;

					if (DoubleSeries.Fill(ref nextSeries, evaluation, ref lengthAndUsage, cSource, this.Offset))
					{
						// standardDeviation is passed by ref as working storage and is disposed in
						// finally along with the source copy.
						retVal = TA.StandardDeviation(ref mResultsSeries, ref standardDeviation, nextSeries, usageLength);
					}
					else
					{
						mResultsSeries.Filled = 0;
					}
				}
			}
			catch
			{
				mResultsSeries.Filled = 0;
			}
			finally
			{
				if (standardDeviation != null)
				{
					standardDeviation.Dispose();
				}
				
				if (nextSeries != null)
				{
					nextSeries.Dispose();
				}
			}

			return retVal;
		}

        #endregion

		#region PluginFormat

		public override PluginItem Item
		{
			get
            {
                return StandardDeviationValue.PluginInfo;
            }
		}

		public override PluginListItem[] ListItems
		{
			get
            {
                return StandardDeviationValue.listItems;
            }
		}

		protected override string TextFormat
		{
			get
            {
                return Properties.Resources.sStandardDeviationFormat;
            }
		}

		public override int TopicId
		{
			get
            {
                return 8930;
            }
		}

		#endregion
	}
	#endregion
}
