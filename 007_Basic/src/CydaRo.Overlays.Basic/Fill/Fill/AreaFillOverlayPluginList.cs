using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	[Serializable]
	public sealed class AreaFillOverlayPluginList : PluginList
	{
		public AreaFillOverlayPluginList()
			: base()
		{
		}

		public AreaFillOverlayPluginList(IPluginListParent parentList)
			: base(parentList)
		{
		}

		internal static readonly PluginListItem[] _rgUIStructure = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source,
				PluginListItemStyle.Direct,
				new TypeStyles(15L)),
				new PluginListItem(PluginType.ChartFill, Strings.sFill,
				PluginListItemStyle.Direct, TypeStyles.Full),
				new PluginListItem(PluginType.ChartLine, Strings.sEdgeLine,
				PluginListItemStyle.Direct, TypeStyles.Full)
			};

		internal void SetupUI()
		{
			var pLn = GetPlugin(2) as ChartLinePlugin;
			pLn.AllowThickness = true;
		}

		public void SetDefaults()
		{
			base.SetPlugin(0, PluginItems.VolumeValue);
			base.SetPlugin(1, PluginItems.ChartFill);
			base.SetPlugin(2, PluginItems.ChartLine);
		}

		public override void SetPlugin(int nIndex, Plugin plugin)
		{
			base.SetPlugin(nIndex, plugin);
			switch (nIndex)
			{
				case 2:
					SetupUI();
					break;
			}
		}

		public string BuildMenuText(OverlayInstance ovlInst, IDisplayInfo dispInfo)
		{
			var pGL = Parent as OverlayPlugin;

			string sApplyTo = pGL.BuildApplyToName(ovlInst, dispInfo);
			string sShort = pGL.ShortName;
			if (!string.IsNullOrEmpty(sShort))
				sShort += PSString.ColonSpace;

			var sPr = sApplyTo + sShort + GetText(0, 0, PSSDK.ExprLevels, false) + Strings.sAreaFillSuffix;

			return sPr;
		}		

		public string BuildInstanceName(OverlayInstance ovlInst, IDisplayInfo dispInfo)
		{
			if ((ovlInst == null) || (dispInfo == null))
				return string.Empty;

			var pGL = ovlInst.OverlayPlugin;

			// If the overlay has a short name, just return it

			string sPr = pGL.ShortName;
			if (!string.IsNullOrEmpty(sPr))
				return sPr;

			sPr = pGL.BuildApplyToName(ovlInst, dispInfo) + GetText(0, 0, PSSDK.ExprLevels, false);

			return sPr;
		}

		public string BuildMiniMenuText()
		{
			string sPr = GetText(0, 0, PSSDK.ExprLevels, false) + Strings.sAreaFillSuffix;

			return sPr;
		}

		public void ApplyValues(OverlayInstance ovlInst, IDisplayInfo dispInfo, BarScroll bs, int nBar)
		{
			IAreaFillOverlay pPF = ovlInst.OverlayPlugin as IAreaFillOverlay;

			var pPn = this[0] as ValuePlugin;

			ovlInst.ScrollValues(dispInfo, 0, typeof(DoubleSeries),
									pPn, bs, nBar);

			var pCF = this[1] as ChartFillPlugin;

			pPn = pCF.ColorValue;
			ovlInst.ScrollColors(dispInfo, 1, pPn, 0, bs, nBar);

			if (pCF.FillType != FillType.Solid)
			{
				pPn = pCF.ColorValue2;
				ovlInst.ScrollColors(dispInfo, 2, pPn, 0, bs, nBar);
			}

			if (pPF.ShowEdge)
			{
				var pCP = this[2] as ChartLinePlugin;
				pPn = pCP.ColorValue;
				ovlInst.ScrollColors(dispInfo, 3, pPn, 0, bs, nBar);
			}
		}

		public void AddValues(OverlayInstance ovlInst, IDisplayInfo dispInfo, int bar)
		{
			var pPF = ovlInst.OverlayPlugin as IAreaFillOverlay;

			var pPn = this[0] as ValuePlugin;

			ovlInst.UpdateValues(dispInfo, 0, typeof(DoubleSeries),
									pPn, bar);

			var pCF = this[1] as ChartFillPlugin;

			pPn = pCF.ColorValue;
			ovlInst.UpdateColors(dispInfo, 1, pPn, 0, bar);

			if (pCF.FillType != FillType.Solid)
			{
				pPn = pCF.ColorValue2;
				ovlInst.UpdateColors(dispInfo, 2, pPn, 0, bar);
			}
			if (pPF.ShowEdge)
			{
				var pCP = this[2] as ChartLinePlugin;
				pPn = pCP.ColorValue;
				ovlInst.UpdateColors(dispInfo, 3, pPn, 0, bar);
			}
		}
	}
}
