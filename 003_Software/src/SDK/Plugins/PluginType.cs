using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The slots the plugin manager files plugin items under.
	/// </summary>
	[Serializable]
	public enum PluginType
	{
		None = -1,
		Cell,
		ChartFill,
		ChartLine,
		ChartPoint,
		ObjectEdit,
		Overlay,
		Provider,
		ScreenItem,
		SignalItem,
		Value,
		MaxType,
	}
}
