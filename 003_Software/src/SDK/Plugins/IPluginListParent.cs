namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A plugin parent whose children are described by a list of plugin list items.
	/// </summary>
	public interface IPluginListParent : IPluginParent
	{
		PluginList			ChildPlugins
		{
			get;
		}
		PluginListItem[]	ListItems
		{
			get;
		}
	}
}
