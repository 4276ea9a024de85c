using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Directional movement types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum DMType
	{
		/// <summary>
		/// Implicit values run 0 (ADX) to 6 (DX) in declaration order.
		/// </summary>
		ADX, ADXR, DIPlus, DIMinus, DMPlus, DMMinus, DX
	}
}
