using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Stochastic types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum StochasticType
	{
		/// <summary>
		/// Implicit values 0, 1, 2; FastK is the default.
		/// </summary>
		FastK, SlowD, SlowK
	}
}
