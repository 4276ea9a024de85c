using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Range scale types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum RangeScale
	{
		/// <summary>
		/// Default is 0, the value of an unset scale.
		/// </summary>
		Default, FontScale, Pixels
	}
}
