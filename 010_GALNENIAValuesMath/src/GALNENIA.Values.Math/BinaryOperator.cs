/*
 * Base for comparison operators that read two numeric series and yield a boolean series. Evaluate
 * fills a DoubleSeries from each of the first two child plugins, passes them to the subclass's
 * Operate and disposes them in finally. Text formatting mirrors the boolean operator base, and new
 * instances default to comparing the open value with the close value.
 */
namespace GALNENIA.Values.Math.Operators
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Plugins;
	using CydaRo.SDK.Analytics;

	#region BinaryOperator
	
	[Serializable]
	public abstract class BinaryOperator : SourceValue
	{

		public BinaryOperator()
		{ }
			
		/// ======================================================
		/// <summary>
		/// Evalutes the current Expression.</summary>		
		public override bool Evaluate(Evaluation evaluation)
		{
			PluginList evaluationPlugins = this.ChildPlugins;

			EvaluationPlugin cEvaluation1 = (evaluationPlugins[0] as EvaluationPlugin);
			EvaluationPlugin cEvaluation2 = (evaluationPlugins[1] as EvaluationPlugin);
			
			BoolSeries rResultsSeries = evaluation.Results as BoolSeries;
			bool bRetVal = false;
			DoubleSeries first = null;
			DoubleSeries sec = null;

			try
			{
				// Same window sizing as the boolean base: usage length plus series length minus
				// one, shared by ref across both fills.
				int lengthAndUsage = this.UsageLength + evaluation.SeriesLength - 1;

				if (DoubleSeries.Fill(ref first, evaluation, ref lengthAndUsage, cEvaluation1, 0) && DoubleSeries.Fill(ref sec, evaluation, ref lengthAndUsage, cEvaluation2, 0))
				{
					bRetVal = this.Operate(ref rResultsSeries, first, sec);
				}
				else
				{
					rResultsSeries.Filled = 0;
				}
			}
			catch
			{
				// Any exception from filling or operating leaves an empty result and a false
				// return rather than propagating.
				rResultsSeries.Filled = 0;
			}
			finally
			{
				if (first != null)
				{
					first.Dispose();
				}
				
				if (sec != null)
				{
					sec.Dispose();
				}
			}

			return bRetVal;
		}
		
		public abstract bool Operate(ref BoolSeries result, ISeries first, ISeries second);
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
			
			// Past the allowed nesting depth the children are not expanded and the condensed
			// placeholder is shown instead.
			if (nLevel < nTotalLevels)
			{
				string sSourceOne = evaluationPlugins.GetText(0, nLevel, nTotalLevels, true);
				string sSourceTwo = evaluationPlugins.GetText(1, nLevel, nTotalLevels, true);
				string sText = this.TextFormat;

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
			evaluationPlugins.SetPlugin(0, PluginItems.OpenValue);
			evaluationPlugins.SetPlugin(1, PluginItems.CloseValue);
		}
        
        #endregion
	}
	#endregion
}
