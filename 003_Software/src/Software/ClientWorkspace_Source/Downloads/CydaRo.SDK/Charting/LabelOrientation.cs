using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Orientation of labels on axis.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum LabelOrientation
	{
		/// <summary>
		/// Implicit values run Default 0 to ToOppositeSide 8.
		/// </summary>
		Default, Parallel, Angled15, Angled30, Angled45, Angled60, Angled75, Perpendicular, ToOppositeSide
	}
}
