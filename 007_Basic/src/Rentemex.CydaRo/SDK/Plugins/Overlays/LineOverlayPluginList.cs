using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.Line
{
	/// <summary>
	/// Standard line overlay (i.e. where the data points form a simple line).
	/// </summary>
	[Serializable]
	public sealed class LineOverlayPluginList : PluginList
	{
		/// <summary>
		/// Construct a LineOverlayPluginList.
		/// </summary>
		public LineOverlayPluginList()
		{
		}

		/// <summary>
		/// Construct a LineOverlayPluginList.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public LineOverlayPluginList(IPluginListParent parent) 
			: base(parent)
		{	
		}
		
		/// <summary>
		/// Standard list item (used by LineOverlayPlugin).
		/// </summary>
		internal static readonly PluginListItem[] Items = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required,
					new TypeStyles(15L)),

				new PluginListItem(PluginType.ChartLine, Strings.sLine, PluginListItemStyle.Required,
					TypeStyles.Full),
			};

		internal void SetColorAutoThickness()
		{
			ChartLinePlugin clp = base.GetPlugin(1) as ChartLinePlugin;
			if (clp == null)
			{
				base.SetPlugin(1, PluginItems.ChartLine);
				OverlaySettings.ChartLineAdded = true;
				clp = base.GetPlugin(1) as ChartLinePlugin;
			}
			clp.AllowThickness = true;
		}
			
		/// <summary>
		/// Initialize to standard close value and line, depending on type.
		/// </summary>
		public void ResetToDefault()
		{
			base.SetPlugin(0, PluginItems.CloseValue);
			base.SetPlugin(1, PluginItems.ChartLine);
		}

		/// <inheritdoc />
		public override void SetPlugin(int nIndex, Plugin plugin)
		{
			base.SetPlugin(nIndex, plugin);
			if (nIndex == 1)
				SetColorAutoThickness();
		}

		/// <summary>
		/// Called by LineOverlayPlugin.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <returns></returns>
		public string GetLegendText(OverlayInstance inst, IDisplayInfo idi)
		{
			OverlayPlugin op = Parent as OverlayPlugin;
			string sApplyAndFrom = op.BuildApplyToName(inst, idi);

			// Optional custom name prefix.
			string sShortName = op.ShortName;
			if (!string.IsNullOrEmpty(sShortName))
				sShortName += PSString.ColonSpace;

			// "Close" etc.
			string sLine = GetText(0, 0, PSSDK.ExprLevels, false);
			return sApplyAndFrom + sShortName + sLine + Strings.sLineSuffix;
		}

		/// <summary>
		/// Returns the name for the overlay in lists/menus.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <returns></returns>
		public string GetItemName(OverlayInstance inst, IDisplayInfo idi)
		{
			if (inst == null || idi == null)
				return string.Empty;

			OverlayPlugin op = inst.OverlayPlugin;
			// Optional custom short name
			string sShortName = op.ShortName;
			if (!string.IsNullOrEmpty(sShortName))
				return sShortName;

			// XT3 Close
			string sWhat = op.BuildApplyToName(inst, idi);
			string sLine = GetText(0, 0, PSSDK.ExprLevels, false);
			return sWhat + sLine;
		}

		/// <summary>
		/// Called by LineOverlayPlugin.
		/// </summary>
		/// <returns></returns>
		public string Suffix()
		{
			// "Close"
			string sLine = GetText(0, 0, PSSDK.ExprLevels, false);
			return sLine + Strings.sLineSuffix;
		}

		/// <summary>
		/// Shift all the values in OverlayInstance by the value of nOffset.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <param name="bs"></param>
		/// <param name="nOffset"></param>
		public void Scroll(OverlayInstance inst, IDisplayInfo idi, BarScroll bs, int nOffset)
		{
			ValuePlugin vp = this[0] as ValuePlugin;
			inst.ScrollValues(idi, 0, typeof(DoubleSeries), vp, bs, nOffset);
			ChartLinePlugin clp = this[1] as ChartLinePlugin;
			vp = clp.ColorValue;
			inst.ScrollColors(idi, 1, vp, 0, bs, nOffset);
		}
		
		/// <summary>
		/// Update a full update to all values in OverlayInstance.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <param name="nOffset"></param>
		public void UpdateValues(OverlayInstance inst, IDisplayInfo idi, int nOffset)
		{
			ValuePlugin vp = this[0] as ValuePlugin;
			inst.UpdateValues(idi, 0, typeof(DoubleSeries), vp, nOffset);
			ChartLinePlugin clp = this[1] as ChartLinePlugin;
			vp = clp.ColorValue;
			inst.UpdateColors(idi, 1, vp, 0, nOffset);
		}
	}
}
