using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Base class of the data provider plugins.
	/// </summary>
	[Serializable]
	public abstract class ProviderPlugin : Plugin, IProviderPlugin
	{
		public abstract ConnectionStatus ConnectionStatus
		{
			get;
		}

		public abstract bool Installed
		{
			get;
		}

		public abstract void Connect();

		public abstract void Disconnect();

		public abstract bool RemoveChild(IProviderChildClient client, IProviderChild providerChild);

		public abstract void SwapProvider(IProviderPlugin newProvider);
	}
}
