using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A library object holding a value formula: a value plug-in and the inputs it is given.
	/// </summary>
	[Serializable]
	public sealed class ValueObject : EvaluationObject, IValueObject, IPluginParent
	{
		private ValuePlugin m_valuePlugin;

		public ValueObject()
		{
		}

		#region Evaluation

		public override bool Evaluate(Evaluation evaluation)
		{
			return m_valuePlugin != null && m_valuePlugin.Evaluate(evaluation);
		}

		public override void GetUsage(Usage usage)
		{
			if (m_valuePlugin != null)
			{
				Usage usagePlugin = new Usage(usage);
				m_valuePlugin.GetUsage(usagePlugin);
				usage.Add(usagePlugin);
			}
			base.GetUsage(usage);
		}

		public override Type SeriesType
		{
			get { return (m_valuePlugin != null) ? m_valuePlugin.SeriesType : null; }
		}

		#endregion

		#region IPluginParent Members

		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			if (m_valuePlugin != null)
			{
				return m_valuePlugin.GetChildPlugin(pluginType, lInstanceStyle);
			}
			return null;
		}

		public TypeStyles GetChildStyles(int nIndex)
		{
			if (nIndex == 0)
			{
				return ValueStyles;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		public PluginType GetChildType(int nIndex)
		{
			if (nIndex == 0)
			{
				return PluginType.Value;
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
				return m_valuePlugin;
			}
			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		public INamedObject NamedParent
		{
			get { return this; }
		}

		public void SetPlugin(int nIndex, Plugin plugin)
		{
			ValuePlugin value = plugin as ValuePlugin;
			if (nIndex != 0 || value == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
			Value = value;
		}

		#endregion

		#region NamedObject Members

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			if (m_valuePlugin != null)
			{
				MessageResult result = m_valuePlugin.OnMessage(code, m);
				if (result != null)
				{
					return result;
				}
			}
			return base.OnMessage(code, m);
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_valuePlugin == null || m_valuePlugin.Parent != this)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
		}

		protected override bool PerformDisposeOperation()
		{
			bool bResult = base.PerformDisposeOperation();
			if (bResult && m_valuePlugin != null)
			{
				m_valuePlugin.Dispose();
				m_valuePlugin = null;
			}
			return bResult;
		}

		public override void Clear()
		{
			base.Clear();
			m_valuePlugin = null;
			PSSDK.PluginManager.SetPlugin(this, 0, PluginItems.CloseValue);
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ValueObject valueObject = o as ValueObject;
			base.Copy(o, bSet, bTotal);
			if (bTotal && valueObject.m_valuePlugin != null)
			{
				Value = valueObject.m_valuePlugin.Clone(bSet, true) as ValuePlugin;
			}
		}

		public override bool IsObjectUsed(object o, bool bActiveOnly)
		{
			if (m_valuePlugin != null && m_valuePlugin.IsObjectUsed(o, bActiveOnly))
			{
				return true;
			}
			return base.IsObjectUsed(o, bActiveOnly);
		}

		public override string DefaultName
		{
			get { return global::A.IH.sValue; }
		}

		public override long InstanceStyle
		{
			get { return (m_valuePlugin != null) ? m_valuePlugin.InstanceStyle : 0L; }
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Value; }
		}

		public override string ObjectTypeName
		{
			get { return global::A.IH.sValue; }
		}

		#endregion

		#region Properties

		public ValuePlugin Value
		{
			get { return m_valuePlugin; }
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
				}
				m_valuePlugin = value;
				m_valuePlugin.Parent = this;
				m_valuePlugin.Index = 0;
			}
		}

		IValuePlugin IValueObject.Value
		{
			get { return m_valuePlugin; }
		}

		[XmlIgnore]
		[Browsable(false)]
		public TypeStyles ValueStyles
		{
			get { return TypeStyles.Full; }
		}

		#endregion
	}
}
