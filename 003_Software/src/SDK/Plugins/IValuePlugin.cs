namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A plugin that computes a value.
	/// </summary>
	public interface IValuePlugin : IPlugin
	{
	}
}
