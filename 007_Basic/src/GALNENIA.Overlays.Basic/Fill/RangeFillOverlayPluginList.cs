using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	/// <summary>
	/// The plugins of the range fill overlay: high and low values, the fill between them and its edge lines.
	/// </summary>
	[Serializable]
	public sealed class RangeFillOverlayPluginList : PluginList
	{
		internal static readonly PluginListItem[] ListItems = new PluginListItem[]
		{
			new PluginListItem(PluginType.Value, PropertyCaption.High, PluginListItemStyle.Normal, new TypeStyles(15L)),
			new PluginListItem(PluginType.Value, PropertyCaption.Low, PluginListItemStyle.Normal, new TypeStyles(15L)),
			new PluginListItem(PluginType.ChartFill, Strings.sFill, PluginListItemStyle.Normal, TypeStyles.Full),
			new PluginListItem(PluginType.ChartLine, Strings.sHighEdgeLine, PluginListItemStyle.Normal, TypeStyles.Full),
			new PluginListItem(PluginType.ChartLine, Strings.sLowEdgeLine, PluginListItemStyle.Normal, TypeStyles.Full),
		};

		public RangeFillOverlayPluginList()
		{
		}

		public RangeFillOverlayPluginList(IPluginListParent parent) : base(parent)
		{
		}

		internal void AddMessageFilters()
		{
			(GetPlugin(3) as ChartLinePlugin).AllowThickness = true;
		}

		internal void SendApplicationsChanged()
		{
			(GetPlugin(4) as ChartLinePlugin).AllowThickness = true;
		}

		public void SetDefaults()
		{
			SetPlugin(0, PluginItems.HighValue);
			SetPlugin(1, PluginItems.LowValue);
			SetFillPlugin(2, FillType.Solid, Color.LightBlue, Color.DarkBlue, System.Drawing.Drawing2D.HatchStyle.Cross);
			SetLinePlugin(3, Color.Blue);
			SetLinePlugin(4, Color.Blue);
		}

		public override void SetPlugin(int nIndex, Plugin plugin)
		{
			base.SetPlugin(nIndex, plugin);
			if (nIndex == 3)
				AddMessageFilters();
			else if (nIndex == 4)
				SendApplicationsChanged();
		}

		public string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			OverlayPlugin plugin = Parent as OverlayPlugin;
			string sShortName = plugin.ShortName;
			if (!string.IsNullOrEmpty(sShortName))
				sShortName += PSString.ColonSpace;
			return plugin.BuildApplyToName(instance, displayInfo) + sShortName + GetText();
		}

		public string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
		{
			if (instance == null || displayInfo == null)
				return string.Empty;
			OverlayPlugin plugin = instance.OverlayPlugin;
			if (!string.IsNullOrEmpty(plugin.ShortName))
				return plugin.ShortName;
			return plugin.BuildApplyToName(instance, displayInfo) + GetRangeText();
		}

		public string GetText()
		{
			return GetRangeText() + Strings.sRangeFillSuffix;
		}

		private string GetRangeText()
		{
			return PSString.JoinSpace(GetText(0, 0, PSSDK.ExprLevels, false), GetText(1, 0, PSSDK.ExprLevels, false));
		}

		public void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
		{
			IRangeFillOverlay overlay = instance.OverlayPlugin as IRangeFillOverlay;
			instance.ScrollValues(displayInfo, 0, typeof(DoubleSeries), this[0] as ValuePlugin, barScroll, nNewBars);
			instance.ScrollValues(displayInfo, 1, typeof(DoubleSeries), this[1] as ValuePlugin, barScroll, nNewBars);
			ChartFillPlugin fill = this[2] as ChartFillPlugin;
			instance.ScrollColors(displayInfo, 2, fill.ColorValue, 0, barScroll, nNewBars);
			if (fill.FillType != FillType.Solid)
				instance.ScrollColors(displayInfo, 3, fill.ColorValue2, 0, barScroll, nNewBars);
			if (overlay.ShowHighEdge)
				instance.ScrollColors(displayInfo, 4, (this[3] as ChartLinePlugin).ColorValue, 0, barScroll, nNewBars);
			if (overlay.ShowLowEdge)
				instance.ScrollColors(displayInfo, 5, (this[4] as ChartLinePlugin).ColorValue, 0, barScroll, nNewBars);
		}

		public void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
			IRangeFillOverlay overlay = instance.OverlayPlugin as IRangeFillOverlay;
			instance.UpdateValues(displayInfo, 0, typeof(DoubleSeries), this[0] as ValuePlugin, nChangedBars);
			instance.UpdateValues(displayInfo, 1, typeof(DoubleSeries), this[1] as ValuePlugin, nChangedBars);
			ChartFillPlugin fill = this[2] as ChartFillPlugin;
			instance.UpdateColors(displayInfo, 2, fill.ColorValue, 0, nChangedBars);
			if (fill.FillType != FillType.Solid)
				instance.UpdateColors(displayInfo, 3, fill.ColorValue2, 0, nChangedBars);
			if (overlay.ShowHighEdge)
				instance.UpdateColors(displayInfo, 4, (this[3] as ChartLinePlugin).ColorValue, 0, nChangedBars);
			if (overlay.ShowLowEdge)
				instance.UpdateColors(displayInfo, 5, (this[4] as ChartLinePlugin).ColorValue, 0, nChangedBars);
		}
	}

	/// <summary>
	/// Settings of the range fill overlay.
	/// </summary>
	internal class RangeFillOverlayPlugin : PluginPropertyListForm
	{
		public RangeFillOverlayPlugin(PluginList pluginList)
		{
			SuspendLayout();
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			PropertyItem[] items = new PropertyItem[] { new PluginPropertyItem(pluginList, 0), new PluginPropertyItem(pluginList, 1),
				new ChartFillPropertyItem(pluginList, 2), new CheckboxPropertyItem("ShowHighEdge", Strings.sShowHighEdge),
				new ChartLinePropertyItem(pluginList, 3), new CheckboxPropertyItem("ShowLowEdge", Strings.sShowLowEdge),
				new ChartLinePropertyItem(pluginList, 4), new CheckboxPropertyItem("UseStep", Strings.sUseStep) };
			PluginList = new FormPluginList(pluginList, this, items);
			PropertyList propertyList = PropertyList;
			propertyList.PluginList = PluginList;
			propertyList.AddPropertyItems(items);
			ResumeLayout(true);
		}

		public override void EnableControls()
		{
			IRangeFillOverlay overlay = Plugin as IRangeFillOverlay;
			if (overlay != null)
			{
				PropertyList.SetItemEnabled(4, overlay.ShowHighEdge);
				PropertyList.SetItemEnabled(6, overlay.ShowLowEdge);
			}
		}
	}
}
