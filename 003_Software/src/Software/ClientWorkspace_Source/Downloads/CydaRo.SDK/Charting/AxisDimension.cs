using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis dimension.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum AxisDimension
	{
		/// <summary>
		/// Implicit values 0, 1, 2; X is the default.
		/// </summary>
		X, Y, Z
	}
}
