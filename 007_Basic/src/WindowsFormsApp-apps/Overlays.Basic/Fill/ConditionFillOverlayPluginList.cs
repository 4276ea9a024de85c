namespace GALNENIA.Overlays.Basic.Fill
{
	using System;

    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Charting;
	using CydaRo.SDK.Plugins;

    using A;

    [Serializable]
	public sealed class ConditionFillOverlayPluginList : PluginList
	{
		internal static readonly PluginListItem[] ListItems =  new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Condition, PluginListItemStyle.New, ValuePlugin.BoolTypes),
				new PluginListItem(PluginType.ChartFill, Strings.sFill, PluginListItemStyle.New, TypeStyles.Full),
				new PluginListItem(PluginType.ChartLine, Strings.sEdgeLine, PluginListItemStyle.New, TypeStyles.Full)
			};

		//===================================================================

		/// <summary>
		/// Default constructor
		/// </summary>
		public ConditionFillOverlayPluginList()
		{
		}

		/// <summary>
		/// Constructor with an owner parameter
		/// </summary>
		/// <param name="owner">The owner</param>
		public ConditionFillOverlayPluginList(IPluginListParent owner) : base(owner)
		{
		}

		//===================================================================

        internal void AllowEdgeThickness()
        {
            ChartLinePlugin plugin = this.GetPlugin(2) as ChartLinePlugin;
            plugin.AllowThickness = true;
        }

        public void EnableChanges()
        {
            base.SetPlugin(0, PluginItems.LessThanOperator);
            base.SetPlugin(1, PluginItems.ChartFill);
            base.SetPlugin(2, PluginItems.ChartLine);
        }

        public override void SetPlugin(int nIndex, Plugin plugin)
        {
            base.SetPlugin(nIndex, plugin);
            if (nIndex == 2)
            {
                this.AllowEdgeThickness();
            }
        }

        public string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
        {
            OverlayPlugin overlay = this.Parent as OverlayPlugin;
            string applyToName = overlay.BuildApplyToName(instance, displayInfo);
            string shortName = overlay.ShortName;
            if (!string.IsNullOrEmpty(shortName))
            {
                shortName += PSString.ColonSpace;
            }
            string condition = this.GetText(0, 0, PSSDK.ExprLevels, false);
            return applyToName + shortName + condition + Strings.sConditionFillSuffix;
        }

		public string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			if (instance == null || displayInfo == null) { return string.Empty; }

			OverlayPlugin overlay = instance.OverlayPlugin;
			string shortName = overlay.ShortName;
			if (!string.IsNullOrEmpty(shortName))
			{
				return shortName;
			}

			string applyToName = overlay.BuildApplyToName(instance, displayInfo);
			string condition = this.GetText(0, 0, PSSDK.ExprLevels, false);
			return applyToName + condition;
		}

		public string GetPluginText()
		{
		    string condition = this.GetText(0, 0, PSSDK.ExprLevels, false);
		    return condition + Strings.sConditionFillSuffix;
		}

		public void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll scroll, int count)
		{
		    IConditionFillOverlay overlay = instance.OverlayPlugin as IConditionFillOverlay;

		    ValuePlugin value = this[0] as ValuePlugin;
		    instance.ScrollValues(displayInfo, 0, typeof(BoolSeries), value, scroll, count);

		    ChartFillPlugin fill = this[1] as ChartFillPlugin;
		    value = fill.ColorValue;
		    instance.ScrollColors(displayInfo, 1, value, -1, scroll, count);
		    if (fill.FillType != FillType.Gradient)
		    {
		        value = fill.ColorValue2;
		        instance.ScrollColors(displayInfo, 2, value, -1, scroll, count);
		    }

		    if (overlay.ShowEdge)
		    {
		        ChartLinePlugin line = this[2] as ChartLinePlugin;
		        value = line.ColorValue;
		        instance.ScrollColors(displayInfo, 3, value, -1, scroll, count);
		    }
		}

		public void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int bar)
		{
		    IConditionFillOverlay overlay = instance.OverlayPlugin as IConditionFillOverlay;

		    ValuePlugin value = this[0] as ValuePlugin;
		    instance.UpdateValues(displayInfo, 0, typeof(BoolSeries), value, bar);

		    ChartFillPlugin fill = this[1] as ChartFillPlugin;
		    value = fill.ColorValue;
		    instance.UpdateColors(displayInfo, 1, value, -1, bar);
		    if (fill.FillType != FillType.Gradient)
		    {
		        value = fill.ColorValue2;
		        instance.UpdateColors(displayInfo, 2, value, -1, bar);
		    }

		    if (overlay.ShowEdge)
		    {
		        ChartLinePlugin line = this[2] as ChartLinePlugin;
		        value = line.ColorValue;
		        instance.UpdateColors(displayInfo, 3, value, -1, bar);
		    }
		}
	}
}
