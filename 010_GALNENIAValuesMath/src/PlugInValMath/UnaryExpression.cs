using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math
{
	/// <summary>
	/// Abstract base class for single operand value plugins
	/// </summary>
	[System.Serializable]
	public abstract class UnaryExpression : SourceValue
	{
		/// <summary>
		/// Evaluate the derived function for this source data
		/// </summary>
		/// <param name="output">Series to hold the evaluation results</param>
		/// <param name="source">the underlying Source series</param>
		/// <returns>Evaluation result</returns>
		public abstract bool Calculate(ref DoubleSeries output, ISeries source);

		/// <summary>
		/// Evaluate the underlying source and the apply the derived function
		/// This function passes the results to the derived class which receives the underlying
		/// source data needed for the derived calculation
		/// </summary>
		/// <param name="evaluation"></param>
		/// <returns>True for success, false for Exception</returns>
		/// <remarks>
		/// This is a general function for evaluating a function, and is passed
		/// the source to operate on.
		/// This function is described as a template pattern.
		/// </remarks>
		public override bool Evaluate(Evaluation evaluation)
		{
			// Only slot 0 is read, so the child list must hold at least one entry.
			PluginList pluginList = ChildPlugins;
			EvaluationPlugin plugin0 = pluginList[0] as EvaluationPlugin;
			DoubleSeries seriesResults = evaluation.Results as DoubleSeries;
			bool bSuccess = false;

			DoubleSeries series = null;
			try
			{
				try
				{ 
					// Adds UsageLength - 1 bars of history; e.g. UsageLength 3 and SeriesLength 50
					// ask for 52 bars.
					int evalBarcount = this.UsageLength - 1 + evaluation.SeriesLength;

					if (DoubleSeries.Fill(ref series, evaluation, ref evalBarcount, plugin0, 0))
					{
						// Calculate runs only when the fill succeeded; its result is what Evaluate
						// returns.
						bSuccess = Calculate(ref seriesResults, series);
					}
					else
						seriesResults.Filled = 0;
				}
				catch
				{
					// Exceptions are swallowed: the output is marked empty and false is returned.
					seriesResults.Filled = 0;
				}
			}
			finally
			{
				// The temporary source series is always disposed; the results series belongs to
				// the evaluation and is left alone.
				if (series != null)
					series.Dispose();
			}
			return bSuccess;
		}


		/// <summary>
		/// Set the default child plugin used as the source.
		/// </summary>
		public override void SetDefaultSources()
		{
			PluginList pluginList = ChildPlugins;
			// The default source is the close value.
			pluginList.SetPlugin(0, PluginItems.CloseValue);
		}

	}
}
