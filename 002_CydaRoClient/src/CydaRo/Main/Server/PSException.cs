using System;
using CydaRo.SDK;

namespace A
{
	/// <summary>
	/// Variation of <see cref="PSException"/> that carries a portfolio error code.
	/// </summary>
	public sealed class PortfolioException : PSException
	{
		#region Fields

		private PSExceptionCode m_exceptionCode;

		#endregion

		#region Constructors

		public PortfolioException(PSExceptionCode exceptionCode)
		{
			m_exceptionCode = exceptionCode;
		}

		public PortfolioException(PSExceptionCode exceptionCode, string message) : base(message)
		{
			m_exceptionCode = exceptionCode;
		}

		public PortfolioException(PSExceptionCode exceptionCode, string message, string innerException) : base(message, innerException)
		{
			m_exceptionCode = exceptionCode;
		}

		public PortfolioException(PSExceptionCode exceptionCode, Exception innerException) : base(innerException)
		{
			m_exceptionCode = exceptionCode;
		}

		public PortfolioException(PSExceptionCode exceptionCode, string message, Exception innerException)
			: base(message, innerException)
		{
			m_exceptionCode = exceptionCode;
		}

		public PortfolioException(
			PSExceptionCode exceptionCode, string message, string uri, Exception innerException
		)
			: base(message, uri, innerException)
		{
			m_exceptionCode = exceptionCode;
		}
		#endregion

		//

		public static string GetExceptionString(PSExceptionCode ec)
		{
			switch (ec)
			{
				case PSExceptionCode.NoError:
					return IH.sNoError;
				case PSExceptionCode.InvalidPortfolioStrategyFormat:
					return IH.sInvalidPortfolioStrategyFormat;
				case PSExceptionCode.InvalidPortfolioSymbolListFormat:
					return IH.sInvalidPortfolioSymbolListFormat;
				case PSExceptionCode.InvalidPortfolioTestingAccountFormat:
					return IH.sInvalidPortfolioTestingAccountFormat;
				case PSExceptionCode.InvalidPortfolioTestingDataSourceFormat:
					return IH.sInvalidPortfolioTestingDataSourceFormat;
				case PSExceptionCode.InvalidPortfolioTradingAccountFormat:
					return IH.sInvalidPortfolioTradingAccountFormat;
				case PSExceptionCode.InvalidPortfolioTradingDataSourceFormat:
					return IH.sInvalidPortfolioTradingDataSourceFormat;
				case PSExceptionCode.NoAccounts:
					return IH.sNoAccounts;
				case PSExceptionCode.NoMarkets:
					return IH.sNoMarkets;
				case PSExceptionCode.NoPortfolios:
					return IH.sNoPortfolios;
				case PSExceptionCode.NoStrategies:
					return IH.sNoStrategies;
				case PSExceptionCode.NoSymbolLists:
					return IH.sNoSymbolLists;
				case PSExceptionCode.NoSymbols:
					return IH.sNoSymbols;
				case PSExceptionCode.NoTestPeriods:
					return IH.sNoTestPeriods;
				case PSExceptionCode.ObjectPositionsNotAllowed:
					return IH.sObjectPositionsNotAllowed;
				case PSExceptionCode.ObjectTradingNotAllowed:
					return IH.sObjectTradingNotAllowed;
				case PSExceptionCode.TradeManagerInit:
					return IH.sTradeManagerInit;
				case PSExceptionCode.UnknownError:
					return IH.sUnknownError;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		public PSExceptionCode ExceptionCode
		{
			get { return m_exceptionCode; }
		}

		public override string Message
		{
			get
			{
				string m = GetExceptionString(m_exceptionCode);
				switch (m_exceptionCode)
				{
					case PSExceptionCode.InvalidPortfolioStrategyFormat:
					case PSExceptionCode.InvalidPortfolioSymbolListFormat:
					case PSExceptionCode.InvalidPortfolioTestingAccountFormat:
					case PSExceptionCode.InvalidPortfolioTestingDataSourceFormat:
					case PSExceptionCode.InvalidPortfolioTradingAccountFormat:
					case PSExceptionCode.InvalidPortfolioTradingDataSourceFormat:
						return base.GetMessage(m);
					case PSExceptionCode.ObjectPositionsNotAllowed:
					case PSExceptionCode.ObjectTradingNotAllowed:
						return base.GetMessage2(m);
					default:
						return m;
				}
			}
		}
	}
}
