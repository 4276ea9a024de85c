/*
 * Bar series for one ticker and interval. ProcessRequest sends Fill requests through
 * InitializeRequest and Scroll requests straight to RequestBars, which queues the request on the
 * manager's lookup client. For a historical fill, InitializeRequest first copies bars already held
 * by another series with the same symbol and interval, then requests only what is still missing.
 */
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Providers.IQFeed
{
	public class IQFeedBars : Bars
	{
		public override string LockName => DBB.A(2837);

		public IQFeedBars(bool historical)
			: base(historical)
		{
		}

		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			return result;
		}

		private bool InitializeRequest()
		{
			bool historical;
			CydaRo.SDK.Interval interval;
			int totalBars;
			string ticker;
			// Values are copied under the lock so the rest of the method works on a consistent
			// snapshot without holding the lock.
			try
			{
				base.EnterLock();
				historical = base.Historical;
				interval = base.Interval;
				totalBars = base.TotalBars;
				ticker = base.Ticker;
			}
			finally
			{
				base.ExitLock();
			}
			if (!historical)
			{
				return RequestBars((BarScroll)4);
			}
			BarRequest request = base.ProviderRequest as BarRequest;
			BarScroll barScroll = request.BarScroll;
			Bars sourceBars = null;
			int copiedBars = 0;
			if (barScroll == (BarScroll)4)
			{
				IQFeedRequestManager manager = ((CydaRo.SDK.Plugins.ProviderRequest)request).ProviderRequestManager as IQFeedRequestManager;
				SymbolData symbolData = manager.FindSymbolData(ticker);
				if (symbolData != null)
				{
					lock (symbolData)
					{
						sourceBars = symbolData.FindBars(interval);
						if (sourceBars == null)
						{
							sourceBars = symbolData.FindHistoryBars(interval);
							// FindHistoryBars can return this series itself, which must not be
							// used as its own source.
							if (sourceBars == this)
							{
								sourceBars = null;
							}
						}
					}
				}
			}
			if (sourceBars != null)
			{
				lock (sourceBars)
				{
					try
					{
						base.EnterLock();
						// Bars are copied only from a source that has no request pending, is live
						// or was filled with scroll value 4, and has the same usage style.
						if (!((ProviderChild)sourceBars).IsRequestPending)
						{
							if (!((ProviderChild)sourceBars).Historical || sourceBars.BarScroll == (BarScroll)4)
							{
								if (base.UsageStyle == sourceBars.UsageStyle)
								{
									InitializeBars();
									copiedBars = sourceBars.BarsFilled;
									// Example: a source holding 500 bars with a TotalBars of 300
									// copies 300 bars and returns without a new request.
									if (copiedBars > totalBars)
									{
										copiedBars = totalBars;
									}
									for (int i = 0; i < copiedBars; i++)
									{
										CopyBar(i, sourceBars, i);
									}
									base.BarsFilled = copiedBars;
								}
							}
						}
					}
					finally
					{
						base.ExitLock();
					}
				}
			}
			// Listeners are notified even when nothing was copied. After that, a full copy ends
			// here, a partial copy asks for the rest with scroll value 4, and no copy sends the
			// original scroll.
			base.NotifyBarsChanged(barScroll, copiedBars);
			if (copiedBars == totalBars)
			{
				return true;
			}
			if (copiedBars > 0)
			{
				return RequestBars((BarScroll)4);
			}
			return RequestBars(barScroll);
		}

		private bool RequestSingleVolume(BarRequest request)
		{
			throw new PSSDKException((PSSDKExceptionCode)56);
		}

		public override bool ProcessRequest(BarRequest request)
		{
			switch (request.RequestType)
			{
			case BarRequestType.Fill:
				return InitializeRequest();
			case BarRequestType.MoveToReference:
				return RequestSingleVolume(request);
			case BarRequestType.Scroll:
				return RequestBars(request.BarScroll);
			case BarRequestType.ScrollToTime:
				return RequestBarsAtTime(request.ScrollTime);
			default:
				throw new PSSDKException((PSSDKExceptionCode)40);
			}
		}

		private bool RequestBars(BarScroll barScroll)
		{
			BarRequest request = base.ProviderRequest as BarRequest;
			IQFeedRequestManager manager = ((CydaRo.SDK.Plugins.ProviderRequest)request).ProviderRequestManager as IQFeedRequestManager;
			if (manager.IsLookupReady)
			{
				InitializeBars();
				return manager.RequestBars(request);
			}
			return false;
		}

		private bool RequestBarsAtTime(System.DateTime time)
		{
			throw new PSSDKException((PSSDKExceptionCode)56);
		}
	}
}
