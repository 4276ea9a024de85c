using System;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	[Serializable]
	[Flags]
	[System.Reflection.Obfuscation(Exclude=true)]
	public enum ThresholdFillStyle
	{
		NONE = 0x0000,
		SHOW_UPPER_LINE = 0x0001,
		SHOW_LOWER_LINE = 0x0002,
		USE_STEP = 0x0004
	}

	internal enum GraphDirection
	{
		FLAT, UP, DOWN
	}
}
