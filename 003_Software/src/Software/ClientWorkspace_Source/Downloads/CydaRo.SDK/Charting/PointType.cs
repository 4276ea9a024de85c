using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Point types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum PointType
	{
		/// <summary>
		/// Block is 0, so it is the default point.
		/// </summary>
		Block, Dot, DownArrow, Plus, UpArrow, X
	}
}
