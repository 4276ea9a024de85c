using System;
using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Providers.ASCII
{
    /// <summary>
    /// Summary description for ASCIIDataSource.
    /// </summary>
	[System.Serializable]
	public class ASCIIDataSource : ProviderPlugin, IDataSourcePlugin, IObjectParent<ASCIIInterval>, IProviderRequestManagerClient
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ASCIIDataSource()
		{
		}
		
		public const long PluginId = 522L;

		private bool m_bInitError;
		private PSList<ASCIIInterval> m_intervals;
		private A.ASCIIRequestManager m_manager;

		/// <summary>
		/// The plugin item associated with this plugin.
		/// </summary>
		public static readonly PluginItem ItemDefinition = new PluginItem(typeof(ASCIIDataSource), PluginType.Provider, PluginNames.ASCIIProvider, PluginId);

		/// <summary>
		/// Convert the specified window reference to a bars object.
		/// </summary>
		/// <param name="client">Consumer associated with this request.</param>
		/// <param name="symbol">The symbol for these bars.</param>
		/// <param name="interval">The interval for these bars.</param>
		/// <param name="nTotalBars">
		/// The number of bars contained in the locked reference, plus an allocation
		/// for more bars added to the right.
		/// </param>
		/// <returns>Returns the resulting bars on success, or null.</returns>
		public IBars CreateBars(IProviderChildClient client, ISymbol symbol, Interval interval, int nTotalBars)
		{
			A.ASCIIRequestManager manager = Manager;
			return manager.CreateBars(null, this, client, symbol, interval, nTotalBars);
		}

		public IFundamentals CreateFundamentals(IProviderChildClient client, ISymbol symbol)
		{
			A.ASCIIRequestManager manager = Manager;
			return manager.CreateFundamentals(null, this, client, symbol);
		}

		/// <summary>
		/// Create a bars object for a chart window based on the historical bars
		/// available at the exchange. The bars object will derive its update information
		/// from the existing reference, and not the provider. That is, the reference
		/// can change without the bars attach/detach.
		/// </summary>
		/// <param name="client">Consumer associated with this request.</param>
		/// <param name="symbol">The symbol for these bars.</param>
		/// <param name="interval">The interval for these bars.</param>
		/// <param name="nTotalBars">
		/// The total bars to load into the bars object, which should be
		/// at least as much as the total in the chart window.
		/// </param>
		/// <param name="barScroll">
		/// An indication of where to move the bars relative to their initial
		/// position, which will be at the end of the bars.
		/// </param>
		/// <returns>Returns the resulting bars on success, or null.</returns>
		public IBars CreateHistoryBars(IProviderChildClient client, ISymbol symbol, Interval interval, int nTotalBars, BarScroll barScroll)
		{
			A.ASCIIRequestManager manager = Manager;
			return manager.CreateHistoryBars(null, this, client, symbol, interval, nTotalBars, barScroll);
		}

		public IQuotes CreateQuotes(IProviderChildClient client, ISymbol symbol)
		{
			A.ASCIIRequestManager manager = Manager;
			return manager.CreateQuotes(null, this, client, symbol);
		}

		/// <summary>
		/// Move bars to a bar reference. The operation depends on the properties of the
		/// bar reference. The bar reference can be changed between calls to this function,
		/// which is the reason for this function.
		/// </summary>
		/// <param name="bars">Bars to move.</param>
		/// <param name="barReference">How to move them.</param>
		public void MoveBarsToReference(IBars bars, IBarReference barReference)
		{
			A.ASCIIRequestManager manager = Manager;
			manager.MoveBarsToReference(null, bars as Bars, barReference);
		}

		/// <summary>
		/// Scroll bars by the specified amount.
		/// </summary>
		/// <param name="bars">Bars to scroll.</param>
		/// <param name="barScroll">An enumeration indicating how to scroll the bars.</param>
		/// <param name="nDefaultBars">
		/// When scrolling to an index greater than the total number of bars
		/// currently available, a buffer zone of this number of bars is added
		/// to the total bars currently available. The buffer is added at the
		/// beginning of the time period - oldest bars. This facilitates seamless
		/// scrolling without requesting more bars during the process.
		/// </param>
		public void ScrollBars(IBars bars, BarScroll barScroll, int nDefaultBars)
		{
			A.ASCIIRequestManager manager = Manager;
			manager.ScrollBars(null, bars as Bars, barScroll, nDefaultBars);
		}

		public void ScrollBarsToTime(IBars bars, DateTime tim)
		{
			A.ASCIIRequestManager manager = Manager;
			manager.ScrollBarsToTime(null, bars as Bars, tim);
		}

		protected override void _OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			base._OnDeserialized(context);
			
			if (Online || !HasDataSource || !HistoricalOnly || RealTime || m_intervals == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.NullPointerException);
			}
		}
		
		/// <summary>
		/// Release the manager, if necessary.
		/// </summary>
		/// <returns>Returns the result of the base implementation.</returns>
		protected override bool PerformDisposeOperation()
		{
			bool bResult = base.PerformDisposeOperation();

			if (!bResult)
			{
				return bResult;
			}
			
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
			return bResult;
		}
		
		/// <summary>
		/// Create the WinForms data source form.
		/// </summary>
		/// <returns>Returns the resulting form, or null.</returns>
		public override CydaRo.SDK.Controls.IPluginForm CreateForm()
		{
			return new A.IntervalsEditControl();
		}
		
        private A.ASCIIRequestManager Manager
        {
            get
            {
				return GetManager(true);
            }
        }
        
		private A.ASCIIRequestManager GetManager(bool bCreate)
		{
			try
			{
				EnterLock();
				if (m_manager == null)
				{
					if (bCreate)
					{
						try
						{
							m_manager = new A.ASCIIRequestManager();
							m_bInitError = false;
						}
						catch (Exception ex)
						{
							if (!m_bInitError)
							{
								m_bInitError = true;
								A.ASCIIRequestManager.OH(ex);
							}
						}
					}
				}
				return m_manager;
			}
			finally
			{
				ExitLock();
			}
		}
		
		/// <summary>
		/// This method will return the interval associated with this request.
		/// </summary>
		public ASCIIMatchType MatchInterval(ref ASCIIInterval pInfo, Interval interval)
		{
			pInfo = null;
			ASCIIMatchType po = ASCIIMatchType.None;
			uint nMultiple = 1;

			int nObject = ((System.Collections.Generic.List<ASCIIInterval>)m_intervals).Count;
			for (int i = 0; i < nObject; ++i)
			{
				ASCIIInterval oTest = ((System.Collections.Generic.List<ASCIIInterval>)m_intervals)[i];
				Interval intervalTest = oTest.Interval;
				if (intervalTest.Units == interval.Units)
				{
					if (intervalTest.Scale == interval.Scale)
					{
						// Exact match.
						pInfo = oTest;
						po = ASCIIMatchType.Exact;
						nMultiple = 1;
						break;
					}
					if (intervalTest.Scale < interval.Scale)
					{
						// Scale multiple.
						uint scale = interval.Scale / intervalTest.Scale;
						if (scale * intervalTest.Scale == interval.Scale && (po != ASCIIMatchType.ScaleMultiple || (po == ASCIIMatchType.ScaleMultiple && scale < nMultiple)))
						{
							pInfo = oTest;
							po = ASCIIMatchType.ScaleMultiple;
							nMultiple = scale;
						}
					}
				}
				else if (intervalTest.Units < interval.Units && interval.IsValidBase(intervalTest))
				{
					// Units multiple.
					uint units = (uint)(interval.Units - intervalTest.Units) * interval.Scale;
					if (po == ASCIIMatchType.None || (po == ASCIIMatchType.UnitsMultiple && units < nMultiple))
					{
						pInfo = oTest;
   						po = ASCIIMatchType.UnitsMultiple;
   						nMultiple = units;
					} 
				}
			}
			return po;
		}

		public ASCIIInterval CreateObject(ASCIIInterval next)
		{
			ASCIIInterval oNew = new ASCIIInterval(this);
			InsertObject(oNew, next);

			return oNew;
		}

		public void ForEachObject(System.Action<ASCIIInterval> action)
		{
			((System.Collections.Generic.List<ASCIIInterval>)m_intervals).ForEach(action);
		}

		public ASCIIInterval GetObject(int nObject)
		{
			return ((System.Collections.Generic.List<ASCIIInterval>)m_intervals)[nObject];
		}

		public int GetObjectIndex(ASCIIInterval interval)
		{
			return ((System.Collections.Generic.List<ASCIIInterval>)m_intervals).IndexOf(interval);
		}

		public void InsertObject(ASCIIInterval interval, ASCIIInterval next)
		{
			m_intervals.Insert(interval, next);
			interval.Parent = this;
			interval.OH();
		}

		public void MoveObject(ASCIIInterval o, ASCIIInterval oNext)
		{
			RemoveObject(o);
			InsertObject(o, oNext);
		}

		public int ObjectCount
		{
			get
			{
				return ((System.Collections.Generic.List<ASCIIInterval>)m_intervals).Count;
			}
		}

		public void RemoveObject(ASCIIInterval interval)
		{
			((System.Collections.Generic.List<ASCIIInterval>)m_intervals).Remove(interval);
			interval.Parent = null;
		}

		public void ReplaceObject(ASCIIInterval oNew, ASCIIInterval oOld)
		{
			InsertObject(oNew, oOld);
			RemoveObject(oOld);
		}

		public void SetObjectEnabled(ASCIIInterval interval, bool bEnabled)
		{
		}
		
		public override PluginItem Item
		{
			get
			{
				return ItemDefinition;
			}
		}

		public override void Connect()
		{
            A.ASCIIRequestManager manager = Manager;
			manager.Connect(null);
		}
			
		public override ConnectionStatus ConnectionStatus
		{
			get
			{
				return ConnectionStatus.Connected;
			}
		}
		
		public override void Disconnect()
		{
			A.ASCIIRequestManager manager = GetManager(false);
			if (manager != null)
			{
				manager.Disconnect(null);
			}
		}
		
		public override bool Installed
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Remove a specific object from the provider.
		/// </summary>
		/// <param name="client">Consumer associated with this request.</param>
		/// <param name="providerChild">The object to remove.</param>
		/// <returns>True on success, otherwise false.</returns>
		public override bool RemoveChild(IProviderChildClient client, IProviderChild providerChild)
		{
			A.ASCIIRequestManager manager = Manager;
			return manager.RemoveChild(client, providerChild as ProviderChild);
		}
		
		/// <summary>
		/// Swap this provider for the specified new provider. This function
		/// operates as if the functionality is actually happening, meaning that
		/// the parent portfolio for bars may actually change.
		/// </summary>
		/// <param name="newProvider">The new provider to use.</param>
		public override void SwapProvider(IProviderPlugin newProvider)
		{
			A.ASCIIRequestManager manager = Manager;
			manager.SwapProvider(this, newProvider);
		}
		
		#region IProviderRequestManagerClient Members
		/// <summary>
		/// True if this provider is active, is connected to a datastream, and
		/// is able to accept incoming requests.
		/// </summary>
		public bool IsProviderActive
		{
			get
			{
                return true;
			}
		}

		public void OnConnected(ConnectionInfo connectionInfo)
		{
		}
		
		public void OnDisconnected(ConnectionInfo connectionInfo)
		{
		}
		
		/// <summary>
		/// Message received from a non-ts provider which needs to be interpreted.
		/// </summary>
		/// <param name="connectionInfo"></param>
		/// <param name="oMessage"></param>
		public void OnMessage(ConnectionInfo connectionInfo, object oMessage)
		{
		}

		#endregion IProviderRequestManagerClient Members
		#region Settings Implementation
		/// <summary>
		/// Reset all settings information for this object to original defaults.
		/// </summary>
		public override void Clear()
		{
			if (m_intervals == null)
			{
				Intervals = new PSList<ASCIIInterval>();
			}
			base.Clear();
			m_intervals.SetCapacity(0);

			CreateObject(null);
		}

		/// <summary>
		/// Copy settings information to internal settings information.
		/// Applied is left intact.
		/// </summary>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ASCIIDataSource provider = o as ASCIIDataSource;
			
			base.Copy(o, bSet, bTotal);

			if (bTotal)
			{
				Intervals = provider.m_intervals.Clone(bSet, true);
			}
		}
			
		#endregion Settings Implementation
		#region Settings Abstract Implementation Protected		
		[System.Xml.Serialization.XmlArray("Intervals")]
		[System.Xml.Serialization.XmlArrayItem("Interval")]
		public PSList<ASCIIInterval> Intervals
		{
			get
			{
				return m_intervals;
			}
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.NullPointerException);
				} 
				
				ASCIIInterval interval;
				int nInterval = ((System.Collections.Generic.List<ASCIIInterval>)value).Count;
				
				for (int i = 0; i < nInterval; ++i)
				{
					interval = ((System.Collections.Generic.List<ASCIIInterval>)value)[i];
					if (interval == null)
					{
						throw new PSSDKException(PSSDKExceptionCode.NullPointerException);
					}
					interval.Parent = this;
					interval.OH();
				}
				m_intervals = value;
			}
		}

		#endregion Settings Abstract Implementation Protected
		#region Object Implementation
		/// <summary>
		/// Get the provider's related help topic.
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 2205;
			}
		}
		#endregion Object Implementation

		#region IDataSourcePlugin Members

		bool IDataSourcePlugin.HistoricalOnly
		{
			get
			{
				return base.HistoricalOnly;
			}
		}

		bool IDataSourcePlugin.RealTime
		{
			get
			{
				return base.RealTime;
			}
		}

		#endregion
	}
}
