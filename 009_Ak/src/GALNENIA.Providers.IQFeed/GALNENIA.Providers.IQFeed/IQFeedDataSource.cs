namespace A
{
    using CydaRo.SDK.Plugins;
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;

    public class KZ : IPluginProvider
    {
        public PluginItem[] Items
        {
            get
            {
                PluginItem[] itemArray = new PluginItem[1];
                itemArray[0] = GALNENIA.Providers.IQFeed.IQFeedDataSource.t;
                PluginItem[] itemArray2 = itemArray;
                return itemArray2;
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
