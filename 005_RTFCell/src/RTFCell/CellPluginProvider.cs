namespace A
{
    using System;
    using CydaRo.SDK.Plugins;

    public class CellPluginProvider : IPluginProvider
    {
        // Methods
        public CellPluginProvider()
        {
        }

        // Properties
        public PluginItem[] Items
        {
            get
            {
                PluginItem[] itemArray1 = new PluginItem[2];
                itemArray1[0] = GALNENIA.Cells.Boxes.BlockChart.BlockChartCell.s_pluginItem;
                itemArray1[1] = GALNENIA.Cells.Boxes.QuoteSheet.QuoteSheetCell.QuoteSheetCellItem;
                return itemArray1;
            }
        }

        public Version Version
        {
            get
            {
                return VersionInfo.Current;
            }
        }
    }
}
