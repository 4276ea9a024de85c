/*
 * Wraps one SignalItemPlugin as a node of a signal tree and forwards evaluation, messages, usage
 * and object-use queries to it. It acts as a one-slot plugin parent: index 0 is the only valid
 * slot for getting or setting the plugin or asking its type and styles, and other indexes throw
 * InvalidParameter. The Item setter takes ownership by setting the plugin's Parent and Index, and
 * deserialization verifies that link. Enabled gates Evaluate and IsObjectUsed, but not messages or
 * usage.
 */
using System;
using System.ComponentModel;

using System.Xml.Serialization;
using System.Runtime.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;

namespace CydaRo.Client.Objects
{
	/// <summary>SignalItem
	/// 
	///     The node in the signalObject tree
	/// </summary>
	[Serializable]
	public class SignalItem : ChildObject, IPluginParent, ILockObject, ISignalItem, IEvaluator, IMessageHandler
	{
		//============================================================
		// Private Data
		//============================================================
		private bool m_bEnabled;
		/// <summary>
		/// The single child plugin; assigning it makes this item its Parent.
		/// </summary>
		private SignalItemPlugin m_itemPlugin;

		//============================================================
		// Constructors
		//============================================================
		public SignalItem()
		{
		}

		public SignalItem(SignalObject parent) : base(parent)
		{
		}

		//============================================================
		// Properties
		//============================================================
		[DefaultValue(true)]
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
			}
		}

		public IInputManager InputManager
		{
			get
			{
				// Returns null when the parent does not provide an input manager.
				IInputManagerParent oParent = Parent as IInputManagerParent;
				if(oParent != null)
				{
					return oParent.InputManager;
				}

				return null;
			}
		}

		public SignalItemPlugin Item
		{
			get
			{
				return m_itemPlugin;
			}
			set
			{
				// Null is rejected, so this setter cannot clear the plugin.
				if(value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
				}

				m_itemPlugin = value;
				// Claims the plugin for slot 0; _OnDeserialized relies on this Parent link.
				m_itemPlugin.Parent = this;
				m_itemPlugin.Index = 0;
			}
		}

		public TypeStyles ItemStyles
		{
			get
			{
				return TypeStyles.Full;
			}
		}

		public static string ObjectTypeName
		{
			get
			{
				return global::A.IH.sSignalItem;
			}
		}

		public string ShortName
		{
			get
			{
				// ShortName and Text come straight from the plugin.
				return m_itemPlugin.ShortName;
			}
		}

		//============================================================
		// Methods
		//============================================================
		public override void Clear()
		{
			base.Clear ();
			// The item is disabled while the plugin manager installs the ConditionSignalItem
			// plugin into slot 0, then enabled again.
			m_bEnabled = false;
			PSSDK.PluginManager.SetPlugin(this, 0, PluginItems.ConditionSignalItem);
			m_bEnabled = true;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			SignalItem si = o as SignalItem;

			base.Copy (o, bSet, bTotal);
			m_bEnabled = si.m_bEnabled;

			// The plugin is cloned only for a total copy; otherwise this item keeps its own
			// plugin.
			if(bTotal)
			{
				Item = si.m_itemPlugin.Clone(bSet, true) as SignalItemPlugin;
			}
		}

		public bool Evaluate(Evaluation evaluation)
		{
			// A disabled item or one with no plugin evaluates to false.
			if(m_bEnabled && m_itemPlugin != null)
			{
				return m_itemPlugin.Evaluate(evaluation);
			}
			
			return false;
		}
		
		public void GetUsage(Usage usage)
		{
			if(m_itemPlugin != null)
			{
				// The plugin's usage goes into a child Usage built from the caller's, which is
				// then added; the item counts itself as one result whether or not it has a plugin.
				Usage oUsage = new Usage(usage);
				m_itemPlugin.GetUsage(oUsage);
				usage.Add(oUsage);
			}

			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		public Type SeriesType
		{
			get
			{
				return typeof(DoubleSeries);
			}
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);

			// A loaded item must hold a plugin whose Parent is this item.
			if(m_itemPlugin == null || m_itemPlugin.Parent != this)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
		}

		public override bool AllowLockTrace
		{
			get
			{
				return false;
			}
		}

		public override string LockName
		{
			get
			{
				return Name;
			}
		}

		public MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			if(m_itemPlugin != null)
			{
				// Returns null when there is no plugin to handle the message.
				return m_itemPlugin.OnMessage(code, m);
			}

			return null;
		}

		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			if(m_itemPlugin != null)
			{
				return m_itemPlugin.GetChildPlugin(pluginType, lInstanceStyle);
			}

			return null;
		}

		public TypeStyles GetChildStyles(int nIndex)
		{
			if(nIndex == 0)
			{
				return ItemStyles;
			}

			throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
		}

		public PluginType GetChildType(int nIndex)
		{
			if(nIndex == 0)
			{
				return PluginType.SignalItem;
			}

			throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
		}

		public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
		{
			// Only a SignalPlugin can contain a SignalItemPlugin
			switch(pluginType)
			{
				case PluginType.SignalItem:
					return new TypeStyles(
						0x1000000000000000L,
						0x0C00000000000000L,
						0L
						);

				default:
					return TypeStyles.Empty;
			}
		}

		public Plugin GetPlugin(int nIndex)
		{
			if(nIndex == 0)
			{
				return Item;
			}

			throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
		}

		public string Name
		{
			get
			{
				return global::A.IH.sSignalItem;
			}
		}

		public INamedObject NamedParent
		{
			get
			{
				return Parent as INamedObject;
			}
		}

		public void SetPlugin(int nIndex, Plugin plugin)
		{
			if(nIndex == 0)
			{
				// Only a SignalItemPlugin at index 0 is accepted; any other plugin or index
				// throws.
				SignalItemPlugin sip = plugin as SignalItemPlugin;
				if(sip != null)
				{
					Item = sip;
					return;
				}

				throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
			}

			throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
		}

		[XmlIgnore]
		public string Text
		{
			get
			{
				return m_itemPlugin.Text;
			}

			set
			{
			}
		}

		public bool IsObjectUsed(object o, bool bCheckInstances)
		{
			// A disabled item reports every object as unused.
			if(m_bEnabled && m_itemPlugin != null)
			{
				return m_itemPlugin.IsObjectUsed(o, bCheckInstances);
			}

			return false;
		}
	}
}
