using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Dual side styles.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum DualSideStyle
	{
		/// <summary>
		/// None is 0, the value of an unset side.
		/// </summary>
		None, Before, After
	}
}
