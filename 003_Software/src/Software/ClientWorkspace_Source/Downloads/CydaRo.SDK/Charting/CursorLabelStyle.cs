using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Cursor label styles.
	/// </summary>
	[Serializable,Flags]
	[AnalyticType(Exclude=true)]
	public enum CursorLabelStyle
	{
		/// <summary>
		/// X | Y (3) selects both labels but has no name.
		/// </summary>
		None=0x00000000,
		X=0x00000001,
		Y=0x00000002
	}
}
