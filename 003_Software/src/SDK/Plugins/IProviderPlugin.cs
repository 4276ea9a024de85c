namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A plugin that provides market data.
	/// </summary>
	public interface IProviderPlugin : IPlugin
	{
		ConnectionStatus	ConnectionStatus
		{
			get;
		}
		bool				Installed
		{
			get;
		}
		void				Connect();
		void				Disconnect();
		bool				RemoveChild(IProviderChildClient client, IProviderChild providerChild);
		void				SwapProvider(IProviderPlugin newProvider);
	}
}
