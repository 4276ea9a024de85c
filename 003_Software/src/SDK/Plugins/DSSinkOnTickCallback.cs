namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for DSSinkOnTickCallback.
	/// </summary>
	public delegate void DSSinkOnTickCallback(IDataSourcePlugin dataSource, object clientObject, ITick tick);
}
