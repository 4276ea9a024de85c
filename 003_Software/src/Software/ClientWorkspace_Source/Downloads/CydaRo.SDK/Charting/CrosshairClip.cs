using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Crosshair clipping types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum CrosshairClip
	{
		/// <summary>
		/// Not a flags enum: X is 0 and XAndY is 2, not X | Y.
		/// </summary>
		X, Y, XAndY, XOrY
	}
}
