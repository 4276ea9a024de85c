using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Swing types.
	/// </summary>
	[Serializable,Flags]
	[AnalyticType(Exclude=true)]
	public enum SwingType
	{
		/// <summary>
		/// HighLow is High | Low, so a High bit test also matches HighLow.
		/// </summary>
		High=0x01, Low=0x02, HighLow=0x03
	}
}
