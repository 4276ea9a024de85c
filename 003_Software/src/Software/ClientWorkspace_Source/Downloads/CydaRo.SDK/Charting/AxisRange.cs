using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis range types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum AxisRange
	{
		/// <summary>
		/// Default is 0, the value of an unset range.
		/// </summary>
		Default, Continuous, Fixed, Variable
	}
}
