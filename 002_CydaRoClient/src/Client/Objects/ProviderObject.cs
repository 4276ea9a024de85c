using System;
using System.Runtime.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A library object holding a data provider plug-in and its settings.
	/// </summary>
	[Serializable]
	public sealed class ProviderObject : NamedObject, IProviderObject, IPluginParent
	{
		private ProviderPlugin m_provider;

		public ProviderObject()
		{
		}

		#region IPluginParent Members

		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			if (m_provider != null)
			{
				return m_provider.GetChildPlugin(pluginType, lInstanceStyle);
			}
			return null;
		}

		public TypeStyles GetChildStyles(int nIndex)
		{
			if (nIndex == 0)
			{
				return TypeStyles.Full;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		public PluginType GetChildType(int nIndex)
		{
			if (nIndex == 0)
			{
				return PluginType.Provider;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
		{
			return TypeStyles.Empty;
		}

		public Plugin GetPlugin(int nIndex)
		{
			if (nIndex == 0)
			{
				return m_provider;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		public INamedObject NamedParent
		{
			get { return this; }
		}

		public void SetPlugin(int nIndex, Plugin plugin)
		{
			ProviderPlugin provider = plugin as ProviderPlugin;
			if (nIndex != 0 || provider == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
			Provider = provider;
		}

		#endregion

		#region NamedObject Members

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			if (m_provider != null)
			{
				return m_provider.OnMessage(code, m);
			}
			return null;
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_provider == null || m_provider.Parent != this)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
		}

		protected override bool PerformDisposeOperation()
		{
			bool bResult = base.PerformDisposeOperation();
			if (bResult && m_provider != null)
			{
				m_provider.Disconnect();
				m_provider.Dispose();
				m_provider = null;
			}
			return bResult;
		}

		public override void Clear()
		{
			base.Clear();
			m_provider = null;
			PSSDK.PluginManager.SetPlugin(this, 0, PluginItems.ASCIIProvider);
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ProviderObject providerObject = o as ProviderObject;
			base.Copy(o, bSet, bTotal);
			if (bTotal && providerObject.m_provider != null)
			{
				Provider = providerObject.m_provider.Clone(bSet, true) as ProviderPlugin;
			}
		}

		public override bool IsObjectUsed(object o, bool bActiveOnly)
		{
			return m_provider != null && m_provider.IsObjectUsed(o, bActiveOnly);
		}

		public override string DefaultName
		{
			get { return global::A.IH.sProvider; }
		}

		public override long InstanceStyle
		{
			get
			{
				if (m_provider != null && m_provider.Installed)
				{
					return m_provider.InstanceStyle | (long)DataProviderStyle.Active;
				}
				return 0L;
			}
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Provider; }
		}

		public override string ObjectTypeName
		{
			get { return global::A.IH.sProvider; }
		}

		#endregion

		public ProviderPlugin Provider
		{
			get { return m_provider; }
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
				}
				if (m_provider != null && m_provider != value)
				{
					m_provider.SwapProvider(value);
				}
				m_provider = value;
				m_provider.Parent = this;
				m_provider.Index = 0;
			}
		}

		IProviderPlugin IProviderObject.Provider
		{
			get { return m_provider; }
		}
	}
}
