using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math
{
	/// <summary>
	/// Abstract base class for value plugins that give one number on every bar
	/// </summary>
	[Serializable]
	public abstract class ConstantNumberValue : ValuePlugin
	{
		/// <summary>
		/// The number this plugin gives
		/// </summary>
		protected abstract double Value { get; }

		/// <summary>
		/// The text of this plugin
		/// </summary>
		protected abstract string TextFormat { get; }

		public override bool Evaluate(Evaluation evaluation)
		{
			DoubleSeries results = evaluation.Results as DoubleSeries;
			int nLength = evaluation.SeriesLength;
			if (!DoubleSeries.CheckLength(ref results, nLength))
				return false;
			double dValue = Value;
			for (int i = 0; i < nLength; i++)
				results[i] = dValue;
			results.Filled = nLength;
			return nLength > 0;
		}

		public override void GetUsage(Usage usage)
		{
			usage.SetUsage(BadIndex, UsageStyle.None, 1, 1, 1);
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			return TextFormat;
		}
	}
}
