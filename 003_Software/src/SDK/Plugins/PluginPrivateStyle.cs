using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Private state flags of a plugin.
	/// </summary>
	[Flags]
	public enum PluginPrivateStyle : uint
	{
		None = 0x0,
		Initialized = 0x1,
		Disposed = 0x2,
		RequiresConstant = 0x4,
	}
}
