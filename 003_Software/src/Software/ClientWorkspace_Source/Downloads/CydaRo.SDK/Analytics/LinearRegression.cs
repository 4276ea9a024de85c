using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Linear regression types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum LinearRegressionType
	{
		/// <summary>
		/// Implicit values 0, 1, 2; Intercept is the default.
		/// </summary>
		Intercept, Slope, Value
	}
}
