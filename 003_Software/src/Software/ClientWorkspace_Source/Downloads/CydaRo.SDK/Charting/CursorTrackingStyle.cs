using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Cursor tracking styles.
	/// </summary>
	[Serializable,Flags]
	[AnalyticType(Exclude=true)]
	public enum CursorTrackingStyle
	{
		/// <summary>
		/// Tracker | Popup (3) selects both but has no name.
		/// </summary>
		None=0x00000000,
		Tracker=0x00000001,
		Popup=0x00000002
	}
}
