using System;
using A;

namespace GALNENIA.Overlays.Basic.PointLine
{
	[Serializable]
	[Flags]
	[System.Reflection.Obfuscation(Exclude=true)]
	public enum PointLineStyle
	{
		None = 0x0000,
		ShowLine = 0x0001,
		UseStep = 0x0002
	}
}
