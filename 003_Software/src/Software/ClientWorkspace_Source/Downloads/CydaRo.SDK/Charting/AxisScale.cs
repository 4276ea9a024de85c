using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis scale types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum AxisScale
	{
		/// <summary>
		/// MaxType is 3, the count of members before it; NotSet (4) falls after it.
		/// </summary>
		Default, Linear, SemiLog, MaxType, NotSet
	}
}
