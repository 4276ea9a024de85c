using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Flags collected by OverlayUsage.
	/// </summary>
	[Serializable]
	[Flags]
	public enum OverlayUsageStyle
	{
		None = 0x0,
		Background = 0x1,
		ShowLegend = 0x2,
	}
}
