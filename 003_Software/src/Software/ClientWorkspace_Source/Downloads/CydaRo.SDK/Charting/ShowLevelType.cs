using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Show level types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum ShowLevelType
	{
		/// <summary>
		/// AboveLevel is 0, so it is the default level style.
		/// </summary>
		AboveLevel, AtLevel, BelowLevel, InValueStack
	}
}
