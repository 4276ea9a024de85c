using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using GALNENIA.Overlays.Basic.PointLine;

namespace GALNENIA.Overlays.Basic.Charting
{
    [Serializable]
    public class ChartLine : ChartLinePlugin, IPluginListParent
    {
        public static readonly PluginItem ItemInfo = new PluginItem(typeof(ChartLine), PluginType.ChartLine, PluginNames.ChartLine, 0L);

        private static readonly PluginListItem[] m_pluginListItems =
        {
            new PluginListItem(PluginType.Value, PluginNames.Color, PluginListItemStyle.Normal, new TypeStyles(288230377225453568L, 0L, 1073741824L)),
        };

        private PluginList m_pluginList;
        private DashStyle m_dashStyle;
        private float m_fThickness;

        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            if (m_pluginList == null || m_pluginList.Parent != this)
                throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
        }

        public override PluginItem Item
        {
            get { return ItemInfo; }
        }

        public PluginList ChildPlugins
        {
            get { return m_pluginList; }
            set
            {
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
                m_pluginList = value;
                m_pluginList.Parent = this;
            }
        }

        public PluginListItem[] ListItems
        {
            get { return m_pluginListItems; }
        }

        public override void Clear()
        {
            if (m_pluginList == null)
                m_pluginList = new PluginList(this);
            base.Clear();
            m_dashStyle = DashStyle.Solid;
            m_fThickness = 1.0f;
            Color = Color.Blue;
        }

        public override void Copy(object o, bool bSet, bool bTotal)
        {
            ChartLine line = o as ChartLine;
            base.Copy(o, bSet, bTotal);
            m_dashStyle = line.m_dashStyle;
            m_fThickness = line.m_fThickness;
            if (bTotal)
                ChildPlugins = line.m_pluginList.Clone(bSet, true) as PluginList;
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color Color
        {
            get
            {
                IColorValuePlugin color = ColorValue as IColorValuePlugin;
                return color != null ? color.Color : Color.Empty;
            }
            set { m_pluginList.SetColorPlugin(0, value); }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValuePlugin ColorValue
        {
            get { return GetPlugin(0) as ValuePlugin; }
            set { SetPlugin(0, value); }
        }

        [DefaultValue(DashStyle.Solid)]
        public override DashStyle DashStyle
        {
            get { return m_dashStyle; }
            set { m_dashStyle = value; }
        }

        [DefaultValue(1.0f)]
        public override float Thickness
        {
            get { return m_fThickness; }
            set { m_fThickness = value; }
        }

        public override IPluginForm CreateForm()
        {
            return new LineStyleForm(m_pluginList, AllowThickness);
        }

        public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
            return nLevel < nTotalLevels ? m_pluginList.GetText(0, nLevel, nTotalLevels, false) : PSSDK.Condensed;
        }
    }
}
