namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for DSSinkOnFundamentalsChangedCallback.
	/// </summary>
	public delegate void DSSinkOnFundamentalsChangedCallback(IDataSourcePlugin dataSource, object clientObject, IFundamentals fundamentals);
}
