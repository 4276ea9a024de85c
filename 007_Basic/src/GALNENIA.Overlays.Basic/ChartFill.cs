using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using CydaRo.SDK.Messages;
using CydaRo;

namespace GALNENIA.Overlays.Basic.Charting
{
    [Serializable]
    public class ChartFill : ChartFillPlugin, IPluginListParent
    {
        #region Constructors
        public ChartFill()
        {
        }
        #endregion

        #region Public data
        public static readonly PluginItem ItemInfo = new PluginItem(typeof(ChartFill), PluginType.ChartFill, PluginNames.ChartFill, 0L);
        #endregion

        #region PluginListItems
        private static readonly PluginListItem[] m_pluginListItems =
        {
            new PluginListItem(PluginType.Value, PluginNames.Color, PluginListItemStyle.Normal, new TypeStyles(288230377225453568L, 0L, 1073741824L)),
            new PluginListItem(PluginType.Value, PluginNames.Color, PluginListItemStyle.Normal, new TypeStyles(288230377225453568L, 0L, 1073741824L)),
        };
        #endregion

        #region IMessageHandler internal implementation
        public bool HandleEvaluate(Evaluation evaluation)
        {
            return false;
        }

        public void HandleUsage(Usage usage)
        {
            m_pluginList.GetUsage(usage);
        }
        #endregion

        #region ISerializeObject implementation
        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            if (m_pluginList == null || m_pluginList.Parent != this)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
            }
        }
        #endregion

        #region Properties
        public override PluginItem Item
        {
            get
            {
                return ChartFill.ItemInfo;
            }
        }

        public PluginList ChildPlugins
        {
            get
            {
                return m_pluginList;
            }
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
                }
                m_pluginList = value;
                m_pluginList.Parent = this;
            }
        }

        public PluginListItem[] ListItems
        {
            get
            {
                return m_pluginListItems;
            }
        }
        #endregion

        #region Clear()
        public override void Clear()
        {
            if (m_pluginList == null)
            {
                m_pluginList = new PluginList(this);
            }
            base.Clear();
            m_hatchStyle = HatchStyle.Cross;
            m_type = FillType.Solid;
            Color = Color.LightBlue;
            Color2 = Color.DarkBlue;
        }
        #endregion

        #region Copy()
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            ChartFill cf = o as ChartFill;
            base.Copy(o, bSet, bTotal);
            m_hatchStyle = cf.m_hatchStyle;
            m_type = cf.m_type;
            if (bTotal)
            {
                ChildPlugins = cf.m_pluginList.Clone(bSet, true) as PluginList;
            }
        }
        #endregion

        #region Public ChartFill properties
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color Color
        {
            get
            {
                IColorValuePlugin color = ColorValue as IColorValuePlugin;
                if (color != null)
                    return color.Color;
                return Color.Empty;
            }
            set
            {
                m_pluginList.SetColorPlugin(0, value);
            }
        }

        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color Color2
        {
            get
            {
                IColorValuePlugin color = ColorValue2 as IColorValuePlugin;
                if (color != null)
                    return color.Color;
                return Color.Empty;
            }
            set
            {
                m_pluginList.SetColorPlugin(1, value);
            }
        }

        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValuePlugin ColorValue
        {
            get
            {
                return GetPlugin(0) as ValuePlugin;
            }
            set
            {
                SetPlugin(0, value);
            }
        }

        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValuePlugin ColorValue2
        {
            get
            {
                return GetPlugin(1) as ValuePlugin;
            }
            set
            {
                SetPlugin(1, value);
            }
        }

        public override FillType FillType
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        public override HatchStyle HatchStyle
        {
            get
            {
                return m_hatchStyle;
            }
            set
            {
                m_hatchStyle = value;
            }
        }

        public override int TopicId
        {
            get
            {
                return 1601;
            }
        }
        #endregion

        #region Public ChartFill methods
        #region CreateForm()
        public override IPluginForm CreateForm()
        {
            return new GALNENIA.Overlays.Basic.Condition.ConditionOverlayForm(m_pluginList);
        }
        #endregion

        #region GetText()
        public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
            string sRetval = string.Empty;
            if (nLevel < nTotalLevels)
            {
                sRetval = m_pluginList.GetText(0, nLevel, nTotalLevels, false);
            }
            else
            {
                sRetval = PSSDK.Condensed;
            }
            return sRetval;
        }
        #endregion
        #endregion

        #region Private ChartFill members
        private PluginList m_pluginList;
        private FillType m_type;
        private HatchStyle m_hatchStyle = HatchStyle.Cross;
        #endregion
    }
}
