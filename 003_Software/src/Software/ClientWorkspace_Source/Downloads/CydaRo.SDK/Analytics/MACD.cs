using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Moving Average Convergence Divergence types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum MACDType
	{
		/// <summary>
		/// Implicit values 0, 1, 2; Histogram is the default.
		/// </summary>
		Histogram, SignalLine, Value
	}
}
