using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Fill types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum FillType
	{
		/// <summary>
		/// Gradient is 0, so it is the default fill.
		/// </summary>
		Gradient, Hatched, Solid
	}
}
