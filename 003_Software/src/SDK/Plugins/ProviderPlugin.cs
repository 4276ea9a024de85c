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

		public const long OnlineStyle = 0x01;
		public const long HasDataSourceStyle = 0x02;
		public const long RealTimeStyle = 0x04;
		public const long HistoricalOnlyStyle = 0x08;

		public bool Online
		{
			get { return IsStyle(OnlineStyle); }
		}

		public bool HasDataSource
		{
			get { return IsStyle(HasDataSourceStyle); }
		}

		public bool RealTime
		{
			get { return IsStyle(RealTimeStyle); }
		}

		public bool HistoricalOnly
		{
			get { return IsStyle(HistoricalOnlyStyle); }
		}

		public abstract void Connect();

		public abstract void Disconnect();

		public abstract bool RemoveChild(IProviderChildClient client, IProviderChild providerChild);

		public abstract void SwapProvider(IProviderPlugin newProvider);
	}
}
