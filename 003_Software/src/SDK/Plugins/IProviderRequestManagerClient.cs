namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A client of a <see cref="ProviderRequestManager"/>, told about its connection and messages.
	/// </summary>
	public interface IProviderRequestManagerClient
	{
		bool			IsProviderActive
		{
			get;
		}
		void			OnConnected(ConnectionInfo connectionInfo);
		void			OnDisconnected(ConnectionInfo connectionInfo);
		void			OnMessage(ConnectionInfo connectionInfo, object oMessage);
	}
}
