using System;
using A;

namespace GALNENIA.Overlays.Basic.Line
{
	[Serializable]
	[Flags]
	[System.Reflection.Obfuscation(Exclude=true)]
	public enum LineOverlayStyle
	{
		Default = 0x0000,
		Step = 0x0001
	}
}
