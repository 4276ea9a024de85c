using System;
using System.ComponentModel;
using System.Xml.Serialization;

using CydaRo.SDK.Miscellaneous;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Provides a base class all plugin writers should derive from in order to
	/// expose interfaces that are recognized by SandBox, and keyed under
	/// interface-specific registry keys. SandBox dynamically loads plugins
	/// when it queries the registry. All dll files placed in the SandBox directory
	/// are checked for compilance if the registry says so. If the relevant
	/// interface is keyed in the registry for that plguin def file, then the plugin
	/// will be loaded when the proper hooks are available in the main running
	/// application.
	/// </summary>
	/// <seealso cref="PluginEventArgs"/>
	/// <seealso cref="PluginCancelEventArgs"/>
	/// <seealso cref="PluginCollection"/>
	/// <seealso cref="PluginUserControl"/>
	/// <seealso cref="IDataSourcePlugin"/>
	/// <seealso cref="IFormsPlugin"/>
	/// <seealso cref="IGraphPlugin"/>
	/// <seealso cref="IImportPlugin"/>
	/// <seealso cref="IProviderPlugin"/>
	/// <seealso cref="IScreenPlugin"/>
	/// <seealso cref="ISymbolLookupPlugin"/>
	public abstract class Plugin : Settable, ILockObject, IPluginGetPersistenceData
	{
		public Plugin()
		{
		}

		//	I sure wish I could restrict this property based on the derived,
		//	concrete plugin class types, but this is not possible in .NET. But
		//	when the plugin gets hooked up in the App framework, the
		//	XPluginWrapper ensures the relevant interface of the derived plugin
		//	class correctly reports the applicable location for this plugin
		//	(e.g. TaskBar vs StatusBar vs TickerTape etc.)
		//
		//	I can rectify this problem by changing the plugin framework and
		//	not allow different plugin interfaces to be implemented in the
		//	same derived class, but I want to leave my options open for more
		//	complicated plugins.
		[XmlIgnore()]
		[Browsable(false)]
		public virtual PluginPosition Position
		{
			get
			{
				return PluginPosition.None;
			}
			set
			{
				if (value != PluginPosition.None)
					throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
			}
		}

		#region IPluginGetPersistenceData Members
		public string GetPersistenceData()
		{
			return SerializeSettings();
		}
		#endregion
	} // Plugin

	/// <summary>
	/// Provides the factory methods for instantiating a provider child object
	/// that manages the lifetime of the requested data for one ticker object.
	/// There are so many providers placed on a single computer that it makes
	/// a lot sense to represent them as child objects so that a single reference
	/// can track one instance of the data for a single ticker object. The
	/// lifetime management is left up to the SandBox application by type of
	/// provider child object as shown below:
	///  - <c>ProviderChildGeneric</c> is destroyed when the
	/// last registered client unregisters its reference.
	///  - <c>ProviderChildFundamentals</c> is destroyed when
	/// the user invokes the remove fundamentals menu item.
	///  - <c>ProviderChildQuote</c> is destroyed when the user
	/// invokes the remove quote data menu item. This also by-default
	/// destroys all associated time frame child objects.
	///  - <c>ProviderChildTimeFrame</c> is destroyed when the
	/// user invokes the remove data menu item (time frame specific). Note:
	/// This child object is not so specialized yet so this could have
	/// a lifetime that is different from those that use this object as graphs.
	///  - <c>ProviderChildIndustry</c> is destroyed when the
	/// user invokes the destroy industry menu item.
	///  - <c>ProviderChildSector</c> is destroyed when the
	/// user invokes the destroy sector menu item.
	///  - <c>ProviderChildLookup</c> is destroyed when the
	/// user invokes the destroy lookup menu item.
	/// <para>In the event, the user invokes the remove data menu item,
	/// the SandBox calls the remove data menu command which identifies
	/// that all the subordinate chind time frame objects are destroyed.
	/// The other descendants remain intact, since they are not specifically
	/// removed by the user, even the quote descendant. The next time the
	/// quote object requests the subordinate object that was removed by
	/// the user, the request is satisfies, since the quote object itself
	/// has not been destroyed.</para>
	/// <para>
	/// Each data provider has the responsibility to manager its own chidren. Since
	/// requests for data were so painful it seemed that the model of managing
	/// its own children made the most sense – it’s basically like using a wheel
	/// instead of reinventing the wheel – one less thing that the provider has
	/// to worry about..
	/// </para>
	/// <para>
	/// Child objects in general are never shared with the current set of
	/// data providers. A new object is typically allocated per request.
	/// The request object is used to identify the unique requests
	/// from the requests that have already been serviced. If, for example, the user
	/// requests realtime and non-historical data, and the provider requires
	/// historical data to build the realtime data, then two separate
	/// child objects are constructed for both data requests, but both
	/// will access the same provider, and both would construct the same
	/// data.
	/// </para>
	/// </summary>
	abstract public class ProviderChild : DisposableObject, IProviderChild
	{
		#region Private Members
		private								RecentUsed[]				m_clients;
		private								System.Exception			m_exception;
		private								ProviderPlugin				m_provider;
		private								ProviderRequest				m_request;
		private								ISymbol						m_symbol;
		private								DateTime					m_last_used = DateTime.MinValue;

		// Synchronization object
		private static readonly NamedLock	m_lock = new NamedLock("ProviderChildGenericLock");
		#endregion

		#region Public Methods
		public ProviderChild()
		{
		}

		public virtual void AddClient(IProviderChildClient newClient)
		{
			lock (m_lock)
			{
				if (m_clients == null)
				{
					m_clients = new RecentUsed[1];
					m_clients[0] = new RecentUsed(newClient);
				}
				else
				{
					bool	add_new_client = false;
					int		length;
					int		index;

					for (index = 0, length = m_clients.Length; index < length; ++index)
					{
						RecentUsed		used = m_clients[index];
						if (used.Client == newClient)
						{
							used.MarkedUsed();
							add_new_client = true;
							break;
						}
					}

					if (!add_new_client)
					{
						int			newLength = m_clients.Length;
						Array.Resize(ref m_clients, newLength + 1);

						m_clients[newLength] = new RecentUsed(newClient);
					}
				}
			}
		}

		public void ForAllClients(Action<IProviderChildClient> action)
		{
			RecentUsed[]		clients = Clients;
			if (clients != null)
			{
				int length = clients.Length;
				for (int index = 0; index < length; ++index)
				{
					RecentUsed		used = clients[index];
					action(used);
				}
			}
		}

		public virtual bool RemoveClient(IProviderChildClient oldClient)
		{
			bool	all_finished = false;
			lock (m_lock)
			{
				int length = (m_clients != null) ? m_clients.Length : 0;

				for (int index = 0; index < length; ++index)
				{
					RecentUsed		recent = m_clients[index];
					if (recent.Client == oldClient)
					{
						//	Mark the client as expired, and begin the lazy
						//	deallocation process. Do not delete anything.
						//	The next time around the client will be given
						//	the responsibility of cleaning up.
						if (recent.MarkForExpiry())
						{
							//	Are we the last client?
							if (length == 1)
							{
								//	Collect the memory used
								all_finished = true;
								m_clients = null;
							}
							else
							{
								//	There are more clients remaining...
								//	Not Yet...
								for (++index; index < length; ++index)		// Skip ourself
								{
									m_clients[index - 1] = m_clients[index];
								}
								
								Array.Resize(ref m_clients, length - 1);
							}
						}
						break;
					}
				}
			}
			return all_finished;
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

		#region IProviderChild Members
		public virtual void AbortRequest()
		{
			bool		bProcessed;

			try
			{
				EnterLock();

				// Is it really being processed?
				if (m_request == null)
				{
					bProcessed = false;
				}
				else
				{
					bProcessed = true;

					// Set the request to aborted
					m_request.Processed = true;

					// Notify the SDK immediately, since the caller cannot handle
					// a request to abort without receiving a notification of some
					// kind.
				}
			}
			finally
			{
				ExitLock();
			}

			if (bProcessed)
			{
				NotifyRequestAborted();

				// Invalidate the request
				try
				{
					EnterLock();

					// The SDK might have inadvertently marked this (in so many
					// different ways) so make sure we don't infringe the 
					// clients request in any way.
					//
					// This issue arises from a multithreading collision in
					// the request processing code.
					if (m_request != null)
					{
						m_request.ProviderChild = null;
						m_request = null;
					}
				}
				finally
				{
					ExitLock();
				}
			}
		}

		public IProviderPlugin Provider
		{
			get
			{
				return m_provider;
			}
			set
			{
				ProviderPlugin		provider = value as ProviderPlugin;
				if (provider == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);

				m_provider = provider;
			}
		}

		public Exception Exception
		{
			get
			{
				return m_exception;
			}
			set
			{
				m_exception = value;
			}
		}

		public bool IsRequestPending
		{
			get
			{
				return (m_request != null);
			}
		}

		public DateTime LastUsedTime
		{
			get
			{
				return m_last_used;
			}
			set
			{
				m_last_used = value;
			}
		}

		public ISymbol Symbol
		{
			get
			{
				return m_symbol;
			}
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);

				m_symbol = value;
			}
		}

		public string Ticker
		{
			get
			{
				return m_symbol != null ? m_symbol.Ticker : String.Empty;
			}
		}
		#endregion

		public void SwapProvider(
			IProviderPlugin					oldProvider,
			IProviderPlugin					newProvider
			)
		{
			try
			{
				EnterLock();

				// We must be very careful when a provider requests a swap operation. At
				// the same time the provider responsible for serving this child was about
				// to deliver whatever data it had to this child that had just appeared
				// in our effective data cache. The DataDirectoryRecent class will delete
				// the child object we are pointing to now and perform a swap operation,
				// so we must be sure to blank out our reference pointer on the next
				// request for the object in this case.
				if (Object.ReferenceEquals(m_provider, oldProvider))
					Provider = newProvider;
			}
			finally
			{
				ExitLock();
			}
		}

		public void NotifyRequestAborted()
		{
			ForAllClients(client =>
				{
					IProviderSink			sink = client.DataSourceSink;
					if (sink == null)
						return;

					IProviderPlugin			provider = Provider;
					try
					{
						sink.OnRequestAborted(provider, client.ClientObject, this);
					}
					catch
					{
						// swallow the error
					}
				});
		}

		internal RecentUsed[] Clients
		{
			get
			{
				RecentUsed[]			clients;

				lock (m_lock)
				{
					clients = m_clients;
				}

				return clients;
			}
		}

		public ProviderRequest ProviderRequest
		{
			get
			{
				return m_request;
			}
			set
			{
				m_request = value;
			}
		}

		public ProviderRequestManager ProviderRequestManager
		{
			get
			{
				return m_request != null ? m_request.ProviderRequestManager : null;
			}
		}

		public abstract bool Historical
		{
			get;
		}
	} // ProviderChild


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
