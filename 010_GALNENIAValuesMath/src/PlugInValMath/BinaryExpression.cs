using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math
{
	/// <summary>
	/// Abstract base class for two operand value plugins
	/// </summary>
	[System.Serializable]
	public abstract class BinaryExpression : SourceValue
	{
		/// <summary>
		/// Evaluate the derived function for this source data
		/// </summary>
		/// <param name="output">Series to hold the evaluation results</param>
		/// <param name="source1">first source input series</param>
		/// <param name="source2">second source input series</param>
		/// <returns>Evaluation result</returns>
		public abstract bool Calculate(ref DoubleSeries output, ISeries source1, ISeries source2);

		/// <summary>
		/// Evaluate the child plugins and then apply the derived function
		/// This function passes the results to the derived class which receives the child
		/// series results and can perform the binary operator on it.
		/// </summary>
		/// <param name="evaluation"></param>
		/// <returns>True for success, false for exception</returns>
		/// <remarks>
		/// This is a general function for evaluating n-term functions.
		/// This function uses the template pattern.
		/// </remarks>
		public override bool Evaluate(Evaluation evaluation)
		{
			// Slots 0 and 1 are read by index, so the child list must hold at least two entries,
			// in the order of ListItems.
			PluginList pluginList = ChildPlugins;
			EvaluationPlugin plugin0 = pluginList[0] as EvaluationPlugin;
			EvaluationPlugin plugin1 = pluginList[1] as EvaluationPlugin;
			CydaRo.SDK.Analytics.DoubleSeries seriesResults = evaluation.Results as CydaRo.SDK.Analytics.DoubleSeries;
			DoubleSeries series1 = null;
			DoubleSeries series2 = null;
			bool bSuccess = false;

			try
			{
				try
				{
					// Extra bars give the first output bar enough history; e.g. UsageLength 5 and
					// SeriesLength 100 ask for 104 bars. It is passed by ref, so Fill may change
					// it.
					int evalBarcount = this.UsageLength - 1 + evaluation.SeriesLength; // calc length of series which has enough extra bars to reach back cover the first bar
					// Both sources are filled to the same bar count. If the first Fill fails, the
					// second is never attempted and series2 stays null.
					if (DoubleSeries.Fill(ref series1, evaluation, ref evalBarcount, plugin0, 0)
					 && DoubleSeries.Fill(ref series2, evaluation, ref evalBarcount, plugin1, 0))
					{
						bSuccess = Calculate(ref seriesResults, series1, series2);
					}
					else
						seriesResults.Filled = 0;
				}
				catch
				{
					// Any exception marks the output empty and makes Evaluate return false instead
					// of propagating.
					seriesResults.Filled = 0;
				}
			}
			finally
			{
				// Only the temporary source series are disposed, even after an exception; the
				// results series belongs to the evaluation.
				if (series1 != null)
					series1.Dispose();
				if (series2 != null)
					series2.Dispose();
			}
			return bSuccess;
		}

		/// <summary>
		/// Indicates whether the formula text of this plugin may wrap
		/// </summary>
		protected virtual bool AllowWrap
		{
			get { return false; }
		}

		/// <summary>
		/// Return the actual text form of this plugin's formula.
		/// </summary>
		/// <param name="nLevel">Indicates the current nesting level (increasing to the right side) When nLevel >= TotalLevels, return a "..."</param>
		/// <param name="nTotalLevels">Length of the plugin formula nesting.  This is used to truncate the text to fit the width of the indicator's column in arg window.</param>
		/// <param name="bAllowWrap">Indicates whether wraping is an allowed format for this plugin.</param>
		/// <returns>The string that should be displayed for this plugin.</returns>
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			PluginList childPlugins = this.ChildPlugins;
			string pluginText = string.Empty;
			if (nLevel < nTotalLevels)
			{
				// Without wrapping, the children are rendered one level deeper, so they collapse
				// to the condensed text sooner.
				if (!AllowWrap)
				{
					++nLevel;
					bAllowWrap = false;
				}
				string plugin0Text = childPlugins.GetText(0, nLevel, nTotalLevels, true);
				string plugin1Text = childPlugins.GetText(1, nLevel, nTotalLevels, true);
				string s = TextFormat;
				// TextFormat may use only {0} and {1}; a higher placeholder makes string.Format
				// throw FormatException.
				pluginText = string.Format(s, plugin0Text, plugin1Text);
			}
			else
				pluginText = PSSDK.Condensed;
			return pluginText;
		}

		/// <summary>
		/// Set the default child plugins used as the two sources.
		/// </summary>
		public override void SetDefaultSources()
		{
			PluginList pluginList = ChildPlugins;
			TypeStyles allowedTypeStyles = pluginList.GetAllowedTypeStyles(0);
			// When slot 0 requires this style, price values cannot serve as defaults, so both
			// sources become numeric constants.
			if (allowedTypeStyles.IsStyleRequired(2305843009213693952L)) // close, open, high, low... cannot be used to test this level.
			{
				pluginList.SetNumericPlugin(0, 10);
				pluginList.SetNumericPlugin(1, 10);
			}
			else
			{
				pluginList.SetPlugin(0, PluginItems.OpenValue);
				pluginList.SetPlugin(1, PluginItems.CloseValue);
			}
		}
	}
}
