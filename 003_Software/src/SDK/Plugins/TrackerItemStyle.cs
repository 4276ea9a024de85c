using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Style flags of a tracker item.
	/// </summary>
	[Serializable]
	[Flags]
	public enum TrackerItemStyle
	{
		None = 0x0,
		CanHide = 0x1,
		CanRemove = 0x2,
		DynamicLabel = 0x4,
		Hidden = 0x8,
		Numeric = 0x10,
		Image = 0x20,
	}
}
