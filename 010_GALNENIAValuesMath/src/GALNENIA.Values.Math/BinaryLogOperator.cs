/*
 * Base for operators that join two boolean condition series. Evaluate fills a BoolSeries from each
 * of the first two child plugins, hands both to the subclass's Operate, and disposes the
 * temporaries whatever happens. GetText renders the operator from TextFormat and the two
 * children's texts, and SetDefaultSources seeds both slots with less-than operators.
 */
namespace GALNENIA.Values.Math.Operators
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Plugins;
	using CydaRo.SDK.Analytics;

	#region BinaryLogOperator
	[Serializable]
	public abstract class BinaryLogOperator : SourceValue
	{

		public BinaryLogOperator()
		{ }
		
		/// ======================================================
		/// <summary>
		/// Evalutes the current Expression.</summary>		
		public override bool Evaluate(Evaluation evaluation)
		{
			PluginList evaluationPlugins	= this.ChildPlugins;

			EvaluationPlugin cEvaluation1		= (evaluationPlugins[0] as EvaluationPlugin);
			EvaluationPlugin cEvaluation2		= (evaluationPlugins[1] as EvaluationPlugin);
			
			BoolSeries rResultsSeries			= evaluation.Results as BoolSeries;
			BoolSeries series1					= null;
			BoolSeries series2					= null;
			
			bool retVal							= false;
			
			try
			{
				// Points needed so every output bar sees its full usage window, e.g. UsageLength 3
				// and SeriesLength 100 give 102; it is passed by ref, so the value left by the
				// first Fill is what the second Fill receives.
				int lengthAndUsage = this.UsageLength + evaluation.SeriesLength - 1;

				// The && means the second child is never filled if the first fails; either failure
				// empties the result and returns false.
				if (BoolSeries.Fill(ref series1, evaluation, ref lengthAndUsage, cEvaluation1, 0) && BoolSeries.Fill(ref series2, evaluation, ref lengthAndUsage, cEvaluation2, 0))
				{
					retVal = this.Operate(ref rResultsSeries, series1, series2);
				}
				else
				{
					rResultsSeries.Filled = 0;
				}
			}
			catch
			{
				rResultsSeries.Filled = 0;
			}
			finally
			{
				if (series1 != null)
				{
					series1.Dispose();
				}
				
				if (series2 != null)
				{
					series2.Dispose();
				}
			}

			return retVal;
		}
		
		public abstract bool Operate(ref BoolSeries result, BoolSeries first, BoolSeries second);
		#region PluginFormat

		public override System.Type SeriesType
		{
			get
			{
				return typeof(BoolSeries);
			}
		}
		
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			PluginList evaluationPlugins = this.ChildPlugins;
			string sRetVal = string.Empty;
			
			if (nLevel < nTotalLevels)
			{
				string sSourceOne	= evaluationPlugins.GetText(0, nLevel, nTotalLevels, true);
				string sSourceTwo	= evaluationPlugins.GetText(1, nLevel, nTotalLevels, true);
				string sText		= this.TextFormat;

				// TextFormat takes the first child's text as {0} and the second's as {1}.
				sRetVal = String.Format(sText, sSourceOne, sSourceTwo);
			}
			else
			{
				sRetVal = PSSDK.Condensed;
			}
			
			return sRetVal;
		}

		#endregion

		#region PluginPropertyItem

		public override void SetDefaultSources()
		{
			PluginList evaluationPlugins = this.ChildPlugins;
			evaluationPlugins.SetPlugin(0, PluginItems.LessThanOperator);
			evaluationPlugins.SetPlugin(1, PluginItems.LessThanOperator);
		}

		#endregion
	}
	#endregion
}
