using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Tick stop types.
	/// </summary>
	[Serializable,Flags]
	[AnalyticType(Exclude=true)]
	public enum TickStopStyle
	{
		None=0x00000000,
		Major=0x00000001,
		Minor=0x00000002,
		/// <summary>
		/// Both is Major | Minor.
		/// </summary>
		Both=0x00000003
	}
}
