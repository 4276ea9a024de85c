/*
 * Declares read-only fundamental data: price highs and lows with their dates, dividend and
 * earnings figures, balance-sheet and share figures, volatility, option and bond terms, and
 * classification codes.
 */
using System;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IFundamentals.
	/// </summary>
	public interface				IFundamentals	: IProviderChild
	{
		/// <summary>
		/// The leading underscore keeps these names legal, since a C# identifier cannot begin with
		/// a digit.
		/// </summary>
		double		_52WeekHigh
		{
			get;
		}
		DateTime			_52WeekHighDate
		{
			get;
		}
		double		_52WeekLow
		{
			get;
		}
		DateTime			_52WeekLowDate
		{
			get;
		}
		double			AverageVolume
		{
			get;
		}
		DateTime			BalanceSheetDate
		{
			get;
		}
		double			Beta
		{
			get;
		}
		double			CalendarYearHigh
		{
			get;
		}
		DateTime			CalendarYearHighDate
		{
			get;
		}
		double			CalendarYearLow
		{
			get;
		}
		DateTime			CalendarYearLowDate
		{
			get;
		}
		string			CompanyName
		{
			get;
		}
		double			CouponRate
		{
			get;
		}
		double			CurrentAssets
		{
			get;
		}
		double			CurrentLiabilities
		{
			get;
		}
		double			DividendAmount
		{
			get;
		}
		double			DividendRate
		{
			get;
		}
		double			DividendYield
		{
			get;
		}
		double			EPS5YearGrowthPercent
		{
			get;
		}
		double			EPSCurrentYear
		{
			get;
		}
		double			EPSNextYear
		{
			get;
		}
		string			ExchangeRoot
		{
			get;
		}
		DateTime			ExdividendDate
		{
			get;
		}
		DateTime			ExpirationDate
		{
			get;
		}
		/// <summary>
		/// FiscalYearEnd is an int, while the other date-like members here are DateTime values.
		/// </summary>
		int				FiscalYearEnd
		{
			get;
		}
		string			FormatCode
		{
			get;
		}
		double			HistoricalVolatility
		{
			get;
		}
		double			InstitutionalPercent
		{
			get;
		}
		DateTime			LastDividendDate
		{
			get;
		}
		string			LEAPS
		{
			get;
		}
		string			ListedMarket
		{
			get;
		}
		double			LongtermDebt
		{
			get;
		}
		DateTime			MaturityDate
		{
			get;
		}
		/// <summary>
		/// NAICS and SIC are int codes, while ExchangeRoot, ListedMarket and SecurityType are
		/// strings.
		/// </summary>
		int				NAICS
		{
			get;
		}
		int				Precision
		{
			get;
		}
		double			PriceEarningsRatio
		{
			get;
		}
		string			RootOptionSymbols
		{
			get;
		}
		string			SecurityType
		{
			get;
		}
		double			SharesOutstanding
		{
			get;
		}
		double			ShortInterest
		{
			get;
		}
		int				SIC
		{
			get;
		}
		/// <summary>
		/// Two split factors are exposed, each with a DateTime of its own.
		/// </summary>
		double			SplitFactor1
		{
			get;
		}
		DateTime			SplitFactor1Date
		{
			get;
		}
		double			SplitFactor2
		{
			get;
		}
		DateTime			SplitFactor2Date
		{
			get;
		}
		double			StrikePrice
		{
			get;
		}
		double			YearEndClose
		{
			get;
		}
	}
}
