using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// State flags of a fill renderer.
	/// </summary>
	[Serializable]
	[Flags]
	public enum FillFlags
	{
		None = 0x0,
		InDraw = 0x1,
		DisposeBrush = 0x2,
		IsNullified = 0x4,
		PropertyLock = InDraw | DisposeBrush,
	}
}
