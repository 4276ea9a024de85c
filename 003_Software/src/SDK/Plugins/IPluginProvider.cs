using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Supplies the plugin items of a plugin assembly to the host.
	/// </summary>
	public interface IPluginProvider
	{
		PluginItem[]	Items
		{
			get;
		}
		Version			Version
		{
			get;
		}
	}
}
