namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A plugin that draws a cell.
	/// </summary>
	public interface ICellPlugin : IPlugin
	{
	}
}
