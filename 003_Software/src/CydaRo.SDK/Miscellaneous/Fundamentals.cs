using System;

namespace CydaRo.SDK.Plugins
{
	public abstract class Fundamentals : ProviderChild, IFundamentals
	{
		#region Private Members
		private								double m_52WeekHigh = double.NaN;
		private								double m_52WeekLow = double.NaN;
		private								double _AverageVolume = double.NaN;
		private								double _Beta = double.NaN;
		private								double _CalendarYearHigh = double.NaN;
		private								double _CalendarYearLow = double.NaN;
		private								double _CouponRate = double.NaN;
		private								double _CurrentAssets = double.NaN;
		private								double _CurrentLiabilities = double.NaN;
		private								double _DividendAmount = double.NaN;
		private								double _DividendRate = double.NaN;
		private								double _DividendYield = double.NaN;
		private								double _EPS5YearGrowthPercent = double.NaN;
		private								double _EPSCurrentYear = double.NaN;
		private								double _EPSNextYear = double.NaN;
		private								double _HistoricalVolatility = double.NaN;
		private								double _InstitutionalPercent = double.NaN;
		private								double _LongtermDebt = double.NaN;
		private								double _PriceEarningsRatio = double.NaN;
		private								double _SharesOutstanding = double.NaN;
		private								double _ShortInterest = double.NaN;
		private								double _SplitFactor1 = double.NaN;
		private								double _SplitFactor2 = double.NaN;
		private								double _StrikePrice = double.NaN;
		private								double _YearEndClose = double.NaN;
		private								int _FiscalYearEnd = 0;
		private								int _Precision = 0;
		private								int _NAICS = 0;
		private								int _SIC = 0;
		private								string _CompanyName = string.Empty;
		private								string _ExchangeRoot = string.Empty;
		private								string _FormatCode = string.Empty;
		private								string _LEAPS = string.Empty;
		private								string _ListedMarket = string.Empty;
		private								string _RootOptionSymbols = string.Empty;
		private								string _SecurityType = string.Empty;
		private								DateTime m_52WeekHighDate = DateTime.MinValue;
		private								DateTime m_52WeekLowDate = DateTime.MinValue;
		private								DateTime _BalanceSheetDate = DateTime.MinValue;
		private								DateTime _CalendarYearHighDate = DateTime.MinValue;
		private								DateTime _CalendarYearLowDate = DateTime.MinValue;
		private								DateTime _ExdividendDate = DateTime.MinValue;
		private								DateTime _ExpirationDate = DateTime.MinValue;
		private								DateTime _LastDividendDate = DateTime.MinValue;
		private								DateTime _MaturityDate = DateTime.MinValue;
		private								DateTime _SplitFactor1Date = DateTime.MinValue;
		private								DateTime _SplitFactor2Date = DateTime.MinValue;
		#endregion

		#region Public Methods
		public Fundamentals()
		{
		}

		//	Implement this method if your data provider can
		//	support representing the request as historical data. If your
		//	data provider is not enabled for time frame data, then just
		//	unconditionally return false.
		//
		//	Returns 'true' if the request could be filled either synchronous
		//	or asynchronously. Set request.Processed to true in that case.
		//
		//	Returns 'false' if the data provider cannot satisfy the request.
		//
		//	The request.Exception is sent in the case of a failure to process
		//	in synchronous or asynchronous modes.
		abstract public bool ProcessRequest(FundamentalRequest request);
		#endregion

		#region Public Properties
		public double _52WeekHigh
		{
			get
			{
				return m_52WeekHigh;
			}
			set
			{
				m_52WeekHigh = value;
			}
		}

		public DateTime _52WeekHighDate
		{
			get
			{
				return m_52WeekHighDate;
			}
			set
			{
				m_52WeekHighDate = value;
			}
		}

		public double _52WeekLow
		{
			get
			{
				return m_52WeekLow;
			}
			set
			{
				m_52WeekLow = value;
			}
		}

		public DateTime _52WeekLowDate
		{
			get
			{
				return m_52WeekLowDate;
			}
			set
			{
				m_52WeekLowDate = value;
			}
		}

		public double AverageVolume
		{
			get
			{
				return _AverageVolume;
			}
			set
			{
				_AverageVolume = value;
			}
		}

		public DateTime BalanceSheetDate
		{
			get
			{
				return _BalanceSheetDate;
			}
			set
			{
				_BalanceSheetDate = value;
			}
		}

		public double Beta
		{
			get
			{
				return _Beta;
			}
			set
			{
				_Beta = value;
			}
		}

		public double CalendarYearHigh
		{
			get
			{
				return _CalendarYearHigh;
			}
			set
			{
				_CalendarYearHigh = value;
			}
		}

		public DateTime CalendarYearHighDate
		{
			get
			{
				return _CalendarYearHighDate;
			}
			set
			{
				_CalendarYearHighDate = value;
			}
		}

		public double CalendarYearLow
		{
			get
			{
				return _CalendarYearLow;
			}
			set
			{
				_CalendarYearLow = value;
			}
		}

		public DateTime CalendarYearLowDate
		{
			get
			{
				return _CalendarYearLowDate;
			}
			set
			{
				_CalendarYearLowDate = value;
			}
		}

		public string CompanyName
		{
			get
			{
				return _CompanyName;
			}
			set
			{
				_CompanyName = value;
			}
		}

		public double CouponRate
		{
			get
			{
				return _CouponRate;
			}
			set
			{
				_CouponRate = value;
			}
		}

		public double CurrentAssets
		{
			get
			{
				return _CurrentAssets;
			}
			set
			{
				_CurrentAssets = value;
			}
		}

		public double CurrentLiabilities
		{
			get
			{
				return _CurrentLiabilities;
			}
			set
			{
				_CurrentLiabilities = value;
			}
		}

		public double DividendAmount
		{
			get
			{
				return _DividendAmount;
			}
			set
			{
				_DividendAmount = value;
			}
		}

		public double DividendRate
		{
			get
			{
				return _DividendRate;
			}
			set
			{
				_DividendRate = value;
			}
		}

		public double DividendYield
		{
			get
			{
				return _DividendYield;
			}
			set
			{
				_DividendYield = value;
			}
		}

		public double EPS5YearGrowthPercent
		{
			get
			{
				return _EPS5YearGrowthPercent;
			}
			set
			{
				_EPS5YearGrowthPercent = value;
			}
		}

		public double EPSCurrentYear
		{
			get
			{
				return _EPSCurrentYear;
			}
			set
			{
				_EPSCurrentYear = value;
			}
		}

		public double EPSNextYear
		{
			get
			{
				return _EPSNextYear;
			}
			set
			{
				_EPSNextYear = value;
			}
		}

		public string ExchangeRoot
		{
			get
			{
				return _ExchangeRoot;
			}
			set
			{
				_ExchangeRoot = value;
			}
		}

		public DateTime ExdividendDate
		{
			get
			{
				return _ExdividendDate;
			}
			set
			{
				_ExdividendDate = value;
			}
		}

		public DateTime ExpirationDate
		{
			get
			{
				return _ExpirationDate;
			}
			set
			{
				_ExpirationDate = value;
			}
		}

		public int FiscalYearEnd
		{
			get
			{
				return _FiscalYearEnd;
			}
			set
			{
				_FiscalYearEnd = value;
			}
		}

		public string FormatCode
		{
			get
			{
				return _FormatCode;
			}
			set
			{
				_FormatCode = value;
			}
		}

		public double HistoricalVolatility
		{
			get
			{
				return _HistoricalVolatility;
			}
			set
			{
				_HistoricalVolatility = value;
			}
		}

		public double InstitutionalPercent
		{
			get
			{
				return _InstitutionalPercent;
			}
			set
			{
				_InstitutionalPercent = value;
			}
		}

		public DateTime LastDividendDate
		{
			get
			{
				return _LastDividendDate;
			}
			set
			{
				_LastDividendDate = value;
			}
		}

		public string LEAPS
		{
			get
			{
				return _LEAPS;
			}
			set
			{
				_LEAPS = value;
			}
		}

		public string ListedMarket
		{
			get
			{
				return _ListedMarket;
			}
			set
			{
				_ListedMarket = value;
			}
		}

		public double LongtermDebt
		{
			get
			{
				return _LongtermDebt;
			}
			set
			{
				_LongtermDebt = value;
			}
		}

		public DateTime MaturityDate
		{
			get
			{
				return _MaturityDate;
			}
			set
			{
				_MaturityDate = value;
			}
		}

		public int NAICS
		{
			get
			{
				return _NAICS;
			}
			set
			{
				_NAICS = value;
			}
		}

		public int Precision
		{
			get
			{
				return _Precision;
			}
			set
			{
				_Precision = value;
			}
		}

		public double PriceEarningsRatio
		{
			get
			{
				return _PriceEarningsRatio;
			}
			set
			{
				_PriceEarningsRatio = value;
			}
		}

		public string RootOptionSymbols
		{
			get
			{
				return _RootOptionSymbols;
			}
			set
			{
				_RootOptionSymbols = value;
			}
		}

		public string SecurityType
		{
			get
			{
				return _SecurityType;
			}
			set
			{
				_SecurityType = value;
			}
		}

		public double SharesOutstanding
		{
			get
			{
				return _SharesOutstanding;
			}
			set
			{
				_SharesOutstanding = value;
			}
		}

		public double ShortInterest
		{
			get
			{
				return _ShortInterest;
			}
			set
			{
				_ShortInterest = value;
			}
		}

		public int SIC
		{
			get
			{
				return _SIC;
			}
			set
			{
				_SIC = value;
			}
		}

		public double SplitFactor1
		{
			get
			{
				return _SplitFactor1;
			}
			set
			{
				_SplitFactor1 = value;
			}
		}

		public DateTime SplitFactor1Date
		{
			get
			{
				return _SplitFactor1Date;
			}
			set
			{
				_SplitFactor1Date = value;
			}
		}

		public double SplitFactor2
		{
			get
			{
				return _SplitFactor2;
			}
			set
			{
				_SplitFactor2 = value;
			}
		}

		public DateTime SplitFactor2Date
		{
			get
			{
				return _SplitFactor2Date;
			}
			set
			{
				_SplitFactor2Date = value;
			}
		}

		public double StrikePrice
		{
			get
			{
				return _StrikePrice;
			}
			set
			{
				_StrikePrice = value;
			}
		}

		public double YearEndClose
		{
			get
			{
				return _YearEndClose;
			}
			set
			{
				_YearEndClose = value;
			}
		}
		#endregion

		// -------------------------------------------------------------
		// Protected Methods
		// -------------------------------------------------------------
		protected override bool PerformDisposeOperation()
		{
			bool	bDisposed = base.PerformDisposeOperation();
			return bDisposed;
		}

		public override bool Historical
		{
			get
			{
				return false;
			}
		}

		public void NotifyFundamentalsChanged()
		{
			ForAllClients(client =>
				{
					IDataSourceSink			sink = client.DataSourceSink;
					if (sink == null)
						return;

					IDataSourcePlugin		provider = Provider as IDataSourcePlugin;
					try
					{
						sink.OnFundamentalsChanged(provider, client.ClientObject, this);
					}
					catch
					{
						// swallow the error
					}
				});
		}
	} // Fundamentals
} // CydaRo.SDK.Plugins
