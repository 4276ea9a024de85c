namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Helpers for <see cref="PluginType"/> values.
	/// </summary>
	public static class PluginTypes
	{
		public static bool IsPlugin(PluginType type)
		{
			return (type >= PluginType.Cell) && (type < PluginType.MaxType);
		}
	}
}
