using System;
using System.Diagnostics;
using CydaRo.SDK;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using CydaRo.SDK.Internal;
namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Base class to derive request managers from for Fundamentals, Quotes and Bars. Manages connections to providers, creation and 
	/// selecting between Quotes, Fundamentals providers, and Bars.
	/// </summary>
	public abstract class ProviderRequestManager: ThreadOwner
	{

		/// <summary>
		/// Set when the head request could not connect. ThreadProc then waits BlockedWait before
		/// retrying the same request.
		/// </summary>
		private bool m_requestBlocked;
		/// <summary>
		/// Set together with m_pendingInfo while provider requests are disallowed. ThreadProc keeps
		/// retrying TryConnect until it succeeds.
		/// </summary>
		private bool m_pending;
		private bool m_isInitialized;
		private ConnectionInfo m_pendingInfo;
		private PSList<IProviderRequestManagerClient> m_providerClients = new PSList<IProviderRequestManagerClient>();
		/// <summary>
		/// Manual-reset event that stays signalled while m_providerRequests is non-empty. It is set
		/// when the queue goes from empty to one entry and reset when the last entry is removed or
		/// the queue is cleared.
		/// </summary>
		private EventWaitHandle m_providerRequestEvent = new ManualResetEvent(false);

		private NamedQueue<ProviderRequest> m_providerRequests = new NamedQueue<ProviderRequest>("m_providerRequests");
		/// <summary>
		/// One SymbolData per ticker, shared by quotes, fundamentals and bars for that ticker.
		/// </summary>
		private SymbolDataTable m_recentTickers = new SymbolDataTable("isProvider.SymbolData");

		/// <summary>
		/// The custom format used for dates.
		/// </summary>
		public static readonly string DateFormat = "";
		/// <summary>
		/// The custom format used for combined dates and times.
		/// </summary>
		public static readonly string DateTimeFormat = "";
		/// <summary>
		/// The custom format used for times.
		/// </summary>
		public static readonly string TimeFormat = "";

		/// <summary>
		/// Initializes a new instance of <see cref="ProviderRequestManager"/>.
		/// </summary>
		public ProviderRequestManager()
		{
		}

		#region Provider Connections
		/// <summary>
		/// Adds a client to the internal client list.
		/// </summary>
		/// <param name="client">
		/// The client to add.  The RequestManager will call the clients OnMessage or OnQuote function when a message 
		/// or quote is received by the provider.
		/// </param>
		public void AddClient(IProviderRequestManagerClient client)
		{
			try
			{
				m_providerClients.EnterLock();
				m_providerClients.Add(client);
			}
			finally
			{
				m_providerClients.ExitLock();
			}
		}
		/// <summary>
		/// Determines if the Provider is Active for any of the clients.
		/// </summary>
		public bool IsProviderActive
		{
			get
			{
				try
				{
					m_providerClients.EnterLock();
					int n = m_providerClients.Count;
					IProviderRequestManagerClient client;
					// The list lock is released around each callback so that a client can block or
					// call back into this object. The list may therefore change meanwhile: n caps
					// the loop at the starting count, the second test stops early if the list
					// shrank, and shifted indexes can make a client be skipped or visited twice.
					for (int i = 0; i < n && i < m_providerClients.Count; i++)
					{
						client = m_providerClients[i];
						try
						{
							m_providerClients.ExitLock();
							// A client that throws is treated as inactive, and the loop goes on to
							// the next client.
							if (client.IsProviderActive)
								return true;
						}
						catch { }
						finally
						{
							// The lock is re-entered even on the early return above, so the outer
							// finally's ExitLock stays balanced.
							m_providerClients.EnterLock();
						}
					}
				}
				finally
				{
					m_providerClients.ExitLock();
				}
				return false;
			}
		}

		/// <summary>
		/// Notifies all IProviderRequestManagerClients that the connection attempt succeeded.
		/// </summary>
		/// <param name="connectionInfo">
		/// The ConnectionInfo for the connection.
		/// </param>
		/// <remarks>
		/// Usually called in the Subclass when quote server connection is made;
		/// </remarks>
		public void NotifyConnected(ConnectionInfo connectionInfo)
		{
			try
			{
				m_providerClients.EnterLock();
				int n = m_providerClients.Count;
				IProviderRequestManagerClient client;
				// Same unlock-per-callback loop as IsProviderActive. An exception from one client
				// does not stop notification of the others.
				for (int i = 0; i < n && i < m_providerClients.Count; i++)
				{
					client = m_providerClients[i];
					try
					{
						m_providerClients.ExitLock();
						client.OnConnected(connectionInfo);
					}
					catch { }
					finally
					{
						m_providerClients.EnterLock();
					}
				}
			}
			finally
			{
				m_providerClients.ExitLock();
			}
		}

		/// <summary>
		/// Notifies all IProviderRequestManagerClients that there is no connection to the provider.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection.</param>
		/// <remarks>
		/// Usually called in the Subclass when quote server connection is lost;
		/// </remarks>
		public void NotifyDisconnected(ConnectionInfo connectionInfo)
		{
			try
			{
				m_providerClients.EnterLock();
				int n = m_providerClients.Count;
				IProviderRequestManagerClient client;
				// Same unlock-per-callback loop as IsProviderActive. An exception from one client
				// does not stop notification of the others.
				for (int i = 0; i < n && i < m_providerClients.Count; i++)
				{
					client = m_providerClients[i];
					try
					{
						m_providerClients.ExitLock();
						client.OnDisconnected(connectionInfo);
					}
					catch { }
					finally
					{
						m_providerClients.EnterLock();
					}
				}
			}
			finally
			{
				m_providerClients.ExitLock();
			}
		}

		/// <summary>
		/// Sends a custom message to each IProviderRequestManagerClient.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection.</param>
		/// <param name="oMessage">The message to send.</param>
		/// <remarks>
		/// Usually called in the Subclass when quote server has somthing to say;
		/// </remarks>
		public void NotifyMessage(ConnectionInfo connectionInfo, object oMessage)
		{
			try
			{
				m_providerClients.EnterLock();
				int n = m_providerClients.Count;
				IProviderRequestManagerClient client;
				// Same unlock-per-callback loop as IsProviderActive. An exception from one client
				// does not stop notification of the others.
				for (int i = 0; i < n && i < m_providerClients.Count; i++)
				{
					client = m_providerClients[i];
					try
					{
						m_providerClients.ExitLock();
						client.OnMessage(connectionInfo,oMessage);
					}
					catch { }
					finally
					{
						m_providerClients.EnterLock();
					}
				}
			}
			finally
			{
				m_providerClients.ExitLock();
			}
		}

		/// <summary>
		/// Removes the given client from the internal client list.
		/// </summary>
		/// <param name="client">
		/// The client to remove.
		/// </param>
		/// <param name="connectionInfo">
		/// The ConnectionInfo associated with the client.
		/// </param>
		/// <returns>
		/// Returns true if no clients remain, in which case a disconnect is requested.
		/// </returns>
		public bool RemoveClient(IProviderRequestManagerClient client, ConnectionInfo connectionInfo)
		{
			int nCount;
			try
			{
				m_providerClients.EnterLock();
				if (m_providerClients.Contains(client))
					m_providerClients.Remove(client);
				// The count is read under the same lock as the removal, so it reflects this
				// removal.
				nCount = m_providerClients.Count;
			}
			finally
			{
				m_providerClients.ExitLock();
			}
			bool b = (nCount == 0);
			// The disconnect is queued outside the list lock. It is also queued when the client
			// was not in the list but the list is empty.
			if (b)
				Disconnect(connectionInfo);
			return b;
		}

		/// <summary>
		/// Gets a value indicating whether any clients are registered.
		/// </summary>
		public bool HasClient
		{
			get
			{
				m_providerClients.EnterLock();
				bool b = m_providerClients.Count > 0;
				m_providerClients.ExitLock();
				return b;
			}
		}
		#endregion

		#region IQuotesProviderRequestManager Members
		#region Abstracts
		/// <summary>
		/// Gets the ConnectionStatus of the provider.  Usually implemented this property in the Subclass to return CydaRo.SDK.Plugins.ConnectionStatus based on a connection to 
		/// the webserver.
		/// </summary>
		/// <remarks>
		/// See CydaRo.SDK.Plugins.ConnectionStatus
		/// </remarks>
		public abstract ConnectionStatus ConnectionStatus
		{
			get;
		}

		/// <summary>
		/// Gets the wait handles the thread waits on when there is nothing to process.
		/// </summary>
		protected abstract EventWaitHandle[] ProviderRequestEvents
		{
			get;
		}
		#endregion
		#region Connection Methods
		/// <summary>
		/// Returns true if provider requests are allowed, and a connection is successfully made by the provider, based
		/// on <paramref name="connectionInfo"/>, false otherwise.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo to use to open a connection or investigate an existing connection.</param>
		/// <returns>
		/// Returns true if provider requests are allowed, and a connection is successfully made, false otherwise.
		/// </returns>
		protected bool TryConnect(ConnectionInfo connectionInfo)
		{
			// While provider requests are disallowed, the connection is remembered for ThreadProc
			// to retry. The pending state is only cleared by a successful connect; a failed
			// IsConnecting leaves it unchanged.
			if (!PSSDK.AllowProviderRequests)
			{
				m_pending = true;
				m_pendingInfo = connectionInfo;
				return false;
			}
			bool b = IsConnecting(connectionInfo);
			if (b)
			{
				m_pending = false;
				m_pendingInfo = null;
			}
			return b;
		}
		/// <summary>
		/// Abstract function to be overriden in derived classes to connect to the provider.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo object which defines the remote server and credentials to log on with.</param>
		/// <returns>Returns true if the connection is made.</returns>
		protected abstract bool IsConnecting(ConnectionInfo connectionInfo);

		/// <summary>
		/// Abstract function to be overriden in derived classes to disconnect from the provider.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection to close.</param>
		/// <returns>Returns true if the disconnection succeeded.</returns>
		protected abstract bool IsDisconnecting(ConnectionInfo connectionInfo);

		/// <summary>
		/// Gets a value indicating whether the provider is connected.
		/// </summary>
		public bool IsConnected
		{
			get { return ConnectionStatus == CydaRo.SDK.Plugins.ConnectionStatus.Connected; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this manager is initialized.
		/// </summary>
		public bool Initialized
		{
			get { return m_isInitialized; }
			protected set { m_isInitialized = value; }
		}

		/// <summary>
		/// Throws a <see cref="PSSDKException"/> if this manager is not initialized.
		/// </summary>
		public void CheckInitialized()
		{
			if (!Initialized)
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
		}
		#endregion
		#region Bar Request Methods
		/// <summary>
		/// Creates a new quote for the associated symbol.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connectionInfo object to connect to the Webserver as. This may be null, in which case it is assumed
		/// that any required connections are already up.
		/// </param>
		/// <param name="dataSource">The provider object which forms the basis for the new ProviderBase.</param>
		/// <param name="client">The client to add to the bars client list (may be null).</param>
		/// <param name="symbol">
		/// The opaque ISymbol symbol object to associate with the new bars.
		/// </param>
		/// <param name="interval">The desired interval of the new bar object.</param>
		/// <param name="nTotalBars">The number of bars requested.  Must be greater than or equal to 0.</param>
		/// <returns>
		/// Null if no bars can be provided, otherwise an opaque Bars object.  The internal bars request queue will be updated
		/// with a pending BarRequestType.Fill request if the current total bars is lower than requested.
		/// </returns>
		public Bars CreateBars(ConnectionInfo connectionInfo, IDataSourcePlugin dataSource, IProviderChildClient client,
			ISymbol symbol, Interval interval, int nTotalBars)
		{
			// The SymbolData lock is held for the whole method, so two callers for the same ticker
			// cannot both create quotes, fundamentals or bars for the same interval.
			SymbolData symbolData = GetSymbolData(symbol);
			Bars bars = null;
			Quotes quotes;
			Fundamentals fundamentals;
			bool fUpdateRequest;
			lock (symbolData)
			{
				try
				{
					// A failure to obtain quotes or fundamentals does not stop bar creation; the
					// bars simply get null for that part.
					quotes = GetQuotes(symbolData, connectionInfo, dataSource, client);
				}
				catch { quotes = null; }
				try
				{
					fundamentals = GetFundamentals(symbolData, connectionInfo, dataSource, client);
				}
				catch { fundamentals = null; }
				bars = symbolData.FindBars(interval);
				if (bars == null)
				{
					// CreateBars(bool) throws NotSupported unless a subclass overrides it. That
					// exception is not caught here and propagates to the caller.
					bars = CreateBars(false);
					bars.Provider = dataSource;
					bars.Fundamentals = fundamentals;
					bars.Interval = interval;
					bars.Quotes = quotes;
					bars.Symbol = symbol;
					bars.UsageStyle = bars.DefaultUsageStyle;

					symbolData.AddBars(bars);
				}
				fUpdateRequest = false;
				try
				{
					bars.EnterLock();
					bars.AddClient(client);
					bars.LastUsedTime = DateTime.Now;
					// TotalBars only grows, and a Fill request is queued only when it grows. With
					// 500 existing bars, a request for 300 queues nothing, while a request for 800
					// sets 800 and queues a Fill at the newest end.
					if (bars.TotalBars < nTotalBars)
					{
						bars.TotalBars = nTotalBars;
						fUpdateRequest = true;
					}
				}
				finally
				{
					bars.ExitLock();
				}
				if (fUpdateRequest)
				{
					BarRequest request = new BarRequest(this);
					request.Bars = bars;
					request.BarScroll = BarScroll.Newest;
					request.ConnectionInfo = connectionInfo;
					request.RequestType = BarRequestType.Fill;
					AddProviderRequest(request);
				}
			}
			return bars;
		}

		/// <summary>
		/// Creates a new fundamentals object for the associated symbol.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connectionInfo object to connect to the Webserver as. This may be null, in which case it is assumed
		/// that any required connections are already up.
		/// </param>
		/// <param name="dataSource">The provider object which forms the basis for the new ProviderBase.</param>
		/// <param name="client">The client to add to the fundamentals client list (may be null).</param>
		/// <param name="symbol">
		/// The opaque ISymbol symbol object to associate with the new fundamentals.
		/// </param>
		/// <returns>
		/// The Fundamentals object for the symbol.
		/// </returns>
		public Fundamentals CreateFundamentals(ConnectionInfo connectionInfo, IDataSourcePlugin dataSource, IProviderChildClient client,
			ISymbol symbol)
		{
			SymbolData symbolData = GetSymbolData(symbol);
			Fundamentals fundamentals;
			lock (symbolData)
			{
				try
				{
					// Quote errors are ignored here, but errors from GetFundamentals propagate to
					// the caller.
					GetQuotes(symbolData, connectionInfo, dataSource, client);
				}
				catch { }
				fundamentals = GetFundamentals(symbolData, connectionInfo, dataSource, client);
			}
			return fundamentals;
		}

		private Fundamentals GetFundamentals(SymbolData symbolData, ConnectionInfo connectionInfo, IDataSourcePlugin dataSource, IProviderChildClient client)
		{
			Fundamentals fundamentals = symbolData.Fundamentals;
			// Only a newly created Fundamentals gets an Initialize request. An existing one just
			// gains the client and a new LastUsedTime.
			bool fNew = fundamentals == null;
			if (fNew)
			{
				fundamentals = CreateFundamentals();
				fundamentals.Provider = dataSource;
				fundamentals.Symbol = symbolData.Symbol;
				symbolData.Fundamentals = fundamentals;
			}
			lock (fundamentals)
			{
				fundamentals.AddClient(client);                    
				fundamentals.LastUsedTime = DateTime.Now;
			}
			if (fNew)
			{
				FundamentalRequest fundamentalsRequest = new FundamentalRequest(this);
				fundamentalsRequest.Fundamentals = fundamentals;
				fundamentalsRequest.ConnectionInfo = connectionInfo;
				fundamentalsRequest.RequestType = FundamentalRequestType.Initialize;
				AddProviderRequest(fundamentalsRequest);
			}
			return fundamentals;
		}

		/// <summary>
		/// Creates a bars object for the specified symbol and attaches bars to it at the specified interval.
		/// If connectionInfo is not null, it will ensure connectivity as needed.
		/// </summary>
		/// <param name="connectionInfo">Connection to use in the event that a historical bars request is required (may be null - see remarks).</param>
		/// <param name="dataSource">The data source to add to the data history object.</param>
		/// <param name="client">The client to add to the bars client list (may be null).</param>
		/// <param name="symbol">The symbol to add to the bars history object.</param>
		/// <param name="interval">The interval at which to attach the bars to this bars object.</param>
		/// <param name="nTotalBars">The number of bars desired - must be greater than or equal to 0.</param>
		/// <param name="barScroll">The initial BarScroll parameter for the new bars if a bars request is required.</param>
		/// <returns>A reference to a bars object attached to the specified symbol and interval.</returns>
		public Bars CreateHistoryBars(ConnectionInfo connectionInfo, IDataSourcePlugin dataSource, IProviderChildClient client,
			ISymbol symbol, Interval interval, int nTotalBars, BarScroll barScroll)
		{
			SymbolData symbolData = GetSymbolData(symbol);
			Bars bars = null;
			Quotes quotes;
			Fundamentals fundamentals;
			lock (symbolData)
			{
				try
				{
					quotes = GetQuotes(symbolData, connectionInfo, dataSource, client);
				}
				catch { quotes = null; }
				try
				{
					fundamentals = GetFundamentals(symbolData, connectionInfo, dataSource, client);
				}
				catch { fundamentals = null; }
				// History bars are never looked up by interval. Every call creates and adds
				// another Bars object and always queues a Fill using the caller's barScroll.
				bars = CreateBars(true);
				bars.Provider = dataSource;
				bars.Symbol = symbol;
				bars.Fundamentals = fundamentals;
				bars.Interval = interval;
				bars.Quotes = quotes;
				bars.TotalBars = nTotalBars;
				bars.UsageStyle = bars.DefaultUsageStyle;
				symbolData.AddBars(bars);
				try
				{
					bars.EnterLock();
					bars.AddClient(client);
					bars.LastUsedTime = DateTime.Now;
				}
				finally
				{
					bars.ExitLock();
				}
				BarRequest request = new BarRequest(this);
				request.Bars = bars;
				request.BarScroll = barScroll;
				request.ConnectionInfo = connectionInfo;
				request.RequestType = BarRequestType.Fill;
				AddProviderRequest(request);
			}
			return bars;

		}

		#endregion
		#region Quote Request Methods
		/// <summary>
		/// Creates a new quote for the associated symbol.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connectionInfo object to connect to the Webserver as. This may be null, in which case it is assumed
		/// that any required connections are already up.
		/// </param>
		/// <param name="dataSource">The provider object which forms the basis for the new ProviderBase.</param>
		/// <param name="client">The client to add to the quotes client list (may be null).</param>
		/// <param name="symbol">
		/// The opaque ISymbol symbol object to associate with the new quote.
		/// </param>
		public Quotes CreateQuotes(ConnectionInfo connectionInfo, IDataSourcePlugin dataSource, IProviderChildClient client,
			ISymbol symbol)
		{
			SymbolData symbolData = GetSymbolData(symbol);
			Quotes quotes;
			lock (symbolData)
			{
				quotes = GetQuotes(symbolData, connectionInfo, dataSource, client);
			}
			return quotes;
		}

		private Quotes GetQuotes(SymbolData symbolData, ConnectionInfo connectionInfo, IDataSourcePlugin dataSource, IProviderChildClient client)
		{
			Quotes quotes = symbolData.Quotes;
			// A Quotes object whose Clients list is null is treated as unusable and replaced, and
			// the replacement gets a new Initialize request.
			bool fNew = quotes == null || quotes.Clients == null;
			if (fNew)
			{
				quotes = CreateQuotes();
				quotes.Provider = dataSource;
				quotes.Symbol = symbolData.Symbol;
				symbolData.Quotes = quotes;
			}
			try
			{
				quotes.EnterLock();
				quotes.AddClient(client);
				quotes.LastUsedTime = DateTime.Now;
			}
			finally
			{
				quotes.ExitLock();
			}
			if (fNew)
			{
				QuoteRequest quoteRequest = new QuoteRequest(this);
				quoteRequest.Quotes = quotes;
				quoteRequest.ConnectionInfo = connectionInfo;
				quoteRequest.RequestType = QuoteRequestType.Initialize;
				AddProviderRequest(quoteRequest);
			}
			return quotes;
		}
		#endregion
		#region MoveBarsToReference
		/// <summary>
		/// Moves the given bars object to the specified IBarReference.  You will
		/// not receive an UpdateSwapProvider after this is complete, only UpdateBars.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection.</param>
		/// <param name="bars">The bars object to move.</param>
		/// <param name="barReference">The reference to move the bars to.</param>
		public void MoveBarsToReference(ConnectionInfo connectionInfo, Bars bars, IBarReference barReference)
		{
			// Only queues the move; it runs later on the request thread.
			BarRequest request = new BarRequest(this);
			request.BarReference = barReference;
			request.Bars = bars;
			request.ConnectionInfo = connectionInfo;
			request.RequestType = BarRequestType.MoveToReference;
			AddProviderRequest(request);
		}
		#endregion
		#region ScrollBars
		/// <summary>
		/// Causes the bars object to fill if they are not filled already, and will scroll to the specified BarScroll position.
		/// If <paramref name="barScroll"/> is ScrollAdjust, the bars will be scrolled so that
		/// BarsOnScreen reflects the current number of bars visible.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection.</param>
		/// <param name="bars">The bars object to act upon.</param>
		/// <param name="barScroll">
		/// Indicates the position and manner in which to scroll the bars object.
		/// </param>
		/// <param name="nDefaultBars">
		/// Specifies the default number of bars to fetch when the data is past that required to initially show the full number of bars
		/// needed on the chart.  This is all the visible bars plus the full action zone size.
		/// </param>
		public void ScrollBars(ConnectionInfo connectionInfo, Bars bars, BarScroll barScroll, int nDefaultBars)
		{
			BarRequest request = new BarRequest(this);
			request.Bars = bars;
			request.BarScroll = barScroll;
			request.ConnectionInfo = connectionInfo;
			request.RequestType = BarRequestType.Scroll;
			request.ScrollBars = nDefaultBars;
			AddProviderRequest(request);
		}
		#endregion
		#region ScrollBarsToTime
		/// <summary>				
		/// Causes the bars object to fill at least nTotalBars (if they are not filled already), and will scroll to the
		/// bar closest to the specified time.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection.</param>
		/// <param name="bars">The bars object to act upon.</param>
		/// <param name="tim">
		/// Indicates the time to scroll the bars object to; this positions the time at the right edge of the bars chart.
		/// </param>
		public void ScrollBarsToTime(ConnectionInfo connectionInfo, Bars bars, DateTime tim)
		{
			BarRequest request = new BarRequest(this);
			request.Bars = bars;
			request.RequestType = BarRequestType.ScrollToTime;
			request.ConnectionInfo = connectionInfo;
			request.ScrollTime = tim;
			AddProviderRequest(request);
		}
		#endregion
		#endregion

		#region Factory Methods
		/// <summary>
		/// Creates a new Bars object. Must be overridden in derived classes that support bars.
		/// </summary>
		/// <param name="fHistory">True if the bars are history bars.</param>
		/// <returns>The new Bars object.</returns>
		protected virtual Bars CreateBars(bool fHistory)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Creates a new Fundamentals object. Must be overridden in derived classes that support fundamentals.
		/// </summary>
		/// <returns>The new Fundamentals object.</returns>
		protected virtual Fundamentals CreateFundamentals()
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Creates a new Quotes object. Must be overridden in derived classes that support quotes.
		/// </summary>
		/// <returns>The new Quotes object.</returns>
		protected virtual Quotes CreateQuotes()
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}
		#endregion

		#region Date Helpers
		/// <summary>
		/// Formats the date part of <paramref name="tim"/> using <see cref="DateFormat"/>.
		/// </summary>
		/// <param name="tim">The time to format.</param>
		/// <returns>The formatted date.</returns>
		public static string GetDateString(DateTime tim)
		{
			return PSDateTime.FormatCustom(DateFormat, tim);
		}

		/// <summary>
		/// Parses a date and a time string using <see cref="DateTimeFormat"/>.
		/// </summary>
		/// <param name="sDate">The date string.</param>
		/// <param name="sTime">The time string.</param>
		/// <returns>The parsed value, or DateTime.MinValue if both are empty or parsing fails.</returns>
		public static DateTime GetDateTime(string sDate, string sTime)
		{
			if (!string.IsNullOrEmpty(sDate) || !string.IsNullOrEmpty(sTime))
			{
				try
				{
					string sDateTime = PSString.JoinSpace(sDate, sTime);
					return DateTime.ParseExact(sDateTime, DateTimeFormat, null);
				}
				catch { }
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Formats the time part of <paramref name="tim"/> using <see cref="TimeFormat"/>.
		/// </summary>
		/// <param name="tim">The time to format.</param>
		/// <returns>The formatted time.</returns>
		public static string GetTimeString(DateTime tim)
		{
			return PSDateTime.FormatCustom(TimeFormat, tim);
		}
		#endregion

		#region Provider Request Queue
		/// <summary>
		/// Stores the thread request event and the provider request event in the first two slots of <paramref name="handles"/>.
		/// </summary>
		/// <param name="handles">The array to fill.</param>
		protected void FillRequestEvents(ref EventWaitHandle[] handles)
		{
			// handles must hold at least two slots. Slot 0 is the thread-request event and slot 1
			// is the provider-request event.
			handles[0] = RequestEvent;
			handles[1] = m_providerRequestEvent;
		}

		/// <summary>
		/// Gets a value indicating whether a provider request is pending.
		/// </summary>
		public bool IsProviderRequestPending
		{
			// A zero timeout tests the manual-reset event without blocking or clearing it.
			get { return m_providerRequestEvent.WaitOne(0, false); }
		}

		/// <summary>
		/// Adds a request to the provider request queue.
		/// </summary>
		/// <param name="request">The request to add.</param>
		protected void AddProviderRequest(ProviderRequest request)
		{
			// Any request still outstanding on the same child is aborted and replaced by this one,
			// and the child's last exception is cleared, before the request is queued.
			ProviderChild child = request.ProviderChild;
			if (child != null)
			{
				child.AbortRequest();
				child.ProviderRequest = request;
				child.Exception = null;
			}
			try
			{
				m_providerRequests.EnterLock();
				m_providerRequests.Enqueue(request);
				// Only the empty-to-one transition sets the event. Because it is manual-reset, it
				// stays set for later additions.
				if (m_providerRequests.Count == 1)
					m_providerRequestEvent.Set();
			}
			finally
			{
				m_providerRequests.ExitLock();
			}
		}

		private void ClearProviderRequests()
		{
			try
			{
				m_providerRequests.EnterLock();
				m_providerRequests.Clear();
				// The clear and the reset happen under one lock, so the event never stays
				// signalled for an empty queue.
				m_providerRequestEvent.Reset();
			}
			finally
			{
				m_providerRequests.ExitLock();
			}
		}

		private void MarkChildRequestsProcessed(ProviderChild child)
		{
			try
			{
				m_providerRequests.EnterLock();
				foreach (ProviderRequest pr in m_providerRequests)
				{
					// Requests for the child are marked rather than removed. They still reach
					// Process, but without a connection attempt.
					if (pr.ProviderChild == child)
						pr.Processed = true;
				}
			}
			finally
			{
				m_providerRequests.ExitLock();
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Processes the request at the head of the provider request queue, connecting first if required.
		/// </summary>
		/// <returns>Returns true if a request was pending, false otherwise.</returns>
		protected virtual bool ProcessProviderRequest()
		{
			if (!m_providerRequestEvent.WaitOne(0, false))
				return false;
			ProviderRequest request = null;
			try
			{
				m_providerRequests.EnterLock();
				// Peek rather than Dequeue: the request stays at the head until Process returns
				// true, so a request that fails is retried on the next pass.
				if (m_providerRequests.Count > 0)
					request = m_providerRequests.Peek();
			}
			finally
			{
				m_providerRequests.ExitLock();
			}
			if (request == null)
			{
				// A signalled event with an empty queue is reset so the thread can go idle.
				m_providerRequestEvent.Reset();
				return false;
			}
			// A failed connect leaves the request at the head and marks the queue blocked. If
			// Process returns false, the request also stays at the head and m_requestBlocked keeps
			// its previous value.
			if (!request.Processed && !TryConnect(request.ConnectionInfo))
				m_requestBlocked = true;
			else if (request.Process())
			{
				m_requestBlocked = false;
				try
				{
					m_providerRequests.EnterLock();
					int nCount = m_providerRequests.Count;
					if (nCount > 0)
					{
						// Requests are only ever added at the tail, so the head is still the
						// request peeked above, provided no other thread removes entries in
						// between.
						m_providerRequests.Dequeue();
						if (nCount == 1)
							m_providerRequestEvent.Reset();
					}
				}
				finally
				{
					m_providerRequests.ExitLock();
				}
				// KeepAlive requests are left undisposed so that their owner can queue them again.
				if (!request.KeepAlive)
					request.Dispose();
			}
			return true;
		}
		#endregion

		#region Data Request Methods
		/// <summary>
		/// Adds a connect request to the queue of pending tasks.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection.</param>
		/// <remarks>
		/// This is a request, it will be placed at the end of the current queue and will be processed when that
		/// queue is emptied.
		/// </remarks>
		public void Connect(ConnectionInfo connectionInfo)
		{
			AddRequest(1, connectionInfo);
		}

		/// <summary>
		/// Adds a disconnect request to the queue of pending tasks.
		/// </summary>
		/// <param name="connectionInfo">The ConnectionInfo for the connection to close.</param>
		/// <remarks>
		/// This is a request, it will be placed at the end of the current queue and will be processed when that
		/// queue is emptied.
		/// </remarks>
		public void Disconnect(ConnectionInfo connectionInfo)
		{
			AddRequest(2, connectionInfo);
		}

		private bool ProcessRemoveChild(ProviderChild child)
		{
			// Outstanding requests for the child are marked before the child is disposed, so they
			// no longer try to connect.
			MarkChildRequestsProcessed(child);
			ISymbol symbol;
			// The child lock and the SymbolData lock are taken one after the other, never nested.
			lock (child)
			{
				symbol = child.Symbol;
			}
			SymbolData symbolData = GetSymbolData(symbol);
			lock (symbolData)
			{
				symbolData.RemoveChild(child);
			}
			child.Dispose();
			return true;
		}
		/// <summary>
		/// Adds a ProviderChildRequestType.RemoveChild to the queue of pending tasks to remove the child with the given client information.
		/// </summary>
		/// <param name="client">The IProviderRequestManagerClient to remove.</param>
		/// <param name="providerChild">The ProviderChild to remove the client from. If there are no more clients.</param>
		/// <returns>
		/// Returns true if the request was added, false otherwise.
		/// </returns>
		/// <remarks>
		/// This is a request, it will be placed at the end of the current queue and will be processed when that
		/// queue is emptied.  This is an asynchronous call, from this objects perspective.  However, it will
		/// signal the child that it was removed synchronously - for your convenience, as a result of this call.
		/// </remarks>
		public virtual bool RemoveChild(IProviderChildClient client, ProviderChild providerChild)
		{
			if (client == null || providerChild == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
			bool fRemove;
			lock(providerChild)
			{
				// Removal of the child is queued only when RemoveClient reports true; otherwise
				// the child stays in place.
				fRemove = providerChild.RemoveClient(client);
			}
			if (fRemove)
				AddRequest(5, providerChild);
			return fRemove;
		}
		#endregion

		#region SwapProvider
		/// <summary>
		/// Swaps the Provider of each active providerChild from <paramref name="oldProvider"/> to <paramref name="newProvider"/>.
		/// </summary>
		/// <param name="oldProvider">The old IDataSourcePlugin object to remove from the provider child</param>
		/// <param name="newProvider">The new IDataSourcePlugin to replace it with</param>
		public virtual void SwapProvider(IProviderPlugin oldProvider, IProviderPlugin newProvider)
		{
			try
			{
				// Each SymbolData's SwapProvider runs while the ticker table is locked, so no
				// ticker can be added midway through the swap.
				m_recentTickers.EnterLock();
				SymbolData symbolData;
				foreach (object value in m_recentTickers.Values)
				{
					symbolData = value as SymbolData;
					if (symbolData != null)
						symbolData.SwapProvider(oldProvider, newProvider);
				}
			}
			finally
			{
				m_recentTickers.ExitLock();
			}
		}
		#endregion

		#region SymbolData

		/// <summary>
		/// Queues a post request if no thread request is pending.
		/// </summary>
		protected void CheckPostRequest()
		{
			// The pending test and the enqueue happen under the same lock, so two callers cannot
			// both see an empty queue and each add a request.
			LockThreadQueue();
			if (!IsRequestPending)
				AddRequest(4);
			UnlockThreadQueue();
		}

		/// <summary>
		/// Creates the appropriate SymbolData subclass, or SymbolData if no derived classes are supported.
		/// </summary>
		/// <param name="symbol">The ISymbol to create the SymbolData instance for.</param>
		/// <returns>The new SymbolData instance.</returns>
		protected virtual SymbolData CreateSymbolData(ISymbol symbol)
		{
			return new SymbolData(symbol);
		}
		/// <summary>
		/// Looks for a SymbolData object associated with this ticker.
		/// </summary>
		/// <param name="sTicker">The ticker to look up.</param>
		/// <returns>A reference to a SymbolData object for the specified ticker if it exists in this object's cache, otherwise null.</returns>
		/// <remarks>
		/// This method does not create the ticker if it doesn't exist.
		/// </remarks>
		public SymbolData FindSymbolData(string sTicker)
		{
			try
			{
				m_recentTickers.EnterLock();
				// The return inside try still runs the finally, so the lock is released.
				return m_recentTickers.FindSymbolData(sTicker);
			}
			finally
			{
				m_recentTickers.ExitLock();
			}
		}
		/// <summary>
		/// Looks for a SymbolData object associated with this ticker's IProvider. If is does not exist, it creates it.
		/// </summary>
		/// <param name="symbol">The symbol to search on.</param>
		/// <returns>A reference to a SymbolData object for the specified ticker and dataprovider.</returns>
		/// <remarks>
		/// This method adds the requested SymbolData to the cache if it does not exist.
		/// </remarks>
		public SymbolData GetSymbolData(ISymbol symbol)
		{
			SymbolData symbolData;
			try
			{
				// Find-or-create runs under one lock, so concurrent callers for the same ticker
				// receive the same SymbolData.
				m_recentTickers.EnterLock();
				symbolData = m_recentTickers.FindSymbolData(symbol);
				if (symbolData == null)
				{
					symbolData = CreateSymbolData(symbol);
					m_recentTickers.AddSymbolData(symbolData);
				}
			}
			finally
			{
				m_recentTickers.ExitLock();
			}
			return symbolData;
		}
		#endregion

		#region ThreadOwner Overrides
		/// <summary>
		/// Starts the provider request manager thread.
		/// </summary>
		public override void Start()
		{
			StartThread(ThreadProc);
		}
		/// <summary>
		/// Stops the provider request manager thread.
		/// </summary>
		public override void Stop()
		{
			// Initialized is cleared before the stop request is queued. The request is queued only
			// if the thread is still alive.
			Initialized = false;
			StopThread(3);
		}
		#endregion

		#region ThreadProc
		/// <summary>
		/// Thread entry point.
		/// </summary>
		public void ThreadProc()
		{
			try
			{
				int nFetchErrorCount = 0;
				int nWaitTime = 0;
				ThreadRequest threadRequest = null;
				// The wait handles are read once, when the thread starts.
				EventWaitHandle[] eventHandles = ProviderRequestEvents;
				while (true)
				{
					// Queued thread requests take priority over provider requests, and each pass
					// handles at most one item.
					threadRequest = WaitForRequest(nWaitTime);
					if (threadRequest != null)
					{
						int nRequest = threadRequest.Request;
						switch ((ConnectionManagerRequest)nRequest)
						{
							case ConnectionManagerRequest.NoRequest:		// nothing to do
								threadRequest.Reply = true;
								break;
							case ConnectionManagerRequest.RemoveChild:
								threadRequest.Reply = ProcessRemoveChild(threadRequest.Data as ProviderChild);
								break;
							case ConnectionManagerRequest.IsConnecting:
								threadRequest.Reply = TryConnect(threadRequest.Data as ConnectionInfo);
								break;
							case ConnectionManagerRequest.IsDisconnecting: // disconnects from data source 
								threadRequest.Reply = IsDisconnecting(threadRequest.Data as ConnectionInfo);
								break;
							case ConnectionManagerRequest.Abort:           // close
								ClearProviderRequests();
								threadRequest.Reply = true;
								// Reply is set before the thread exits, so any DoRequest caller
								// waiting on this request receives an answer.
								return;
							case ConnectionManagerRequest.Unknown:
							default:
								threadRequest.Reply = false;
								break;
						}
						// After a thread request, the next pass polls again without waiting.
						nWaitTime = NoWait;
					}
					else if (!PSSDK.AllowProviderRequests)
						nWaitTime = ActiveWait;
					else if (m_pending)
					{
						// While the remembered connection keeps failing, the thread retries once
						// every ActiveWait (1000 ms).
						if (!TryConnect(m_pendingInfo))
							nWaitTime = ActiveWait;
						else
							nWaitTime = NoWait;
					}
					else if (ProcessProviderRequest())
					{
						// A blocked head request is retried after BlockedWait (100 ms); otherwise
						// the next pass does not wait.
						if (m_requestBlocked)
						{
							nFetchErrorCount++;
							nWaitTime = BlockedWait;
						}
						else
							nWaitTime = 0;
					}
					else
					{
						// When idle, the thread sleeps on the request events. While connected it
						// also wakes every ActiveWait (1000 ms); when not connected it waits with
						// no timeout.
						WaitHandle.WaitAny(eventHandles, IsConnected ? ActiveWait : -1, false);
						nWaitTime = NoWait;                    
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception that escapes the loop is reported and ends the thread.
				PSSDK.ShowError(ex);
			}
		}
		#endregion
	}
}
