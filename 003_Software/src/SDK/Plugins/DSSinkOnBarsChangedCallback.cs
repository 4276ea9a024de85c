namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for DSSinkOnBarsChangedCallback.
	/// </summary>
	public delegate void DSSinkOnBarsChangedCallback(IDataSourcePlugin dataSource, object clientObject, IBars bars, BarScroll barScroll, int nBars);
}
