using System;
using A;

namespace GALNENIA.Overlays.Basic.Line
{
	[Serializable]
	[Flags]
	[QL(Exclude=true)]
	public enum LineOverlayStyle
	{
		Default = 0x0000,
		Step = 0x0001
	}
}
