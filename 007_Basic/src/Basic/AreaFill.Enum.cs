using System;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	[Serializable]
	[Flags]
	[System.Reflection.Obfuscation(Exclude=true)]
	public enum AreaFillOverlayStyle
	{
		None = 0x0000,
		ShowEdge = 0x0001,
		UseStep = 0x0002,
		ZeroBased = 0x0004
	}

	internal enum FillSide
	{
		Unknown, High, Low
	}
}
