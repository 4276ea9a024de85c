using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
	internal class PluginElement:CydaRo.SDK.DisposableObject
	{
		private CydaRo.SDK.Plugins.PluginType m_oType=CydaRo.SDK.Plugins.PluginType.None;
		private CydaRo.SDK.PSList<CydaRo.SDK.Plugins.PluginItem> m_oList=new CydaRo.SDK.PSList<CydaRo.SDK.Plugins.PluginItem>();
		private System.Windows.Forms.DataFormats.Format m_oFormat=null;
		private CydaRo.SDK.Plugins.PluginItem m_pluginDefault=null;
		private string m_sID=null;
		private System.Type m_type=null;
		public PluginElement(CydaRo.SDK.Plugins.PluginType eType,string sID,System.Type oItemType)
		{
			m_oType=eType;
			m_sID=sID;
			m_type=oItemType;
			m_oFormat=System.Windows.Forms.DataFormats.GetFormat(m_type.FullName);
		}
		public CydaRo.SDK.Plugins.PluginItem Find(string sName)
		{
			if(!string.IsNullOrEmpty(sName))
			{
				foreach(CydaRo.SDK.Plugins.PluginItem oItem in m_oList)
				{
					if(sName.CompareTo(oItem.Name) == 0)
					{
						return oItem;
					}
				}
				return null;
			}
			return DefaultPlugin;
		}
		public override string LockName
		{
			get
			{
				return ID;
			}
		}
		public void Add(CydaRo.SDK.Plugins.PluginItem oItem)
		{
			m_oList.Add(oItem);
		}
		protected override bool PerformDisposeOperation()
		{
			bool bDone=base.PerformDisposeOperation();
			if(bDone && m_oList != null)
			{
				m_oList.Dispose();
				m_oList=null;
			}
			return bDone;
		}
		public void Sort()
		{
			if(m_oList.Count > 0)
			{
				m_oList.Sort();
				if(m_pluginDefault == null)
				{
					m_pluginDefault=m_oList[0];
				}
			}
		}
		public System.Windows.Forms.DataFormats.Format DataFormat
		{
			get
			{
				return m_oFormat;
			}
		}
		public CydaRo.SDK.Plugins.PluginItem DefaultPlugin
		{
			get
			{
				return m_pluginDefault;
			}
			set
			{
				m_pluginDefault=value;
			}
		}
		public System.Collections.Generic.List<CydaRo.SDK.Plugins.PluginItem> Items
		{
			get
			{
				return m_oList;
			}
		}
		public string ID
		{
			get
			{
				return m_sID;
			}
		}
		public CydaRo.SDK.Plugins.PluginType PluginType
		{
			get
			{
				return m_oType;
			}
		}
		public System.Type ItemType
		{
			get
			{
				return m_type;
			}
		}
	}
}
