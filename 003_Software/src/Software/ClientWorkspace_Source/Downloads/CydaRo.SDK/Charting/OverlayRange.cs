using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Overlay range type.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum OverlayRange
	{
		/// <summary>
		/// None is last (5), not 0, so an unset range is Default.
		/// </summary>
		Default, EntireSeries, Fixed, VisibleBars, Absolute, None
	}
}
