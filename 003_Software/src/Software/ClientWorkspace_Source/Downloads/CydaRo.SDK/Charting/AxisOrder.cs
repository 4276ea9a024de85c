using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis order.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum AxisOrder
	{
		/// <summary>
		/// XYZ is 0, the default.
		/// </summary>
		XYZ, YXZ
	}
}
