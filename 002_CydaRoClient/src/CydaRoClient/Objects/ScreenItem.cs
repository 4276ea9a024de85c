/*
 * ScreenItem is one entry of a screen that holds a single ScreenItemPlugin in plugin slot 0 and
 * acts as that plugin's parent. Evaluation, usage, messages, child plugins and object-use checks
 * are passed to the plugin; evaluation and object-use checks also require the item to be enabled.
 * The index-based plugin parent methods accept only index 0 and throw InvalidIndex for any other
 * index. The Item setter links the plugin back to this item, and deserialization checks that link.
 * Clear installs a default condition plugin and leaves the item enabled.
 */
namespace CydaRo.Client.Objects
{
    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Messages;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    
    [Serializable()]
    public class ScreenItem : ChildObject, IPluginParent, ILockObject, IScreenItem, IEvaluator, IMessageHandler
    {
        
        /// <summary>
        /// When false, Evaluate and IsObjectUsed return false, but messages and usage are still
        /// passed to the plugin.
        /// </summary>
        private bool m_bEnabled;

		private ScreenItemPlugin m_itemPlugin;

		public ScreenItem()
		{
		}
		
		public ScreenItem(ScreenObject screen) : base(screen)
		{
		}
		
		public bool Evaluate(Evaluation evaluation)
		{
			// Short-circuits, so the plugin is not evaluated when the item is disabled or has no
			// plugin.
			return this.m_bEnabled && this.m_itemPlugin != null && this.m_itemPlugin.Evaluate(evaluation);
		}
		
		public void GetUsage(Usage usage)
		{
			if (m_itemPlugin != null)
			{
				// The plugin's usage is gathered in a separate Usage built from the given one and
				// then merged; this item then counts one result of its own and one in the total,
				// whether or not a plugin exists.
				Usage usage2 = new CydaRo.SDK.Analytics.Usage(usage);
				{
					m_itemPlugin.GetUsage(usage2);
					usage.Add(usage2);
				}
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
				return this.Name;
			}
		}
		
		public MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			MessageResult result;
			if (this.m_itemPlugin != null)
			{
				MessageResult messageResult = this.m_itemPlugin.OnMessage(code, m);
				{
					result = messageResult;
				}
			}
			else
			{
				result = null;
			}
			return result;
		}
		
		protected override void _OnDeserialized(StreamingContext context)
		{
            base._OnDeserialized(context);
			// A restored item must have a plugin whose Parent is this item, as the Item setter
			// arranges; otherwise InvalidPlugin is thrown.
			if (this.m_itemPlugin == null || this.m_itemPlugin.Parent != this)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
		}
		
		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			Plugin result;
			if (this.m_itemPlugin != null)
			{
				Plugin childPlugin = this.m_itemPlugin.GetChildPlugin(pluginType, lInstanceStyle);
				{
					result = childPlugin;
				}
			}
			else
			{
				result = null;
			}
			return result;
		}
		
		public TypeStyles GetChildStyles(int nIndex)
		{
			TypeStyles result;
			if (nIndex == 0)
			{
				result = this.ItemStyles;
			}
			else
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
			return result;
		}
		
		public PluginType GetChildType(int nIndex)
		{
			PluginType result;
			if (nIndex == 0)
			{
				result = PluginType.ScreenItem;
			}
			else
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
			return result;
		}
		
		public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
		{
			TypeStyles result;
			// Value plugins inherit a fixed set of styles, and every other plugin type inherits
			// none.
			if (pluginType == PluginType.Value)
			{
				result = new TypeStyles(1152921504606846976L, 864691128455135232L, 0L);
			}
			else
			{
				result = TypeStyles.Empty;
			}
			return result;
		}
		
		public Plugin GetPlugin(int nIndex)
		{
			Plugin result;
			if (nIndex == 0)
			{
				result = this.Item;
			}
			else
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
			return result;
		}
		
		public string Name
		{
			get
			{
				return A.IH.sScreenItem;
			}
		}
		
		public INamedObject NamedParent
		{
			get
			{
				INamedObject result;
				if (this.Parent is INamedObject)
				{
					result = (INamedObject)this.Parent;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		
		public void SetPlugin(int nIndex, Plugin plugin)
		{
			if (nIndex == 0)
			{
				// At index 0, a plugin that is not a ScreenItemPlugin is also rejected with
				// InvalidIndex.
				if (plugin is ScreenItemPlugin)
				{
					this.Item = (ScreenItemPlugin)plugin;
					return;
				}
				else
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
				}
			}
			else
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
		}
		
		[XmlIgnore()]
		public string Text
		{
			get
			{
				// Text and ShortName read the plugin directly, so they need a plugin to be set.
				return m_itemPlugin.Text;
			}
			set
			{
			}
		}
		
		public override void Clear()
		{
			base.Clear();
            // The item is disabled while the plugin manager installs the default condition plugin
            // and enabled again afterwards, so Clear always leaves it enabled.
            this.m_bEnabled = false;
			PSSDK.PluginManager.SetPlugin(this, 0, PluginItems.ConditionScreenItem);
			this.m_bEnabled = true;
		}
		
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			// Enabled is always copied, but the plugin is cloned only when bTotal is set; in that
			// case o must be a ScreenItem with a plugin.
			ScreenItem item = (o as ScreenItem);
			base.Copy(o, bSet, bTotal);
			this.m_bEnabled = item.m_bEnabled;
			if (bTotal)
			{
				this.Item = (item.m_itemPlugin.Clone(bSet, true) as ScreenItemPlugin);
			}
		}
		
		public bool IsObjectUsed(object o, bool bDeep)
		{
			bool result;
			if (this.m_bEnabled && this.m_itemPlugin != null)
			{
				result = this.m_itemPlugin.IsObjectUsed(o, bDeep);
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		[DefaultValue(true)]
		public bool Enabled
		{
			get
			{
				return this.m_bEnabled;
			}
			set
			{
				this.m_bEnabled = value;
			}
		}
		
		public IInputManager InputManager
		{
			get
			{
				// Gives null when the parent does not provide an input manager.
				IInputManagerParent inputManagerParent = (this.Parent as IInputManagerParent);
				IInputManager result;
				if (inputManagerParent != null)
				{
					result = inputManagerParent.InputManager;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		
		public ScreenItemPlugin Item
		{
			get
			{
				return this.m_itemPlugin;
			}
			set
			{
				// Null is rejected; a new plugin gets this item as Parent and index 0, which
				// _OnDeserialized relies on.
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
				}
				else
				{
					this.m_itemPlugin = value;
					m_itemPlugin.Parent = (this);
					m_itemPlugin.Index = (0);
				}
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
				return A.IH.sScreenItem;
			}
		}
		
		public string ShortName
		{
			get
			{
				return m_itemPlugin.ShortName;
			}
		}
    }
}
