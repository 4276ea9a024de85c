namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Identifies a connection of a <see cref="ProviderRequestManager"/> to its provider.
	/// </summary>
	public class ConnectionInfo
	{
	}
}
