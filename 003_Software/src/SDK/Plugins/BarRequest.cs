namespace CydaRo.SDK.Plugins
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Messages;

	/// <summary>
	/// Provides support for getting bar data requests.
	/// </summary>
	public class BarRequest : ProviderRequest
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		public BarRequest(ProviderRequestManager parent)
			: base(parent)
		{
		}

		// The list of bars.
		private PSList<BarData> m_bdataList = new PSList<BarData>();

		// The reference.
		private IBarReference m_barReference = null;

		// The scroll.
		private BarScroll m_barScroll = BarScroll.None;

		// The base interval.
		private Interval m_ivLoaded = Interval.Empty;

		// The scroll count indicator.
		private int m_nScrollCount = 0;

		// The request type.
		private BarRequestType m_requestType = BarRequestType.None;

		// The end time.
		private DateTime m_timEnd = DateTime.MinValue;

		// The scroll time.
		private DateTime m_timScroll = DateTime.MinValue;

		// The start time.
		private DateTime m_timStart = DateTime.MinValue;

		/// <summary>
		/// Disposes the object.
		/// </summary>
		override protected bool PerformDisposeOperation()
		{
			bool bDispose = base.PerformDisposeOperation();
			if (bDispose)
			{
				if (m_bdataList != null)
				{
					m_bdataList.Dispose();
					m_bdataList = null;
				}
			}
			return bDispose;
		}

		/// <summary>
		/// Aborts the request.
		/// </summary>
		public override void AbortRequest(Exception exception)
		{
			base.AbortRequest(exception);
			m_requestType = BarRequestType.None;
		}

		/// <summary>
		/// Adds a bar to the list.
		/// </summary>
		public void AddBar(BarData bar)
		{
			m_bdataList.Add(bar);
		}

		/// <summary>
		/// Processes the request.
		/// </summary>
		public override bool Process()
		{
			bool bProcessed = Processed;
			if (!bProcessed)
			{
				Bars bars = Bars;
				try
				{
					if (Aborted)
					{
						throw new PSSDKException(PSSDKExceptionCode.Aborted);
					}
					else if (bars == null)
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
					}
					else
					{
						bars.EnterLock();
						bars.Exception = null;
						bool bOK = !bars.IsDisposed && Object.ReferenceEquals(bars.ProviderRequest, this);
						bars.ExitLock();
						if (!bOK)
						{
							throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
						}
					}
					if (bars.ProcessRequest(this))
					{
						Processed = true;
						bProcessed = true;
					}
				}
				catch (Exception exception)
				{
					AbortRequest(exception);
				}
			}
			return bProcessed;
		}

		/// <summary>
		/// The list of bars.
		/// </summary>
		public PSList<BarData> BarDataList => m_bdataList;

		/// <summary>
		/// A bar reference.
		/// </summary>
		public IBarReference BarReference
		{
			get
			{
				return m_barReference;
			}
			set
			{
				m_barReference = value;
			}
		}

		/// <summary>
		/// The target bars object.
		/// </summary>
		public Bars Bars
		{
			get
			{
				return ProviderChild as Bars;
			}
			set
			{
				ProviderChild = value;
			}
		}

		/// <summary>
		/// An optional scroll location.
		/// </summary>
		public BarScroll BarScroll
		{
			get
			{
				return m_barScroll;
			}
			set
			{
				m_barScroll = value;
			}
		}

		/// <summary>
		/// The base interval.
		/// </summary>
		public Interval BaseInterval
		{
			get
			{
				if (!m_ivLoaded.IsEmpty)
				{
					return m_ivLoaded;
				}
				else
				{
					return TargetInterval;
				}
			}
			set
			{
				m_ivLoaded = value;
			}
		}

		/// <summary>
		/// The scroll count for the request.
		/// </summary>
		public int ScrollBars
		{
			get
			{
				return m_nScrollCount;
			}
			set
			{
				m_nScrollCount = value;
			}
		}

		/// <summary>
		/// Is this an end-of-period time?
		/// </summary>
		public bool EndOfDay => BaseInterval.EndOfDay;

		/// <summary>
		/// The end time.
		/// </summary>
		public DateTime EndTime
		{
			get
			{
				return m_timEnd;
			}
			set
			{
				m_timEnd = value;
			}
		}

		/// <summary>
		/// Does the request have bar data?
		/// </summary>
		public bool HasBars => (m_bdataList.Count > 0);

		/// <summary>
		/// Is this an Intraday time?
		/// </summary>
		public bool Intraday => BaseInterval.Intraday;

		/// <summary>
		/// The request type.
		/// </summary>
		public BarRequestType RequestType
		{
			set
			{
				m_requestType = value;
			}
			get
			{
				return m_requestType;
			}
		}

		/// <summary>
		/// An optional scroll reference date (GMT).
		/// </summary>
		public DateTime ScrollTime
		{
			get
			{
				return m_timScroll;
			}
			set
			{
				m_timScroll = value;
			}
		}

		/// <summary>
		/// The start time.
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				return m_timStart;
			}
			set
			{
				m_timStart = value;
			}
		}

		/// <summary>
		/// The target interval.
		/// </summary>
		public Interval TargetInterval
		{
			get
			{
				Bars bars = Bars;
				if (bars != null)
				{
					bars.EnterLock();
					Interval iv = bars.Interval;
					bars.ExitLock();
					return iv;
				}
				else
				{
					return Interval.Empty;
				}
			}
		}
	}
}
