using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Hit test match types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum HitTestMatch
	{
		/// <summary>
		/// None is 0, the value of an unset match.
		/// </summary>
		None, Exact, Near
	}
}
