namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Callback for <see cref="IProviderSink.OnRequestAborted"/>.
	/// </summary>
	public delegate void PSinkOnRequestAbortedCallback(IProviderPlugin provider, object clientObject, IProviderChild child);
}
