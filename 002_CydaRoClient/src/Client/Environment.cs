using System;
using System.Threading;
using System.Windows.Forms;
using CydaRo.Client;
using CydaRo.Client.Objects;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
	public static class ClientEnvironment
	{
		public static readonly string TaskBarInfo=DK.A(8679);
		private static QB m_baseManager=null;
		private static bool m_bModified=false;
		private static ClientManager m_clientManager=null;
		private static ClientType m_clientType=CydaRo.Client.ClientType.None;
		private static OF m_message=null;
		private static KG m_objectManager=null;
		private static QG m_pluginManager=null;
		private static MF m_symbolManager=null;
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
			DD.OH=DK.A(8661);
			ED.OH=DK.A(8670);
			m_baseManager=new QB();
			PSSDK.BaseManager=m_baseManager;
			m_clientManager=new ClientManager();
			PSSDK.ClientManager=m_clientManager;
			m_pluginManager=new QG();
			PSSDK.PluginManager=m_pluginManager;
			m_message=new OF(IH.sMessages,AppDomain.CurrentDomain.BaseDirectory);
			if(HasClientType(ClientType.General))
			{
				m_symbolManager=new MF();
				PSSDK.SymbolManager=m_symbolManager;
			}
			m_pluginManager.OH(m_clientManager.PluginsFolder);
			m_objectManager=new KG(AC.C(IH.sObjectLibraryFolder));
			m_objectManager.OH();
			if(HasClientType(ClientType.Workspace))
			{
				m_clientManager.OH();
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
						oMarket.OH(true,oNow);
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
			m_objectManager.ForEachObject(CydaRo.SDK.Objects.ObjectType.Workspace,false,oM=>UpdateRealTime(oM));
		}
		public static CydaRo.SDK.Messages.MessageResult ProcessMessage(CydaRo.SDK.Messages.MessageCode eCode,CydaRo.SDK.Messages.MessageArgs oArgs)
		{
			return null;
		}
		public static QB BaseManager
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
		public static OF Messages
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
					m_objectManager.ForEachObject(CydaRo.SDK.Objects.ObjectType.Chart | CydaRo.SDK.Objects.ObjectType.Clock | CydaRo.SDK.Objects.ObjectType.Media | CydaRo.SDK.Objects.ObjectType.Stream,true,oO=>SetModified(oO));
				}
			}
		}
		public static KG ObjectManager
		{
			get
			{
				return m_objectManager;
			}
		}
		public static QG PluginManager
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
			case CydaRo.SDK.Plugins.PluginType.Algo:
			case CydaRo.SDK.Plugins.PluginType.Chart:
			case CydaRo.SDK.Plugins.PluginType.Option:
				{
					return HasClientType(CydaRo.Client.ClientType.Analytics);
				}
			case CydaRo.SDK.Plugins.PluginType.Clock:
			case CydaRo.SDK.Plugins.PluginType.Grid:
			case CydaRo.SDK.Plugins.PluginType.Media:
			case CydaRo.SDK.Plugins.PluginType.News:
			case CydaRo.SDK.Plugins.PluginType.Quote:
			case CydaRo.SDK.Plugins.PluginType.Strip:
				{
					return HasClientType(CydaRo.Client.ClientType.Cells);
				}
			case CydaRo.SDK.Plugins.PluginType.Account:
				{
					return HasClientType(CydaRo.Client.ClientType.General);
				}
			}
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.PluginType);
		}
		public static bool HasClientType(CydaRo.Client.ClientType eClientType)
		{
			return (m_clientType & eClientType) == eClientType;
		}
	}
}
