using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using A;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// An evaluation taking three inputs and producing a boolean series as output
	/// </summary>
	[Serializable]
	public abstract class RangeOperator : SourceValue
	{
		/// <summary>
		/// Perform the heart of the evaluation
		/// </summary>
		/// <param name="A">Output series</param>
		/// <param name="B">First input series</param>
		/// <param name="C">Second input series</param>
		/// <param name="D">Third input series</param>
		/// <returns><b>true</b> if the evaluation succeeds, <b>false</b> otherwise</returns>
		public abstract bool NH(ref BoolSeries A, ISeries B, ISeries C, ISeries D);

		/// <summary>
		/// Perform the evaluation specific to this plugin
		/// </summary>
		/// <param name="evaluation">The evaluation</param>
		/// <returns><b>true</b> if the evaluation succeeds, <b>false</b> otherwise</returns>
		public override bool Evaluate(Evaluation evaluation)
		{
			PluginList list = ChildPlugins;
			// The local names run opposite to the list: pluginA is child 0 yet fills sourceC, and
			// pluginC (child 2) fills sourceA. NH(sourceC, sourceB, sourceA) therefore still gets
			// the children in list order 0, 1, 2.
			EvaluationPlugin pluginC = list[2] as EvaluationPlugin;
			EvaluationPlugin pluginB = list[1] as EvaluationPlugin;
			EvaluationPlugin pluginA = list[0] as EvaluationPlugin;
			BoolSeries destination = evaluation.Results as BoolSeries;
			bool bSeriesActual = false;
			DoubleSeries sourceA = null;

			DoubleSeries sourceB = null;

			DoubleSeries sourceC = null;
			try
			{
				// With UsageLength 1 and SeriesLength 100, nIndex starts at 100. The same variable
				// is passed by ref to each Fill, so any change one Fill makes carries into the
				// next.
				int nIndex = UsageLength - 1 + evaluation.SeriesLength;
				// && stops at the first failed Fill, so the later sources stay null; the finally
				// block allows for that.
				if (DoubleSeries.Fill(ref sourceC, evaluation, ref nIndex, pluginA, 0) &&

					DoubleSeries.Fill(ref sourceB, evaluation, ref nIndex, pluginB, 0) &&

					DoubleSeries.Fill(ref sourceA, evaluation, ref nIndex, pluginC, 0))
				{
					bSeriesActual = NH(ref destination, sourceC, sourceB, sourceA);
				}
				else
				{
					destination.Filled = 0;
				}
			}
			catch
			{
				// Any exception leaves an empty result and returns false.
				destination.Filled = 0;
			}
			finally
			{
				// Every source that was filled is disposed on every path, including after an
				// exception.
				if (sourceA != null)
				sourceA.Dispose();

				if (sourceB != null)
				sourceB.Dispose();

				if (sourceC != null)
				{
					sourceC.Dispose();
				}
			}
			return bSeriesActual;
		}

		/// <summary>
		/// Shadowed CydaRo Value plugin property returning the seriestype
		/// of the output of our calculated result
		/// </summary>
		public override Type SeriesType
		{
			// Always BoolSeries, which matches the BoolSeries cast of evaluation.Results in
			// Evaluate.
			get { return typeof(BoolSeries); }
		}

		/// <summary>
		/// Get the text for this plugin and its child plugins
		/// </summary>
		/// <param name="nLevel">The current level of child plugins; usually 0
		/// for external calls</param>
		/// <param name="nTotalLevels">The total number of levels; this value is
		/// passed to child plugins as an indication of whether or not they
		/// should return condensed forms of text</param>
		/// <param name="bAllowWrap">Passed to child plugins; true if they may
		/// return wrapped text</param>
		/// <returns>The text for this plugin</returns>
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			PluginList list = ChildPlugins;
			string sSource = string.Empty;
			// At or beyond nTotalLevels the children are not queried, and only the condensed text
			// is returned.
			if (nLevel < nTotalLevels)
			{
				string sSourceC = list.GetText(2, nLevel, nTotalLevels, true);
				string sSourceB = list.GetText(1, nLevel, nTotalLevels, true);
				string sSourceA = list.GetText(0, nLevel, nTotalLevels, true);
				string format = TextFormat;
				// Placeholders {0}, {1} and {2} take children 0, 1 and 2. Unlike
				// TrinaryExpression, nLevel is passed to the children unchanged.
				sSource = string.Format(format, sSourceA, sSourceB, sSourceC);
			}
			else
			{
				sSource = PSSDK.Condensed;
			}
			return sSource;
		}

		/// <summary>
		/// Select the default source plugins
		/// </summary>
		public override void SetDefaultSources()
		{
			PluginList list = ChildPlugins;
			// The defaults are Close, Low, High in that order, so NH sees Close as its first
			// input.
			list.SetPlugin(0, PluginItems.CloseValue);
			list.SetPlugin(1, PluginItems.LowValue);
			list.SetPlugin(2, PluginItems.HighValue);
		}

	}

}
