using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Divider types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum DividerType
	{
		/// <summary>
		/// None is 0, the value of an unset divider.
		/// </summary>
		None, Filled, Raised
	}
}
