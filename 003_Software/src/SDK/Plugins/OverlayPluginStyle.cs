using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Display flags of an overlay plugin; the bits in AllPluginStyleBits are its plugin item style.
	/// </summary>
	[Serializable]
	[Flags]
	public enum OverlayPluginStyle : long
	{
		ShowInLegend = 0x1,
		ShowInTracker = 0x2,
		ShowValueLabels = 0x4,
		Background = 0x8,
		Hidden = 0x10,
		MaxPixels = 0x20,
		MinPixels = 0x40,
		ShowApplyToSymbol = 0x80,
		ShowCursorLabel = 0x100,
		ShowCrosshairs = 0x200,
		ShowGrid = 0x400,
		ShowSessionBreaks = 0x800,
		Sortable = 0x40000,
		AllPluginStyleBits = 0xFF000,
		ShowTicker = 0x100000,
		ShowTimeArea = 0x200000,
		ShowValuesOnLeft = 0x400000,
		ShowValuesOnRight = 0x800000,
	}
}
