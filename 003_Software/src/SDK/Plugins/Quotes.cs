namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The daily values and last tick a provider keeps for one symbol.
	/// </summary>
	public abstract class Quotes : ProviderChild, IQuotes
	{
		#region Private Members
		private								double m_dailyClose = double.NaN;
		private								double m_dailyHigh = double.NaN;
		private								double m_dailyLow = double.NaN;
		private								double m_dailyOpen = double.NaN;
		private								double m_dailyVolume = double.NaN;
		private								ITick m_lastTick = null;
		private								int m_openInterest = 0;
		private								double m_priorDailyClose = double.NaN;
		#endregion

		#region Public Methods
		public Quotes()
		{
		}

		abstract public bool ProcessRequest(QuoteRequest request);

		public void NotifyTick()
		{
			EnterLock();
			ITick		tick = m_lastTick;
			ExitLock();

			ForAllClients(client =>
				{
					IDataSourceSink			sink = client.DataSourceSink;
					if (sink == null)
						return;

					IDataSourcePlugin		provider = Provider as IDataSourcePlugin;
					try
					{
						sink.OnTick(provider, client.ClientObject, tick);
					}
					catch
					{
						// swallow the error
					}
				});
		}
		#endregion

		#region Public Properties
		public double DailyClose
		{
			get
			{
				return m_dailyClose;
			}
			set
			{
				m_dailyClose = value;
			}
		}

		public double DailyHigh
		{
			get
			{
				return m_dailyHigh;
			}
			set
			{
				m_dailyHigh = value;
			}
		}

		public double DailyLow
		{
			get
			{
				return m_dailyLow;
			}
			set
			{
				m_dailyLow = value;
			}
		}

		public double DailyOpen
		{
			get
			{
				return m_dailyOpen;
			}
			set
			{
				m_dailyOpen = value;
			}
		}

		public double DailyVolume
		{
			get
			{
				return m_dailyVolume;
			}
			set
			{
				m_dailyVolume = value;
			}
		}

		public ITick LastTick
		{
			get
			{
				return m_lastTick;
			}
			set
			{
				m_lastTick = value;
			}
		}

		public int OpenInterest
		{
			get
			{
				return m_openInterest;
			}
			set
			{
				m_openInterest = value;
			}
		}

		public double PriorDailyClose
		{
			get
			{
				return m_priorDailyClose;
			}
			set
			{
				m_priorDailyClose = value;
			}
		}

		public override bool Historical
		{
			get
			{
				return false;
			}
		}
		#endregion
	} // Quotes
} // CydaRo.SDK.Plugins
