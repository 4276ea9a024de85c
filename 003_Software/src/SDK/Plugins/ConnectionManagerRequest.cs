namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The thread requests a <see cref="ProviderRequestManager"/> processes.
	/// </summary>
	public enum ConnectionManagerRequest
	{
		Unknown = 0,
		IsConnecting = 1,
		IsDisconnecting = 2,
		Abort = 3,
		NoRequest = 4,
		RemoveChild = 5,
	}
}
