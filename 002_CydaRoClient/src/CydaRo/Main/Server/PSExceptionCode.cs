using System;

namespace A
{
	/// <summary>
	/// Error codes carried by a <see cref="PortfolioException"/>.
	/// </summary>
	public enum PSExceptionCode
	{
		NoError,
		InvalidPortfolioStrategyFormat,
		InvalidPortfolioSymbolListFormat,
		InvalidPortfolioTestingAccountFormat,
		InvalidPortfolioTestingDataSourceFormat,
		InvalidPortfolioTradingAccountFormat,
		InvalidPortfolioTradingDataSourceFormat,
		NoAccounts,
		NoMarkets,
		NoPortfolios,
		NoStrategies,
		NoSymbolLists,
		NoSymbols,
		NoTestPeriods,
		ObjectPositionsNotAllowed,
		ObjectTradingNotAllowed,
		TradeManagerInit,
		UnknownError,
	}
}
