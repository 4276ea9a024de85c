using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Crosshair types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum CrosshairType
	{
		/// <summary>
		/// None is 0, the value of an unset crosshair.
		/// </summary>
		None, Cursor, Time
	}
}
