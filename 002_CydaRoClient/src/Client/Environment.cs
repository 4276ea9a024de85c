using System;
using System.Threading;
using System.Windows.Forms;
using App.Interop;
using CydaRo.Client;
using CydaRo.Client.FEZAV;
using CydaRo.Client.Objects;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
	public static class ClientEnvironment
	{
		public static readonly string TaskBarInfo=DK.A(8679);
		private static ClientBaseManager m_baseManager=null;
		private static bool m_bModified=false;
		private static ClientManager m_clientManager=null;
		private static ClientType m_clientType=CydaRo.Client.ClientType.None;
		private static MessageLog m_message=null;
		private static ObjectLibrary m_objectManager=null;
		private static PluginManager m_pluginManager=null;
		private static ClientSymbolManager m_symbolManager=null;
		private static DateTime m_rtupdate=DateTime.MinValue;
		public static void Shutdown()
		{
			if(m_message != null)
			{
				m_message.Dispose();
				m_message=null;
			}
			if(m_symbolManager != null)
			{
				m_symbolManager.Dispose();
				m_symbolManager=null;
			}
			if(m_clientManager != null)
			{
				PSSDK.ClientManager=null;
				m_clientManager.Dispose();
				m_clientManager=null;
			}
			if(m_objectManager != null)
			{
				m_objectManager.Dispose();
				m_objectManager=null;
			}
			if(m_pluginManager != null)
			{
				PSSDK.PluginManager=null;
				m_pluginManager.Dispose();
				m_pluginManager=null;
			}
			if(m_baseManager != null)
			{
				PSSDK.BaseManager=null;
				m_baseManager.Dispose();
				m_baseManager=null;
			}
		}
		public static void Initialize(ClientType eClientType)
		{
			m_clientType=eClientType;
			RecordTable.Prefix=DK.A(8661);
			OffsetIndex.IndexPrefix=DK.A(8670);
			m_baseManager=new ClientBaseManager();
			PSSDK.BaseManager=m_baseManager;
			m_clientManager=new ClientManager();
			PSSDK.ClientManager=m_clientManager;
			m_pluginManager=new PluginManager();
			PSSDK.PluginManager=m_pluginManager;
			m_message=new MessageLog(AppDomain.CurrentDomain.BaseDirectory,IH.sMessages);
			if(HasClientType(ClientType.General))
			{
				m_symbolManager=new ClientSymbolManager();
				PSSDK.SymbolManager=m_symbolManager;
			}
			m_pluginManager.OnInitializing(m_clientManager.PluginsFolder);
			m_objectManager=new ObjectLibrary(AC.C(IH.sObjectLibraryFolder));
			m_objectManager.LoadObjects();
			if(HasClientType(ClientType.Workspace))
			{
				m_clientManager.LoadClient();
			}
		}
		public static void SetModified(CydaRo.SDK.Objects.INamedObject oNamedObject)
		{
			NamedObject oObject=oNamedObject as NamedObject;
			if(oObject != null)
			{
				oObject.Modified=m_bModified;
			}
		}
		public static void UpdateRealTime(CydaRo.SDK.Objects.INamedObject oNamedObject)
		{
			MarketObject oMarket=oNamedObject as MarketObject;
			if(oMarket == null)
			{
				return;
			}
			ILockObject oLock=MarketObject.RealTimeLock;
			if(Monitor.TryEnter(oLock))
			{
				try
				{
					try
					{
						DateTime oNow=oMarket.SessionTimeFromLocalTime(m_rtupdate);
						oMarket.SetLocalTime(true,oNow);
					}
					catch
					{
					}
				}
				finally
				{
					oLock.ExitLock();
				}
			}
		}
		public static void UpdateRealTime()
		{
			if(m_objectManager == null)
			{
				return;
			}
			m_rtupdate=DateTime.Now;
			m_objectManager.ForEachObject(CydaRo.SDK.Objects.ObjectType.Market,false,oM=>UpdateRealTime(oM));
		}
		public static CydaRo.SDK.Messages.MessageResult ProcessMessage(CydaRo.SDK.Messages.MessageCode eCode,CydaRo.SDK.Messages.MessageArgs oArgs)
		{
			return null;
		}
		public static ClientBaseManager BaseManager
		{
			get
			{
				return m_baseManager;
			}
		}
		public static ClientManager ClientManager
		{
			get
			{
				return m_clientManager;
			}
		}
		public static MessageLog Messages
		{
			get
			{
				return m_message;
			}
		}
		public static bool Modified
		{
			get
			{
				if(m_clientManager != null && m_clientManager.Modified)
				{
					return true;
				}
				if(m_objectManager != null && m_objectManager.Modified)
				{
					return true;
				}
				return false;
			}
			set
			{
				if(m_clientManager != null)
				{
					m_clientManager.Modified=value;
				}
				if(m_objectManager != null)
				{
					m_bModified=value;
					m_objectManager.ForEachObject(CydaRo.SDK.Objects.ObjectType.Named,true,oO=>SetModified(oO));
				}
			}
		}
		public static ObjectLibrary ObjectManager
		{
			get
			{
				return m_objectManager;
			}
		}
		public static PluginManager PluginManager
		{
			get
			{
				return m_pluginManager;
			}
		}
		public static bool HasAnyClientType(ClientType eClientType)
		{
			return (m_clientType & eClientType) != 0;
		}
		public static bool IsPluginTypeAllowed(CydaRo.SDK.Plugins.PluginType ePluginType)
		{
			PluginType oType=ePluginType;
			switch(oType)
			{
			case CydaRo.SDK.Plugins.PluginType.Value:
			case CydaRo.SDK.Plugins.PluginType.Overlay:
			case CydaRo.SDK.Plugins.PluginType.ScreenItem:
			case CydaRo.SDK.Plugins.PluginType.SignalItem:
				{
					return HasClientType(CydaRo.Client.ClientType.Analytics);
				}
			case CydaRo.SDK.Plugins.PluginType.Cell:
			case CydaRo.SDK.Plugins.PluginType.ChartFill:
			case CydaRo.SDK.Plugins.PluginType.ChartLine:
			case CydaRo.SDK.Plugins.PluginType.ChartPoint:
			case CydaRo.SDK.Plugins.PluginType.ObjectEdit:
				{
					return HasClientType(CydaRo.Client.ClientType.Cells);
				}
			case CydaRo.SDK.Plugins.PluginType.Provider:
				{
					return HasClientType(CydaRo.Client.ClientType.General);
				}
			}
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidType);
		}
		public static bool HasClientType(CydaRo.Client.ClientType eClientType)
		{
			return (m_clientType & eClientType) == eClientType;
		}
	}
}
