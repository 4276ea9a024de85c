using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Bar evaluation interface.
	/// </summary>
	public interface IEvaluator
	{
		/// <summary>
		/// Evaluate a set of bars.
		/// </summary>
		/// <param name="evaluation">current evaluation object</param>
		/// <returns>true if there was a change</returns>
		bool Evaluate(Evaluation evaluation);

		/// <summary>
		/// Get the usage information.
		/// </summary>
		/// <param name="usage">current usage object</param>
		void GetUsage(Usage usage);

		/// <summary>
		/// Get the data type of the series evaluated.
		/// </summary>
		Type SeriesType { get; }
	}
}
