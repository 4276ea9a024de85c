using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// State flags of a line or point renderer.
	/// </summary>
	[Serializable]
	[Flags]
	public enum ObjectStyles
	{
		None = 0x0,
		AllowGradient = 0x1,
		InDraw = 0x2,
		BrushValid = 0x4,
		PenValid = 0x8,
	}
}
