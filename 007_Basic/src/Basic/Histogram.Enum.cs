using System;
using A;

namespace GALNENIA.Overlays.Basic.Histogram
{
	[Serializable]
	[Flags]
	[System.Reflection.Obfuscation(Exclude=true)]
	public enum HISTOGRAM_STYLE
	{
		NONE = 0x0000,
		SHOW_FRAME = 0x0001,
		ZERO_BASED = 0x0002
	}

	internal enum HistogramPluginIndexes
	{
		Source, Fill, FrameColor
	}

	internal enum HistogramValueIndexes
	{
		Source, Color, Color2, FrameColor
	}
}
