using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Where to draw tick labels and divides.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum TickLocation
	{
		/// <summary>
		/// Centered is 0, so it is the default location.
		/// </summary>
		Centered, Dividing
	}
}
