/*
 * Declares the receiver of data-source notifications; its three methods have the same signatures
 * as the DSSinkOnBarsChanged, OnFundamentalsChanged and OnTick callback delegates.
 */
namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IDataSourceSink.
	/// </summary>
	public interface			IDataSourceSink	: IProviderSink
	{
		void			OnBarsChanged(IDataSourcePlugin dataSource, object clientObject, IBars bars, BarScroll barScroll, int nBars);
		void			OnFundamentalsChanged(IDataSourcePlugin dataSource, object clientObject, IFundamentals fundamentals);
		void			OnTick(IDataSourcePlugin dataSource, object clientObject, ITick tick);
	}
}
