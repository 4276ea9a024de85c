namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Receives the notifications common to all provider children.
	/// </summary>
	public interface IProviderSink
	{
		void			OnRequestAborted(IProviderPlugin provider, object clientObject, IProviderChild child);
	}
}
