using System;

namespace CydaRo.SDK.Plugins
{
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
} // CydaRo.SDK.Plugins
