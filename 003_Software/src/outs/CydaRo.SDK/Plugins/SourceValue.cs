/*
 * Abstract value plugin whose inputs are the child plugins in its own PluginList. Clear creates
 * the list if it is missing and fills it with default price sources chosen by the list's count.
 * GetText formats the children's text through the subclass's TextFormat. Evaluate is not supported
 * at this level. The list must name this plugin as its parent, and that is checked after
 * deserialization.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;

using A;

namespace CydaRo.SDK.Plugins
{
    [Serializable]
    public abstract class SourceValue : ValuePlugin, IPluginListParent
    {
        #region Constructors

        public SourceValue()
        {
            PluginListItem[] items = ListItems;
        }

        #endregion

        #region Abstract Functions

        /// <summary>
        /// Throws NotSupported unless a subclass overrides it.
        /// </summary>
        public override bool Evaluate(Evaluation evaluation)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Records this plugin's own usage under BadIndex and adds the children's usage. It then
        /// adds overlap for UsageLength bars and counts one self result and one total result.
        /// </summary>
        public override void GetUsage(Usage usage)
        {
            usage.SetUsage(BadIndex, UsageStyle, 1, 1, 1);
            m_pluginList.GetUsage(usage);
            usage.AddOverlapMaxBars(BadIndex, UsageLength);
            usage.SelfResults = 1;
            usage.AddTotalResults(1);
        }

        #endregion

        #region IPluginListParent Members

        public PluginList ChildPlugins
        {
            get { return m_pluginList; }
            set 
            {
                // Null is rejected. A valid list is reparented to this plugin, so a list assigned
                // here always points back to its owner.
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                m_pluginList = value;
                m_pluginList.Parent = this;
            }
        }

        #endregion

        #region ISettableObject & Related Overrides

        /// <summary>
        /// An existing list is reused rather than replaced. The default sources are set after
        /// base.Clear, so they are not cleared again afterwards.
        /// </summary>
        public override void Clear()
        {
            if (m_pluginList == null)
                m_pluginList = new PluginList(this);
            base.Clear();
            SetDefaultSources();
        }

        /// <summary>
        /// The child list is replaced only on a total copy. It is cloned deeply (bTotal true) so
        /// the two plugins do not share children, and ChildPlugins reparents the clone.
        /// </summary>
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            SourceValue source = o as SourceValue;
            base.Copy(o, bSet, bTotal);
            if (bTotal)
                ChildPlugins = source.m_pluginList.Clone(bSet, true) as PluginList;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public Plugin this[int nIndex]
        {
            get { return m_pluginList[nIndex]; }
            set { m_pluginList[nIndex] = value; }
        }

        public virtual int UsageLength
        {
            get { return 1; }
        }

        public virtual UsageStyle UsageStyle
        {
            get { return UsageStyle.None; }
        }

        #endregion

        #region Abstract Properties

        public abstract PluginListItem[] ListItems
        {
            get;
        }

        protected abstract string TextFormat 
        {
            get;
        }

        #endregion

        #region ChildObject Overrides

        /// <summary>
        /// A missing list, or a list whose parent is some other object, throws InvalidObject after
        /// deserialization.
        /// </summary>
        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            bool bCheckBool = false;
            if (m_pluginList == null)
                bCheckBool = true;
            else if (m_pluginList.Parent != this) 
                bCheckBool = true;
            if (bCheckBool)   
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }
        #endregion

        #region Functions

        /// <summary>
        /// Fills the list by its current count. Example: a count of 3 gives CloseValue, HighValue
        /// and LowValue. Counts 6 to 8 throw NotSupported, and any other count outside 1 to 5
        /// throws InvalidType.
        /// </summary>
        public virtual void SetDefaultSources()
        {
            PluginList p = ChildPlugins;
            switch (m_pluginList.Count)
            {
                case 1:     // CloseValue
                    m_pluginList.SetPlugin(0, PluginItems.CloseValue);
                    break;
                case 2:     // OpenValue, CloseValue
                    m_pluginList.SetPlugin(0, PluginItems.OpenValue);
                    m_pluginList.SetPlugin(1, PluginItems.CloseValue);
                    break;
                case 3:     // CloseValue, HighValue, LowValue
                    m_pluginList.SetPlugin(0, PluginItems.CloseValue);
                    m_pluginList.SetPlugin(1, PluginItems.HighValue);
                    m_pluginList.SetPlugin(2, PluginItems.LowValue);
                    break;
                case 4:     // OpenValue, HighValue, LowValue, CloseValue
                    m_pluginList.SetPlugin(0, PluginItems.OpenValue);
                    m_pluginList.SetPlugin(1, PluginItems.HighValue);
                    m_pluginList.SetPlugin(2, PluginItems.LowValue);
                    m_pluginList.SetPlugin(3, PluginItems.CloseValue);
                    break;
                case 5:     // OpenValue, HighValue, LowValue, CloseValue, VolumeValue
                    m_pluginList.SetPlugin(0, PluginItems.OpenValue);
                    m_pluginList.SetPlugin(1, PluginItems.HighValue);
                    m_pluginList.SetPlugin(2, PluginItems.LowValue);
                    m_pluginList.SetPlugin(3, PluginItems.CloseValue);
                    m_pluginList.SetPlugin(4, PluginItems.VolumeValue);
                    break;
                case 6:
                case 7:
                case 8:
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                default:
                    throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            }
        }

        #endregion

        #region Plugin Overrides

        public override IPluginForm CreateForm()
        {
            return new SourceValueForm(m_pluginList);
        }

        /// <summary>
        /// Below the depth limit, each child's text is requested at nLevel + 1 and passed to
        /// TextFormat in list order. Example: with nLevel 0 and nTotalLevels 2, children are asked
        /// at level 1 and their own children see level 2, which gives PSSDK.Condensed. At or past
        /// the limit, only PSSDK.Condensed is returned.
        /// </summary>
        public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
            PluginList plugins = ChildPlugins;
            StringBuilder b = new StringBuilder();
            if (nLevel < nTotalLevels)
            {
                int nPluginCount = m_pluginList.Count;
                string string0 = plugins.GetText(0, nLevel + 1, nTotalLevels, false);
                string string1 = string.Empty;
                string string2 = string.Empty;
                string string3 = string.Empty;
                string string4 = string.Empty;
                string string5 = string.Empty;
                string string6 = string.Empty;
                string string7 = string.Empty;
                // Each further index is read only while the count goes past it. Example: with a
                // count of 3, string0 to string2 are filled and the rest stay empty.
                if (nPluginCount != 1)
                {
                    string1 = plugins.GetText(1, nLevel + 1, nTotalLevels, false);
                    if (nPluginCount != 2)
                    {
                        string2 = plugins.GetText(2, nLevel + 1, nTotalLevels, false);
                        if (nPluginCount != 3)
                        {
                            string3 = plugins.GetText(3, nLevel + 1, nTotalLevels, false);
                            if (nPluginCount != 4)
                            {
                                string4 = plugins.GetText(4, nLevel + 1, nTotalLevels, false);
                                if (nPluginCount != 5)
                                {
                                    string5 = plugins.GetText(5, nLevel + 1, nTotalLevels, false);
                                    if (nPluginCount != 6)
                                    {
                                        string6 = plugins.GetText(6, nLevel + 1, nTotalLevels, false);
                                        if (nPluginCount != 7)
                                        {
                                            string7 = plugins.GetText(7, nLevel + 1, nTotalLevels, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                string format = TextFormat;
                // The number of format arguments equals the child count, so TextFormat must use
                // placeholders {0} up to {count-1}. Counts outside 1 to 8 throw InvalidType.
                switch (nPluginCount)
                {
                    case 1:
                        b.Append(string.Format(format, string0));
                        break;
                    case 2:
                        b.Append(string.Format(format, string0, string1));
                        break;
                    case 3:
                        b.Append(string.Format(format, string0, string1, string2));
                        break;
                    case 4:
                        b.Append(string.Format(format, string0, string1, string2, string3));
                        break;
                    case 5:
                        b.Append(string.Format(format, string0, string1, string2, string3, string4));
                        break;
                    case 6:
                        b.Append(string.Format(format, string0, string1, string2, string3, string4, string5));
                        break;
                    case 7:
                        b.Append(string.Format(format, string0, string1, string2, string3, string4, string5, string6));
                        break;
                    case 8:
                        b.Append(string.Format(format, string0, string1, string2, string3, string4, string5, string6, string7));
                        break;
                    default:
                        throw new PSSDKException(PSSDKExceptionCode.InvalidType);
                }
            }
            else
                b.Append(PSSDK.Condensed);

            return b.ToString();
        }

        #endregion

        #region Variables Declarations

        /// <summary>
        /// Owned by this plugin and created in Clear when missing; its Parent is kept pointing at
        /// this plugin.
        /// </summary>
        private PluginList m_pluginList;

        #endregion
   }
}
