using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart axis types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum ChartAxisType
	{
		/// <summary>
		/// None is 0, the value of an unset axis type.
		/// </summary>
		None, X, X2, Y, Y2
	}
}
