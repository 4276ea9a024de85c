using System;
using CydaRo;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;
using A;

namespace GALNENIA.Overlays.Basic.Candlestick
{
    [Serializable]
    public sealed class CandlestickOverlayPluginList : SymbolOverlayPluginList
    {
        #region Constructors
        public CandlestickOverlayPluginList()
        {
        }

        public CandlestickOverlayPluginList(IPluginListParent parent) : base(parent)
        {
        }
        #endregion

        #region PluginListItems
        internal static readonly PluginListItem[] m_pluginListItems =
        {
            new PluginListItem(PluginType.Value, Strings.sBodyColor, PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
            new PluginListItem(PluginType.Value, Strings.sDownBodyColor, PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
            new PluginListItem(PluginType.Value, Strings.sFrameColor, PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
            new PluginListItem(PluginType.Value, Strings.sWickColor, PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
        };
        #endregion

        #region IPluginList Implementation
        public void LoadDefaults()
        {
            SetColorPlugin(0, System.Drawing.Color.Green);
            SetColorPlugin(1, System.Drawing.Color.Red);
            SetColorPlugin(2, System.Drawing.Color.White);
            SetColorPlugin(3, System.Drawing.Color.White);
        }
        #endregion

        #region OverlayPluginList Routines
        public override string Suffix()
        {
            return Strings.sCandlestickSuffix;
        }
        #endregion

        #region Scroll routine
        public void ScrollChartColors(OverlayInstance overlayInstance, IDisplayInfo display, BarScroll bs, int scrollCount)
        {
            ICandlestickOverlay candlestick = overlayInstance.OverlayPlugin as ICandlestickOverlay;
            ValuePlugin cp = this[0] as ValuePlugin;
            overlayInstance.ScrollColors(display, 0, cp, -1, bs, scrollCount);
            if (candlestick.UseDownColor)
            {
                cp = this[1] as ValuePlugin;
                overlayInstance.ScrollColors(display, 1, cp, -1, bs, scrollCount);
            }
            if (candlestick.ShowFrame)
            {
                cp = this[2] as ValuePlugin;
                overlayInstance.ScrollColors(display, 2, cp, -1, bs, scrollCount);
            }
            cp = this[3] as ValuePlugin;
            overlayInstance.ScrollColors(display, 3, cp, -1, bs, scrollCount);
        }
        #endregion

        #region UpdateChartColors routine
        public void UpdateChartColors(OverlayInstance overlayInstance, IDisplayInfo display, int index)
        {
            ICandlestickOverlay candlestick = overlayInstance.OverlayPlugin as ICandlestickOverlay;
            ValuePlugin ccp = this[0] as ValuePlugin;
            overlayInstance.UpdateColors(display, 0, ccp, -1, index);
            if (candlestick.UseDownColor)
            {
                ccp = this[1] as ValuePlugin;
                overlayInstance.UpdateColors(display, 1, ccp, -1, index);
            }
            if (candlestick.ShowFrame)
            {
                ccp = this[2] as ValuePlugin;
                overlayInstance.UpdateColors(display, 2, ccp, -1, index);
            }
            ccp = this[3] as ValuePlugin;
            overlayInstance.UpdateColors(display, 3, ccp, -1, index);
        }
        #endregion
    }
}
