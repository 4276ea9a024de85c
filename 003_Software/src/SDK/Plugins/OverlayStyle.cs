using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// State flags of an overlay.
	/// </summary>
	[Serializable]
	[Flags]
	public enum OverlayStyle
	{
		None = 0x0,
		Enabled = 0x1,
		NotActive = 0x2,
		Sorting = 0x4,
	}
}
