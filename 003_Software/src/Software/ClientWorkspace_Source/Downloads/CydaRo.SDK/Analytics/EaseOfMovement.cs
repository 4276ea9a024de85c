using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Ease of movement types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum EaseOfMovementType
	{
		/// <summary>
		/// Implicit values 0, 1, 2; BoxRatio is the default.
		/// </summary>
		BoxRatio, MidpointMove, Value
	}
}
