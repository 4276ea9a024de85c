using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Bollinger Band types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum BollingerBandType
	{
		/// <summary>
		/// Members take implicit values 0, 1, 2 in order, so reordering changes stored values.
		/// </summary>
		UpperBand, MiddleLine, LowerBand,
	}
}
