using CydaRo.SDK.Plugins;
using GALNENIA.Cells.Charts.Chart;
using System;

namespace GALNENIA.Cells.Charts
{
    /// <summary>
    /// Plugin provider for charting package.
    /// </summary>
    public class PluginProvider : IPluginProvider
    {
        #region IPluginProvider Members

        /// <summary>
        /// Retrieves an array of plugin items.
        /// </summary>
        public PluginItem[] Items
        {
            get
            {
                PluginItem[] items = { ChartCell.BarChartPlugin };
                return items;
            }
        }

        /// <summary>
        /// Returns the version of this plugin.
        /// </summary>
        public Version Version
        {
            get
            {
                return VersionInfo.Current;
            }
        }

        #endregion

    }
}
