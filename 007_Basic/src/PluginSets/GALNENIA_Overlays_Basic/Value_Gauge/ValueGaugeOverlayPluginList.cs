using System;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.ValueGauge
    {
    #region ValueGaugeOverlayPluginList

    /// <summary>
    /// A PluginList for the ValueGaugeOverlayPlugin.
    /// </summary>
    [Serializable]
    public sealed class ValueGaugeOverlayPluginList : PluginList
        {
        //
        // Interface
        //
        #region Interface

        /// <summary>
        /// Constructor
        /// </summary>
        public ValueGaugeOverlayPluginList()
            { }

        /// <summary>
        /// Constructor
        /// </summary>
        public ValueGaugeOverlayPluginList(IPluginListParent parent) : base(parent)
            { }

        /// <summary>
        /// Implements internal PluginListItem table.
        /// </summary>
        internal static readonly PluginListItem[] g_listItems = new PluginListItem[]
            {
            new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.ValuePlugin,
                new TypeStyles(134217743L)),
            new PluginListItem(PluginType.Value, PropertyCaption.Color, PluginListItemStyle.ValuePlugin,
                new TypeStyles(288230377225453568L, 0L, 1073741824L)),
            };

        /// <summary>
        /// Initializes defaults in this plugin list.
        /// </summary>
        public void InitDefaults()
            {
            // Plugins are stored in the list in the specified index.
            SetPlugin(0, PluginItems.StochasticValue);
            SetPlugin(1, CydaRo.SDK.Plugins.PluginItems.MidpointGradientValue);
            }

        /// <summary>
        /// Gets the overlay's ExtendedData text.
        /// </summary>
        public string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
            {
            var overlayPlugin = (Parent as OverlayPlugin);
            string sApplyTo = overlayPlugin.BuildApplyToName(instance, displayInfo);
            string sShort = overlayPlugin.ShortName;
            if (!string.IsNullOrEmpty(sShort))
                sShort += PSString.ColonSpace;
            string sMinMax = GetText(0, 0, PSSDK.ExprLevels, false);
            return sApplyTo + sShort + sMinMax + Strings.sValueGaugeSuffix;
            }

        /// <summary> Gets the legend text for the plugin.</summary>
        public string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
            {
            if (instance == null || displayInfo == null)
                return string.Empty;
            OverlayPlugin overlayPlugin = instance.OverlayPlugin;
            string sShort = overlayPlugin.ShortName;
            if (!string.IsNullOrEmpty(sShort))
                return sShort;
            string sApplyTo = overlayPlugin.BuildApplyToName(instance, displayInfo);
            string sMinMax = GetText(0, 0, PSSDK.ExprLevels, false);
            return sApplyTo + sMinMax;
            }

        /// <summary> Gets the overlay plugin text. </summary>
        public string GetText()
            {
            string sMinMax = GetText(0, 0, PSSDK.ExprLevels, false);
            sMinMax += Strings.sValueGaugeSuffix;
            return sMinMax;
            }

        /// <summary> Scrolls values and colors in the plugin list. </summary>
        public void ScrollValues(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
            {
            ValuePlugin p = this[0] as ValuePlugin;
            instance.ScrollValues(displayInfo, 0, typeof(DoubleSeries), p, barScroll, nNewBars);
            p = this[1] as ValuePlugin;
            instance.ScrollColors(displayInfo, 1, p, 0, barScroll, nNewBars);
            }
        /// <summary> Updates values and colors in the plugin list. </summary>
        public void UpdateValues(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
            {
            ValuePlugin p = this[0] as ValuePlugin;
            instance.UpdateValues(displayInfo, 0, typeof(DoubleSeries), p, nChangedBars);
            p = this[1] as ValuePlugin;
            instance.UpdateColors(displayInfo, 1, p, 0, nChangedBars);
            }

        #endregion Interface
        } // ValueGaugeOverlayPluginList
    #endregion ValueGaugeOverlayPluginList
    }
