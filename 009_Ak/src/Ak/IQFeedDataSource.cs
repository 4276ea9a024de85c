using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using System;

namespace GALNENIA.Providers.IQFeed
{
	/// <summary>
	/// The IQFeed data provider: quotes, fundamentals and bars from IQConnect through the shared IQFeedRequestManager.
	/// </summary>
	[Serializable]
	public class IQFeedDataSource : ProviderPlugin, IDataSourcePlugin, IProviderRequestManagerClient
	{
		public static readonly PluginItem t = new PluginItem(typeof(IQFeedDataSource), PluginType.Provider, IQFeedResources.sIQFeed, 0L);

		private static readonly TimeSpan TradingDay = new TimeSpan(6, 30, 0);

		private IQFeedRequestManager m_manager;

		public IQFeedDataSource()
		{
		}

		public IBars CreateBars(IProviderChildClient client, ISymbol symbol, Interval interval, int nTotalBars)
		{
			return Manager.CreateBars(null, this, client, symbol, interval, nTotalBars);
		}

		public IFundamentals CreateFundamentals(IProviderChildClient client, ISymbol symbol)
		{
			return Manager.CreateFundamentals(null, this, client, symbol);
		}

		public IBars CreateHistoryBars(IProviderChildClient client, ISymbol symbol, Interval interval, int nTotalBars, BarScroll barScroll)
		{
			return Manager.CreateHistoryBars(null, this, client, symbol, interval, nTotalBars, barScroll);
		}

		public IQuotes CreateQuotes(IProviderChildClient client, ISymbol symbol)
		{
			return Manager.CreateQuotes(null, this, client, symbol);
		}

		public void MoveBarsToReference(IBars bars, IBarReference barReference)
		{
			Manager.MoveBarsToReference(null, bars as Bars, barReference);
		}

		public void ScrollBars(IBars bars, BarScroll barScroll, int nDefaultBars)
		{
			Manager.ScrollBars(null, bars as Bars, barScroll, nDefaultBars);
		}

		public void ScrollBarsToTime(IBars bars, DateTime tim)
		{
			Manager.ScrollBarsToTime(null, bars as Bars, tim);
		}

		/// <summary>
		/// The calendar days a history request reaches back to get <paramref name="nBars"/> bars of <paramref name="interval"/>,
		/// counting a trading day of six and a half hours and five trading days a week.
		/// </summary>
		public int OH(Interval interval, int nBars)
		{
			int barsPerDay = Math.Max(interval.BarsPerDay(TradingDay), 1);
			int days = (nBars + barsPerDay - 1) / barsPerDay;
			return days + (days + 4) / 5 * 2;
		}

		protected override bool PerformDisposeOperation()
		{
			bool bResult = base.PerformDisposeOperation();
			if (bResult)
			{
				try
				{
					EnterLock();
					if (m_manager != null)
					{
						if (m_manager.RemoveClient(this, null))
						{
							m_manager.Dispose();
						}
						m_manager = null;
					}
				}
				finally
				{
					ExitLock();
				}
			}
			return bResult;
		}

		private IQFeedRequestManager Manager
		{
			get
			{
				try
				{
					EnterLock();
					if (m_manager == null)
					{
						m_manager = IQFeedRequestManager.GetInstance(true);
						m_manager.AddClient(this);
					}
					return m_manager;
				}
				finally
				{
					ExitLock();
				}
			}
		}

		public override PluginItem Item => t;

		public override void Connect()
		{
			Manager.Connect(null);
		}

		public override ConnectionStatus ConnectionStatus
		{
			get
			{
				IQFeedRequestManager manager = m_manager;
				return manager != null ? manager.ConnectionStatus : ConnectionStatus.Disconnected;
			}
		}

		public override void Disconnect()
		{
			IQFeedRequestManager manager = m_manager;
			if (manager != null)
			{
				manager.Disconnect(null);
			}
		}

		public override bool Installed => true;

		public override bool RemoveChild(IProviderChildClient client, IProviderChild providerChild)
		{
			return Manager.RemoveChild(client, providerChild as ProviderChild);
		}

		public override void SwapProvider(IProviderPlugin newProvider)
		{
			Manager.SwapProvider(this, newProvider);
		}

		public bool HistoricalOnly => false;

		public bool RealTime => true;

		#region IProviderRequestManagerClient Members

		public bool IsProviderActive => true;

		public void OnConnected(ConnectionInfo connectionInfo)
		{
		}

		public void OnDisconnected(ConnectionInfo connectionInfo)
		{
		}

		public void OnMessage(ConnectionInfo connectionInfo, object oMessage)
		{
		}

		#endregion
	}
}
