using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Point fill types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum PointFill
	{
		/// <summary>
		/// Solid is 0, so it is the default fill.
		/// </summary>
		Solid, Framed, Filled
	}
}
