using System;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Providers.ASCII
{
	/// <summary>
	/// Supplies the plugin items of this assembly to the host.
	/// </summary>
	public class PluginProvider : IPluginProvider
	{
		public PluginItem[] Items
		{
			get { return new PluginItem[] { ASCIIDataSource.ItemDefinition }; }
		}

		public Version Version
		{
			get { return VersionInfo.Current; }
		}
	}
}
