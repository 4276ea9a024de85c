namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A client of a provider child: the sink it is notified through and the object passed back to it.
	/// </summary>
	public interface IProviderChildClient
	{
		object			ClientObject
		{
			get;
			set;
		}
		IDataSourceSink	DataSourceSink
		{
			get;
			set;
		}
	}
}
