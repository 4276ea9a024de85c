using System;
using CydaRo.SDK.Plugins;
using System.Drawing;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Analytics;
using CydaRo.SDK;
using A;

namespace GALNENIA.Overlays.Basic.Histogram
{
    [Serializable]
    public sealed class HistogramOverlayPluginList : PluginList
    {
        public HistogramOverlayPluginList() : base() { }
        public HistogramOverlayPluginList(IPluginListParent owner) : base(owner) { }


        internal static readonly PluginListItem[] pluginListItems =
			{
			new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Regular, new TypeStyles(15L)),
			new PluginListItem(PluginType.ChartFill, Strings.sFill, PluginListItemStyle.Regular, TypeStyles.Full),
			new PluginListItem(PluginType.Value, Strings.sFrameColor, PluginListItemStyle.Regular, new TypeStyles(288230377225453568L, 0L, 1073741824L))
			};

        internal void DoChartFill()
        {
            ChartFillPlugin plugin = this.GetPlugin(1) as ChartFillPlugin;
            if (plugin == null)
            {
                base.SetPlugin(1, PluginItems.ChartFill);
                OverlaySettings.ChartLineAdded = true;
                plugin = this.GetPlugin(1) as ChartFillPlugin;
            }
        }

        public void SetDefaults()
        {
            base.SetPlugin(0, PluginItems.VolumeValue);
            base.SetPlugin(1, PluginItems.ChartFill);
            base.SetColorPlugin(2, Color.White);
        }

        public override void SetPlugin(Int32 nIndex, Plugin plugin)
        {
            base.SetPlugin(nIndex, plugin);

            switch (nIndex)
            {
                case 1:
                    DoChartFill();
                    break;
            }
        }

        public String BuildInstanceURL(OverlayInstance overlayInstance, IDisplayInfo drawInfo)
        {
            OverlayPlugin overlayPlugin = this.Parent as OverlayPlugin;

            String pluginApplyTo = overlayPlugin.BuildApplyToName(overlayInstance, drawInfo);
            String sShortName = overlayPlugin.ShortName;
            if (!String.IsNullOrEmpty(sShortName))
                sShortName += PSString.ColonSpace;

            String source = base.GetText(0, 0, PSSDK.ExprLevels, false);

            return pluginApplyTo + sShortName + source + Strings.sHistogramSuffix;
        }


        public String BuildAuxURL(OverlayInstance overlayInstance, IDisplayInfo drawInfo)
        {
            if (overlayInstance == null || drawInfo == null)
                return String.Empty;

            OverlayPlugin overlayPlugin = overlayInstance.OverlayPlugin;
            String sShortName = overlayPlugin.ShortName;

            if (!String.IsNullOrEmpty(sShortName))
                return sShortName;

            String pluginApplyTo = overlayPlugin.BuildApplyToName(overlayInstance, drawInfo);

            String source = base.GetText(0, 0, PSSDK.ExprLevels, false);

            return pluginApplyTo + source;
        }

        public String _BuildNameURL()
        {
            String source = base.GetText(0, 0, PSSDK.ExprLevels, false);

            return source + Strings.sHistogramSuffix;
        }

        public void _Scroll(OverlayInstance overlayInstance, IDisplayInfo drawInfo, BarScroll scroll, Int32 nInsert)
        {
            IHistogramOverlay histogramOverlay = overlayInstance.OverlayPlugin as IHistogramOverlay;
            ValuePlugin vp = this[0] as ValuePlugin;

            overlayInstance.ScrollValues(drawInfo, 0, typeof(DoubleSeries), vp, scroll, nInsert);

            ChartFillPlugin chartFillPlugin = this[1] as ChartFillPlugin;

            vp = chartFillPlugin.ColorValue;
            overlayInstance.ScrollColors(drawInfo, 1, vp, 0, scroll,nInsert);
            if(chartFillPlugin.FillType != FillType.Solid)
            {             
                vp = chartFillPlugin.ColorValue2;
                overlayInstance.ScrollColors(drawInfo, 2, vp, 0, scroll, nInsert);
            }

            if (histogramOverlay.ShowFrame)
            {
                vp = this[2] as ValuePlugin;
                overlayInstance.ScrollColors(drawInfo, 3, vp, 0, scroll, nInsert);
            }
        }

        public void _Update(OverlayInstance overlayInstance, IDisplayInfo drawInfo, Int32 nInsert)
        {
            IHistogramOverlay histogramOverlay = overlayInstance.OverlayPlugin as IHistogramOverlay;
            ValuePlugin vp = this[0] as ValuePlugin;

            overlayInstance.UpdateValues(drawInfo, 0, typeof(DoubleSeries), vp, nInsert);

            ChartFillPlugin chartFillPlugin = this[1] as ChartFillPlugin;

            vp = chartFillPlugin.ColorValue;
            overlayInstance.UpdateColors(drawInfo, 1, vp, 0, nInsert);
            if(chartFillPlugin.FillType != FillType.Solid)
            {             
                vp = chartFillPlugin.ColorValue2;
                overlayInstance.UpdateColors(drawInfo, 2, vp, 0, nInsert);
            }

            if (histogramOverlay.ShowFrame)
            {
                vp = this[2] as ValuePlugin;
                overlayInstance.UpdateColors(drawInfo, 3, vp, 0, nInsert);
            }
        }
    }
}
