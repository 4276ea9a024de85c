namespace GALNENIA.Overlays.Basic.Condition
{
    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Plugins;
    using System;

    [Serializable]
    public sealed class ConditionOverlayPluginList : PluginList
    {
        internal static readonly PluginListItem[] Items = new PluginListItem[] { new PluginListItem(PluginType.Value, PropertyCaption.Condition, PluginListItemStyle.None, ValuePlugin.BoolTypes), new PluginListItem(PluginType.ChartPoint, A.Strings.sPoint, PluginListItemStyle.None, TypeStyles.Full), new PluginListItem(PluginType.Value, A.Strings.sLevel, PluginListItemStyle.None, TypeStyles.Full) };

        public ConditionOverlayPluginList()
        {
        }

        public ConditionOverlayPluginList(IPluginListParent parent) : base(parent)
        {
        }

        internal void EnsurePoint()
        {
            if (!(base.GetPlugin(1) is ChartPointPlugin))
            {
                base.SetPlugin(1, PluginItems.ChartPoint);
                A.OverlaySettings.ChartLineAdded = true;
            }
        }

        public void SetDefaults()
        {
            base.SetPlugin(0, PluginItems.LessThanOperator);
            base.SetPlugin(1, PluginItems.ChartPoint);
            base.SetPlugin(2, PluginItems.LowValue);
        }

        public override void SetPlugin(int nIndex, Plugin plugin)
        {
            base.SetPlugin(nIndex, plugin);
            if (nIndex == 1)
            {
                this.EnsurePoint();
            }
        }

        public string BuildName(OverlayInstance instance, CydaRo.SDK.IDisplayInfo displayInfo)
        {
            OverlayPlugin parent = this.Parent as OverlayPlugin;
            string str = parent.BuildApplyToName(instance, displayInfo);
            string shortName = parent.ShortName;
            if (!string.IsNullOrEmpty(shortName))
            {
                shortName = shortName + PSString.ColonSpace;
            }
            string text = base.GetText(0, 0, PSSDK.ExprLevels, false);
            return ((str + shortName) + text + A.Strings.sConditionSuffix);
        }

        public string BuildShortName(OverlayInstance instance, CydaRo.SDK.IDisplayInfo displayInfo)
        {
            if ((instance == null) || (displayInfo == null))
            {
                return string.Empty;
            }
            OverlayPlugin overlayPlugin = instance.OverlayPlugin;
            string shortName = overlayPlugin.ShortName;
            if (!string.IsNullOrEmpty(shortName))
            {
                return shortName;
            }
            string str3 = overlayPlugin.BuildApplyToName(instance, displayInfo);
            string text = base.GetText(0, 0, PSSDK.ExprLevels, false);
            return (str3 + text);
        }

        public string BuildDescription()
        {
            string text = base.GetText(0, 0, PSSDK.ExprLevels, false);
            return (text + A.Strings.sConditionSuffix);
        }

        public void ScrollValues(OverlayInstance instance, CydaRo.SDK.IDisplayInfo displayInfo, BarScroll scroll, int nScroll)
        {
            ValuePlugin plugin = base[0] as ValuePlugin;
            instance.ScrollValues(displayInfo, 0, typeof(BoolSeries), plugin, scroll, nScroll);
            IConditionOverlay overlayPlugin = instance.OverlayPlugin as IConditionOverlay;
            if (overlayPlugin != null)
            {
                ChartPointPlugin plugin2 = base[1] as ChartPointPlugin;
                PointFill pointFill = plugin2.PointFill;
                if (pointFill != PointFill.Framed)
                {
                    plugin = plugin2.FillColorValue;
                    instance.ScrollColors(displayInfo, 1, plugin, -1, scroll, nScroll);
                }
                if (pointFill != PointFill.Solid)
                {
                    plugin = plugin2.FrameColorValue;
                    instance.ScrollColors(displayInfo, 2, plugin, -1, scroll, nScroll);
                }
                if (overlayPlugin.ShowAtLevel)
                {
                    plugin = base[2] as ValuePlugin;
                    instance.ScrollValues(displayInfo, 3, typeof(DoubleSeries), plugin, scroll, nScroll);
                }
            }
        }

        public void UpdateValues(OverlayInstance instance, CydaRo.SDK.IDisplayInfo displayInfo, int nBar)
        {
            ValuePlugin plugin = base[0] as ValuePlugin;
            instance.UpdateValues(displayInfo, 0, typeof(BoolSeries), plugin, nBar);
            IConditionOverlay overlayPlugin = instance.OverlayPlugin as IConditionOverlay;
            if (overlayPlugin != null)
            {
                ChartPointPlugin plugin2 = base[1] as ChartPointPlugin;
                PointFill pointFill = plugin2.PointFill;
                if (pointFill != PointFill.Framed)
                {
                    plugin = plugin2.FillColorValue;
                    instance.UpdateColors(displayInfo, 1, plugin, -1, nBar);
                }
                if (pointFill != PointFill.Solid)
                {
                    plugin = plugin2.FrameColorValue;
                    instance.UpdateColors(displayInfo, 2, plugin, -1, nBar);
                }
                if (overlayPlugin.ShowAtLevel)
                {
                    plugin = base[2] as ValuePlugin;
                    instance.UpdateValues(displayInfo, 3, typeof(DoubleSeries), plugin, nBar);
                }
            }
        }
    }
}
