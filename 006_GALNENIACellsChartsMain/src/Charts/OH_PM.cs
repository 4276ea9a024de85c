using System;

namespace GALNENIA.Cells.Charts.Chart
{
	[Serializable,
	 System.Reflection.Obfuscation(Exclude = true),
	 Flags]
	public enum ChartSymbolPageStyle
	{
		None = 0,
		Enabled = 0x01
	}

	[Serializable, 
	 Flags, 
	 System.Reflection.Obfuscation(Exclude = true)]
	public enum ChartCellStyle
	{    
		None = 0,
		CursorTracking = 0x01,
		ShowGrid = 0x02,
		ShowCrosshairs = 0x04,
		ShowLegend = 0x08,
		ShowTimeArea = 0x10,
		ShowValuesOnRight = 0x20,
		ShowValuesOnLeft = 0x40,
		ShowValueLabels = 0x80,
		ShowCursorLabel = 0x100,
		ShowPaneDividers = 0x200,
		ShowSessionBreaks = 0x400,
	}
}
