using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis density types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum DensityType
	{
		/// <summary>
		/// Implicit values run Minimum 0 to High 3.
		/// </summary>
		Minimum, Low, Normal, High
	}
}
