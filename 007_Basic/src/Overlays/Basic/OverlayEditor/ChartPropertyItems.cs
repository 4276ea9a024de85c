using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A
{
	internal class ChartFillPropertyItem : PluginPropertyItem
	{
		public ChartFillPropertyItem(PluginList pluginList, int nIndex) : base(pluginList, nIndex)
		{
		}

		protected override Cell CreateCell()
		{
			return new ChartFillCell();
		}
	}

	internal class ChartLinePropertyItem : PluginPropertyItem
	{
		public ChartLinePropertyItem(PluginList pluginList, int nIndex) : base(pluginList, nIndex)
		{
		}

		protected override Cell CreateCell()
		{
			return new ChartLineCell();
		}
	}

	internal class ChartPointPropertyItem : PluginPropertyItem
	{
		public ChartPointPropertyItem(PluginList pluginList, int nIndex) : base(pluginList, nIndex)
		{
		}
	}
}
