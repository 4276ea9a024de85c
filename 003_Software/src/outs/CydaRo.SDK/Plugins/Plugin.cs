/*
 * Abstract base for plugins. It takes name, type and allowed style bits from a PluginItem fixed at
 * construction. It also keeps an instance-style bitmask limited to those bits, its index within
 * its parent, and a set of private flag bits. Tree operations such as messages, child lookup,
 * child styles, object-use checks and plugin replacement go to ChildPlugins when the plugin
 * implements IPluginListParent. Otherwise they return fixed defaults or throw. UpdateForm replaces
 * an editor form with one newly created by CreateForm.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

using A;

namespace CydaRo.SDK.Plugins 
{
    [Serializable]
    public abstract class Plugin : ChildObject, 
        IHelpContext, IPlugin, IPluginParent, ILockObject, IMessageHandler
    {
        #region Constants

        /// <summary>
        /// m_nIndex starts at this value until deserialization or Copy assigns a real position.
        /// </summary>
        public const int BadIndex = -1;         // any value less than 0

        #endregion

        #region Constructors

        /// <summary>
        /// Item is abstract and is read here before any derived constructor body runs, so it must
        /// not rely on derived instance state. A null item throws InvalidPlugin. Instance style
        /// then starts as the full PluginStyle.
        /// </summary>
        public Plugin()
        {
            m_item = Item;
            if (m_item == null)
                throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
            InstanceStyle = PluginStyle;
        }

        #endregion

        #region Properties

        public abstract PluginItem Item
        {
            get;
        }

        public virtual string HelpFile
        {
            get { return null; }
        }

        public virtual int TopicId 
        {
            get { return 0; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// True if any requested bit is set. Example: InstanceStyle 0b0110 with lStyle 0b0011 gives
        /// true, because bit 1 matches.
        /// </summary>
        public bool IsPartialInstanceStyle(long lStyle)
        {
            return ((InstanceStyle & lStyle) != 0);
        }

        /// <summary>
        /// True only if every requested bit is set. With InstanceStyle 0b0110 and lStyle 0b0011
        /// this gives false, because 0b0010 is not 0b0011.
        /// </summary>
        public bool IsInstanceStyle(long lStyle)
        {
            return ((InstanceStyle & lStyle) == lStyle);
        }

        /// <summary>
        /// Compares only the bits under lMask against lStyle. Example: InstanceStyle 0b0111, mask
        /// 0b1100 and lStyle 0b0100 give 0b0100, so the result is true.
        /// </summary>
        public bool IsInstanceStyle(long lStyle, long lMask)
        {
            return ((InstanceStyle & lMask) == lStyle);
        }

        #endregion

        #region ILockObject Members

        public override string LockName 
        {
            get { return Name; }
        }

        #endregion

        #region Message Functions

        /// <summary>
        /// Forwards the message to the child list and returns its first non-null result; null means
        /// the message was not handled.
        /// </summary>
        public virtual MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if (plugins != null)
                {
                    MessageResult result = plugins.OnMessage(code, m);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        #endregion

        #region ChildObject Overrides

        /// <summary>
        /// The parent comes from the formatter's current context. The formatter's child index is
        /// used only when that parent is a PluginList, and the index is 0 otherwise. Clear then
        /// resets the state and marks the plugin Initialized.
        /// </summary>
        protected override void _OnDeserializing(StreamingContext context)
        {
            Parent = PSSDK.GetFormatterParentObject(this) as IPluginParent;
            PluginList list = Parent as PluginList;
            if (list != null)
                Index = PSSDK.FormatterChildIndex;
            else
                Index = 0;
            Clear();                     // Make sure everything is initialized 
        }

        #endregion

        #region IPlugin Members

        [XmlIgnore]
        public virtual long InstanceStyle
        {
            get { return m_lInstanceStyle; }
            // Bits outside the item's style are dropped. Example: with PluginStyle 0x0F, setting
            // 0x31 stores 0x01.
            set { m_lInstanceStyle = value & PluginStyle; }
        }

        public string Name
        {
            get { return m_item.Name; }
        }

        public PluginType PluginType
        {
            get { return m_item.PluginType; }
        }

        public long PluginStyle
        {
            get { return m_item.Style; }
        }

        public Type Type
        {
            get { return m_item.Type; }
        }

        #endregion

        #region IPluginParent Members

        /// <summary>
        /// Returns this plugin when the type matches and every requested instance bit is set, so an
        /// lInstanceStyle of 0 matches any instance of that type. Otherwise the search continues in
        /// the child list, if there is one.
        /// </summary>
        public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
        {
            if ((PluginType == pluginType) && ((InstanceStyle & lInstanceStyle) == lInstanceStyle))
                return this;

            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if (plugins != null)
                    return plugins.GetChildPlugin(pluginType, lInstanceStyle);
            }
            return null;
        }

        public virtual TypeStyles GetChildStyles(int nIndex)
        {
            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if (plugins != null)
                    return plugins.GetChildStyles(nIndex);
            }
            // With no child list, every type style is allowed for the given index.
            return TypeStyles.Full;
        }


        public PluginType GetChildType(int nIndex)
        {
            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if (plugins != null)
                    return plugins.GetChildType(nIndex);
            }
            // MaxType is returned as the "no child type" value when there is no child list.
            return PluginType.MaxType;
        }


        /// <summary>
        /// Asks the parent, not this plugin, and passes this plugin's own m_nIndex rather than
        /// nIndex. A parent with a child list answers through that list. Any other IPluginParent
        /// answers directly, and Empty is returned when there is no plugin parent.
        /// </summary>
        public virtual TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
        {
            IPluginParent parent = Parent as IPluginParent;
            
            if (parent != null)
            {
                if (Parent is IPluginListParent)
                {
                    IPluginListParent listParent = Parent as IPluginListParent;
                    PluginList plugins = listParent.ChildPlugins;
                    if (plugins != null)
                        return plugins.GetInheritedStyles(pluginType, m_nIndex);
                }
                return parent.GetInheritedStyles(pluginType, m_nIndex);
            }

            return TypeStyles.Empty;
        }

        public virtual Plugin GetPlugin(int nIndex)
        {
            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if (plugins != null)
                    return plugins.GetPlugin(nIndex);
            }
            return null;
        }

        public INamedObject NamedParent
        {
            get 		
            {
                IPluginParent parent = Parent as IPluginParent;
                if (parent != null)
                    return parent.NamedParent;
                return null;
            }
        }


        /// <summary>
        /// Replacing a child requires a child list; without one, NotSupported is thrown.
        /// </summary>
        public virtual void SetPlugin(int nIndex, Plugin plugin)
        {
            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if (plugins != null)
                    plugins.SetPlugin(nIndex, plugin);
                else
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }
            else
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        #endregion

        #region ISettableObject Members

        /// <summary>
        /// Initialized is set after base.Clear so that a cleared plugin always reads as
        /// initialized.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Initialized = true;
        }

        /// <summary>
        /// o must be a Plugin. InstanceStyle goes through its setter, so the copied bits are masked
        /// again by this plugin's own item style.
        /// </summary>
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            Plugin p = o as Plugin;
            base.Copy(o, bSet, bTotal);
            Index = p.m_nIndex;
            InstanceStyle = p.InstanceStyle;
            PrivateStyle = p.PrivateStyle;
        }

        #endregion

        #region Properties

        public virtual bool AllowEdit
        {
            get { return true; }
        }

        [XmlIgnore]
        public int Index
        {
            get { return m_nIndex; }
            set { m_nIndex = value; }
        }

        public virtual MenuStrip Menu
        {
            get { return null; }
        }

        [DefaultValue("")]
        public virtual string ShortName
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// Full-depth display text, starting at level 0 and limited to PSSDK.ExprLevels levels.
        /// </summary>
        public virtual string Text
        {
            get { return GetText(0, PSSDK.ExprLevels, false); }
        }

        [XmlIgnore]
        public bool Disposed
        {
            // Disposed, Initialized and RequiresConstant each set or clear one bit of
            // m_privateStyle and leave the other bits unchanged.
            get { return (((uint)PluginPrivateStyle.Disposed & (uint)m_privateStyle) != 0); }
            set
            {
                if (value)
                    m_privateStyle |= PluginPrivateStyle.Disposed;
                else
                    m_privateStyle &= ~PluginPrivateStyle.Disposed;
            }
        }

        [XmlIgnore]
        public bool Initialized
        {
            get { return (((uint)PluginPrivateStyle.Initialized & (uint)m_privateStyle) != 0); }
            set
            {
                if (value)    
                    m_privateStyle |= PluginPrivateStyle.Initialized;
                else
                    m_privateStyle &= ~PluginPrivateStyle.Initialized;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        internal PluginPrivateStyle PrivateStyle
        {
            get { return m_privateStyle; }
            set { m_privateStyle = value; }
        }

        [XmlIgnore]
        public bool RequiresConstant
        {
            get { return (((uint)PluginPrivateStyle.RequiresConstant & (uint)m_privateStyle) != 0); }
            set
            {
                if (value)
                    m_privateStyle |= PluginPrivateStyle.RequiresConstant;
                else
                    m_privateStyle &= ~PluginPrivateStyle.RequiresConstant;
            }
        }

        #endregion

        #region Functions

        public virtual IPluginForm CreateForm()
        {
            return null;
        }

        public virtual string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
            return string.Empty;
        }

        public virtual bool IsObjectUsed(object o, bool bActiveOnly)
        {
            if (this is IPluginListParent)
            {
                IPluginListParent parent = this as IPluginListParent;
                PluginList plugins = parent.ChildPlugins;
                if ((plugins != null) && plugins.IsObjectUsed(o, bActiveOnly))
                    return true;
            }
            return false;
        }

        public bool IsPartialStyle(long lStyle)
        {
            return ((PluginStyle & lStyle) != 0);
        }

        public bool IsStyle(long lStyle)
        {
            return ((PluginStyle & lStyle) == lStyle);
        }

        /// <summary>
        /// The new form is bound to this plugin, loaded with UpdateData(false) and shown before the
        /// old form is hidden and detached. The caller's reference is then replaced. When
        /// CreateForm returns null, the old form is still hidden and the reference becomes null.
        /// </summary>
        public void UpdateForm(ref IPluginForm form)
        {
            IPluginParent parent = Parent as IPluginParent;
            IPluginForm newForm = CreateForm();
            if (newForm != null)
            {
                newForm.Plugin = this;
                newForm.UpdateData(false);
                newForm.Show(true);   
            }

            if (form != null)
            {
                form.Show(false);
                form.Plugin = null;
            }
            form = newForm;
        }

        #endregion

        #region Variables Declarations

        /// <summary>
        /// Set once in the constructor; Name, PluginType, PluginStyle and Type all read from it.
        /// </summary>
        private PluginItem m_item;

        private long m_lInstanceStyle;

        private int m_nIndex = BadIndex;

        private PluginPrivateStyle m_privateStyle;

        #endregion
    }
}
