using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;

using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	#region ThresholdFillOverlayPluginList Class

	/// <summary>
	/// Contains the Plugin List for the ThresholdFillOverlay
	/// </summary>
	[Serializable]
	public sealed class ThresholdFillOverlayPluginList : PluginList
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ThresholdFillOverlayPluginList()
		{

		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pluginListParent"></param>
		public ThresholdFillOverlayPluginList(IPluginListParent pluginListParent) :
			base(pluginListParent)
		{

		}
		#endregion

		internal static readonly PluginListItem[] _PluginListDefaults =
		{
			new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Normal, new TypeStyles(15L)),
			new PluginListItem(PluginType.Value, Strings.sUpper, PluginListItemStyle.Normal, new TypeStyles(15L)),
			new PluginListItem(PluginType.Value, Strings.sLower, PluginListItemStyle.Normal, new TypeStyles(15L)),
			new PluginListItem(PluginType.ChartLine, Strings.sLine, PluginListItemStyle.Normal, TypeStyles.Full),
			new PluginListItem(PluginType.ChartFill, Strings.sUpperFill, PluginListItemStyle.Normal, TypeStyles.Full),
			new PluginListItem(PluginType.ChartFill, Strings.sLowerFill, PluginListItemStyle.Normal, TypeStyles.Full),
			new PluginListItem(PluginType.ChartLine, Strings.sUpperLine, PluginListItemStyle.Normal, TypeStyles.Full),
			new PluginListItem(PluginType.ChartLine, Strings.sLowerLine, PluginListItemStyle.Normal, TypeStyles.Full),
		};

		internal void SetChartLineThicknessPlugin()
		{
			ChartLinePlugin chartLine = GetPlugin(3) as ChartLinePlugin;
			chartLine.AllowThickness = true;
		}
		internal void SetUpperChartLineThicknessPlugin()
		{
			ChartLinePlugin chartLine = GetPlugin(7) as ChartLinePlugin;
			chartLine.AllowThickness = true;
		}
		internal void SetLowerChartLineThicknessPlugin()
		{
			ChartLinePlugin chartLine = GetPlugin(6) as ChartLinePlugin;
			chartLine.AllowThickness = true;
		}
		#region Defaults

		/// <summary>
		/// Set the default plugins
		/// </summary>
		public void SetPluginListDefaults()
		{
			SetPlugin(0, PluginItems.StochasticValue);
			SetNumericPlugin(1, 80);
			SetNumericPlugin(2, 20);
			SetPlugin(3, PluginItems.ChartLine);
			SetFillPlugin(4, FillType.Gradient, Color.LightGreen, Color.DarkGreen, HatchStyle.Cross);
			SetFillPlugin(5, FillType.Gradient, Color.LightCoral, Color.DarkRed, HatchStyle.Cross);
			SetLinePlugin(6, Color.White);
			SetLinePlugin(7, Color.White);
		}
		#endregion
		/// <summary>
		/// Sets an item in this PluginList
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="plugin"></param>
		public override void SetPlugin(int nIndex, Plugin plugin)
		{
			base.SetPlugin(nIndex, plugin);

			if (nIndex == 3)
				SetChartLineThicknessPlugin();
			if (nIndex == 6)
				SetLowerChartLineThicknessPlugin();
			if (nIndex == 7)
				SetUpperChartLineThicknessPlugin();
		}

		/// <summary>
		/// Builds the name to be used when applying this overlay.
		/// </summary>
		/// <param name="overlayInstance"></param>
		/// <param name="displayInfo"></param>
		/// <returns></returns>
		public string BuildApplyToName(OverlayInstance overlayInstance, IDisplayInfo displayInfo)
		{
			OverlayPlugin plugin = Parent as OverlayPlugin;

			string sBase = plugin.BuildApplyToName(overlayInstance, displayInfo);

			string sPluginName = plugin.ShortName;
			if (!String.IsNullOrEmpty(sPluginName))
			{
				sPluginName += PSString.ColonSpace;
			}

			string sValueName = GetText(0, 0, PSSDK.ExprLevels, false);

			return sBase + sPluginName + sValueName + Strings.sThresholdFillSuffix;
		}

		/// <summary>
		/// Builds the short name for this item
		/// <para>
		/// Used by Item.ShortName
		/// </para>
		/// </summary> 
		public string BuildShortName(OverlayInstance overlayInstance, IDisplayInfo displayInfo)
		{
			if (overlayInstance == null || displayInfo == null)
			{
				return String.Empty;
			}
			else
			{
				OverlayPlugin plugin = overlayInstance.OverlayPlugin;

				// This is what we really want!
				string sPluginName = plugin.ShortName;

				if (!String.IsNullOrEmpty(sPluginName))
				{
					return sPluginName;
				}

				// Other wise we can get the name to apply this overlay to
				// followed by the value name

				string sBase = plugin.BuildApplyToName(overlayInstance, displayInfo);

				string sValueName = GetText(0, 0, PSSDK.ExprLevels, false);

				return sBase + sValueName;
			}
		}

		/// <summary>
		/// Builds the descriptive spec name
		/// </summary>
		/// <returns></returns>
		public string BuildSpecName()
		{
			string sValueName = GetText(1, 0, PSSDK.ExprLevels, false);

			return sValueName + Strings.sThresholdFillSuffix;
		}

		/// <summary>
		/// Scrolls all the ValueItems
		/// </summary>
		/// <param name="overlayInstance"></param>
		/// <param name="displayInfo"></param>
		/// <param name="barScroll"></param>
		/// <param name="subsections"></param>
		public void BuildValueItems(OverlayInstance overlayInstance, IDisplayInfo displayInfo, BarScroll barScroll, int subsections)
		{
			IThresholdFillOverlay iThresholdFillOverlayInstanceScroller = overlayInstance.OverlayPlugin as IThresholdFillOverlay;

			ValuePlugin stochasticValuePlugin = this[0] as ValuePlugin;
			overlayInstance.ScrollValues(displayInfo, 0, typeof(DoubleSeries), stochasticValuePlugin, barScroll, subsections);

			stochasticValuePlugin = this[1] as ValuePlugin;
			overlayInstance.ScrollValues(displayInfo, 1, typeof(DoubleSeries), stochasticValuePlugin, barScroll, subsections);

			stochasticValuePlugin = this[2] as ValuePlugin;
			overlayInstance.ScrollValues(displayInfo, 2, typeof(DoubleSeries), stochasticValuePlugin, barScroll, subsections);

			ChartLinePlugin chartLinePlugin = this[3] as ChartLinePlugin;
			ValuePlugin clr = chartLinePlugin.ColorValue;
			overlayInstance.ScrollColors(displayInfo, 3, clr, 0, barScroll, subsections);

			ChartFillPlugin upperFillPlugin = this[4] as ChartFillPlugin;
			clr = upperFillPlugin.ColorValue;
			overlayInstance.ScrollColors(displayInfo, 4, clr, 0, barScroll, subsections);
			if (upperFillPlugin.FillType != FillType.Solid)
			{
				clr = upperFillPlugin.ColorValue2;
				overlayInstance.ScrollColors(displayInfo, 5, clr, 0, barScroll, subsections);
			}

			ChartFillPlugin lowerFillPlugin = this[5] as ChartFillPlugin;
			clr = lowerFillPlugin.ColorValue;
			overlayInstance.ScrollColors(displayInfo, 6, clr, 0, barScroll, subsections);
			if (lowerFillPlugin.FillType != FillType.Solid)
			{
				clr = lowerFillPlugin.ColorValue2;
				overlayInstance.ScrollColors(displayInfo, 7, clr, 0, barScroll, subsections);
			}

			if (iThresholdFillOverlayInstanceScroller.ShowUpperLine)
			{
				ChartLinePlugin upperLinePlugin = this[6] as ChartLinePlugin;
				clr = upperLinePlugin.ColorValue;
				overlayInstance.ScrollColors(displayInfo, 8, clr, 1, barScroll, subsections);
			}

			if (iThresholdFillOverlayInstanceScroller.ShowLowerLine)
			{
				ChartLinePlugin lowerLinePlugin = this[7] as ChartLinePlugin;
				clr = lowerLinePlugin.ColorValue;
				overlayInstance.ScrollColors(displayInfo, 9, clr, 2, barScroll, subsections);
			}
		}
		/// <summary>
		/// Updates all the ValueItems
		/// </summary>
		/// <param name="overlayInstance"></param>
		/// <param name="displayInfo"></param>
		/// <param name="subsections"></param>
		public void BuildUpdateValueItems(OverlayInstance overlayInstance, IDisplayInfo displayInfo, int subsections)
		{
			IThresholdFillOverlay iThresholdFillOverlayInstanceScroller = overlayInstance.OverlayPlugin as IThresholdFillOverlay;

			ValuePlugin stochasticValuePlugin = this[0] as ValuePlugin;
			overlayInstance.UpdateValues(displayInfo, 0, typeof(DoubleSeries), stochasticValuePlugin, subsections);

			stochasticValuePlugin = this[1] as ValuePlugin;
			overlayInstance.UpdateValues(displayInfo, 1, typeof(DoubleSeries), stochasticValuePlugin, subsections);

			stochasticValuePlugin = this[2] as ValuePlugin;
			overlayInstance.UpdateValues(displayInfo, 2, typeof(DoubleSeries), stochasticValuePlugin, subsections);

			ChartLinePlugin chartLinePlugin = this[3] as ChartLinePlugin;
			ValuePlugin clr = chartLinePlugin.ColorValue;
			overlayInstance.UpdateColors(displayInfo, 3, clr, 0, subsections);

			ChartFillPlugin upperFillPlugin = this[4] as ChartFillPlugin;
			clr = upperFillPlugin.ColorValue;
			overlayInstance.UpdateColors(displayInfo, 4, clr, 0, subsections);
			if (upperFillPlugin.FillType != FillType.Solid)
			{
				clr = upperFillPlugin.ColorValue2;
				overlayInstance.UpdateColors(displayInfo, 5, clr, 0, subsections);
			}

			ChartFillPlugin lowerFillPlugin = this[5] as ChartFillPlugin;
			clr = lowerFillPlugin.ColorValue;
			overlayInstance.UpdateColors(displayInfo, 6, clr, 0, subsections);
			if (lowerFillPlugin.FillType != FillType.Solid)
			{
				clr = lowerFillPlugin.ColorValue2;
				overlayInstance.UpdateColors(displayInfo, 7, clr, 0, subsections);
			}

			if (iThresholdFillOverlayInstanceScroller.ShowUpperLine)
			{
				ChartLinePlugin upperLinePlugin = this[6] as ChartLinePlugin;
				clr = upperLinePlugin.ColorValue;
				overlayInstance.UpdateColors(displayInfo, 8, clr, 1, subsections);
			}

			if (iThresholdFillOverlayInstanceScroller.ShowLowerLine)
			{
				ChartLinePlugin lowerLinePlugin = this[7] as ChartLinePlugin;
				clr = lowerLinePlugin.ColorValue;
				overlayInstance.UpdateColors(displayInfo, 9, clr, 2, subsections);
			}
		}
	}
	#endregion
}
