using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Label type.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum LabelType
	{
		/// <summary>
		/// None is 0, the value of an unset label type.
		/// </summary>
		None, Normal, Inverse
	}
}
