using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;

namespace GALNENIA.Overlays.Basic
{
	/// <summary>
	/// Provides base functioning for Symbol (ATR, SMA) plugins, mainly defining
	/// the legend construction.
	/// </summary>
	[Serializable]
	public abstract class SymbolOverlayPluginList : PluginList
	{
		const int LegendLines = 5;

		/// <summary>
		/// The legend suffix (e.g. SMA = Simple Moving Average).
		/// </summary>
		/// <returns></returns>
		public abstract string Suffix();
	
		string[] m_asLegends = new string[LegendLines];

		/// <summary>
		/// Construct SymbolOverlayPluginList.
		/// </summary>
		public SymbolOverlayPluginList()
			: base()
		{
		}

		/// <summary>
		/// Construct an SymbolOverlayPluginList.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public SymbolOverlayPluginList(IPluginListParent parent)
			: base(parent)
		{	
		}
		/// <summary>
		/// Plot the legend.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="os"></param>
		/// <param name="icd"></param>
		internal void PlotLegend(OverlayInstance inst, OverlaySize os, IChartDraw icd)
		{
			// Fill in the legend.
			IDisplayInfo idi = icd.DisplayInfo;
			int nLines = GetText(inst, idi);
			if (nLines > 0)
			{
				int nEnd = nLines - 1;
				for (int i = 0; i < nEnd; i++)
				{
					string s1 = m_asLegends[i];
					os.AddLegend(icd, s1, false, 0);
				}
				string s2 = m_asLegends[nEnd];
				os.AddLegend(icd, s2, false, 1);
			}
		}
			
		/// <summary>
		/// Draw legend in rendered bar.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="icd"></param>
		/// <param name="ila"></param>
		/// <param name="sbFrame"></param>
		/// <param name="sbBack"></param>
		internal void DrawLegend(OverlayInstance inst, IChartDraw icd, ILegendArea ila, Brush sbFrame, Brush sbBack)
		{
			// Fill in the legend.
			IDisplayInfo idi = icd.DisplayInfo;
			int nLines = GetText(inst, idi); 
			if (nLines > 0)
			{
				int nEnd = nLines - 1;
				for (int i = 0; i < nEnd; i++)
				{
					string s1 = m_asLegends[i];
					ila.DrawLegend(icd, s1, sbFrame, sbBack, 0, -1, 0);
				}
				string s2 = m_asLegends[nEnd];
				ila.DrawLegend(icd, s2, sbFrame, sbBack, 1, -1, 0);
			}
		}

		/// <summary>
		/// Fill in the legend.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <returns></returns>
		public string BuildText(OverlayInstance inst, IDisplayInfo idi)
		{
			int nLine = GetText(inst, idi);
			switch (nLine)
			{
				case 0:
					return string.Empty;
				case 1:
					return m_asLegends[0];
				case 2:
					return m_asLegends[0] + m_asLegends[1];
				case 3:
					return m_asLegends[0] + m_asLegends[1] + m_asLegends[2];
				case 4:
					return m_asLegends[0] + m_asLegends[1] + m_asLegends[2] + m_asLegends[3];
				case 5:
					return m_asLegends[0] + m_asLegends[1] + m_asLegends[2] + m_asLegends[3] + m_asLegends[4];
				default:
					return string.Empty;
			}
		}
				
		int GetText(OverlayInstance inst, IDisplayInfo idi)
		{
			if (inst == null || idi == null)
				return 0;
			OverlayPlugin op = inst.OverlayPlugin;
			bool bChecked = false;

			// All legends: ("OH X20 Close 20 / High 10 / Low 10")

			// Get from and to section names.
			string sTo;
			string sFrom = op.BuildApplyToSections(inst, idi, true, false, bChecked, out sTo);

			// Optional custom short name
			string sShortName = op.ShortName;

			int n = 0;
			if (!string.IsNullOrEmpty(sShortName))
				m_asLegends[n++] = sShortName;
			else
			{
				// "X3 Low 50" from/apply to line.
				if (sFrom != string.Empty)
					m_asLegends[n++] = sFrom;

				// "Hourly"
				Interval iv = op.GetInterval(idi);
				string sInterval = iv.ToString();
				if (sInterval != string.Empty)
				{
					if (n > 0) 
						m_asLegends[n++] = OverlayPlugin.LegendSeparator;
					m_asLegends[n++] = sInterval;
				}
			}

			// Second part of apply/from name that appears on next line.
			// "Type Low..."
			// "26 Week High"
			if (sTo != string.Empty)
			{
				if (n > 0) 
					m_asLegends[n++] = OverlayPlugin.LegendSeparator;
				m_asLegends[n++] = sTo;
			}
			return n;
		}
		
		/// <summary>
		/// Returns the Legend string (used for Wizards/Assistant lists).
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <returns></returns>
		public string GetLegendText(OverlayInstance inst, IDisplayInfo idi)
		{
			if (inst == null || idi == null)
				return string.Empty;
			OverlayPlugin op = inst.OverlayPlugin;

			// Optional custom short name
			string sShortName = op.ShortName;
			if (!string.IsNullOrEmpty(sShortName))
				return sShortName;
		
			// SMA on COVA 200 
			// "COVA 200" apply/to
			// Let OverlayPlugin handle so custom property name support.
			string sApplyTo = op.BuildApplyToName(inst, idi);
			Interval iv = op.GetInterval(idi);
			return sApplyTo + iv.ToString();
		}

		/// <summary>
		/// Return the name for the overlay in lists/menus.
		/// </summary>
		/// <param name="inst"></param>
		/// <param name="idi"></param>
		/// <returns></returns>
		public string GetItemName(OverlayInstance inst, IDisplayInfo idi)
		{
			// Simple Moving Average on COVA 200
			OverlayPlugin op = Parent as OverlayPlugin;
			string sWhat = op.BuildApplyToName(inst, idi);
			string sShortName = op.ShortName;
			if (!string.IsNullOrEmpty(sShortName))
				sShortName += PSString.ColonSpace;
			return sWhat + sShortName + Suffix();
		}
	}
}
