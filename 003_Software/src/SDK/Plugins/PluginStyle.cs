using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Type style bits an overlay gives its child plugins.
	/// </summary>
	[Flags]
	public enum PluginStyle : long
	{
		BoxStyle = 0x1L,
		ChartStyle = 0x2L,
		OverlayBox = TypeStyles.AllTypes & ~ChartStyle,
		OverlayChart = TypeStyles.AllTypes & ~BoxStyle,
		Exclude = 0x0C00000000000000L,
		ExcludeAll = 0x1000000000000000L,
	}
}
