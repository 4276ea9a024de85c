using System;
using System.Drawing;
using System.Xml.Serialization;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The per-chart state of an overlay plugin: where its bars and values are, its box chart and tracker items.
	/// </summary>
	[Serializable]
	public class OverlayInstance : ObjectInstanceData
	{
		public static readonly string sNotInitialized = "Not initialized";

		private int m_nDataIndex;
		private int m_nValuesIndex;
		private bool m_bSelected;
		private Overlay m_overlay;
		[NonSerialized]
		private bool m_bInDraw;
		[NonSerialized]
		private IBoxChart m_boxChart;
		[NonSerialized]
		private object m_data;
		[NonSerialized]
		private IChartDraw m_draw;
		[NonSerialized]
		private IDisplayInfo m_displayInfo;

		#region Constructors

		public OverlayInstance()
		{
			Clear();
		}

		public OverlayInstance(OverlayPlugin overlay)
			: base(overlay)
		{
		}

		#endregion

		#region ISettableObject Members

		public override void Clear()
		{
			base.Clear();
			m_nDataIndex = -1;
			m_nValuesIndex = -1;
			m_bSelected = false;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			OverlayInstance source = o as OverlayInstance;
			m_nDataIndex = source.m_nDataIndex;
			m_nValuesIndex = source.m_nValuesIndex;
			m_bSelected = source.m_bSelected;
		}

		#endregion

		public virtual ObjectInstanceData CreateData()
		{
			return null;
		}

		#region Drawing

		public void BeginDraw(IChartDraw draw)
		{
			if (m_bInDraw)
				EndDraw();
			m_draw = draw;
			m_displayInfo = draw.DisplayInfo;
			m_bInDraw = true;
			if (m_boxChart != null)
				m_boxChart.BeginBoxDraw(draw);
		}

		public void EndDraw()
		{
			if (!m_bInDraw)
				return;
			if (m_boxChart != null)
				m_boxChart.EndBoxDraw(m_draw);
			m_bInDraw = false;
			m_draw = null;
		}

		public int SetPaneHeight(RangeScale heightType, int nPixels)
		{
			OverlayPlugin plugin = OverlayPlugin;
			if (plugin == null)
				return nPixels;

			OverlayScale scale = plugin.Scale;
			if (heightType != RangeScale.Pixels)
				return scale.Pixels;

			if (plugin.MaxPixels && nPixels > scale.SafeMaxPixels)
				nPixels = scale.SafeMaxPixels;
			if (plugin.MinPixels && nPixels < scale.SafeMinPixels)
				nPixels = scale.SafeMinPixels;
			return nPixels;
		}

		public string GetApplyToName(IDisplayInfo displayInfo, bool bForce, bool bResolveLink, bool bTickerOnly, out string sStatus)
		{
			sStatus = String.Empty;
			if (displayInfo == null || m_nDataIndex == -1)
			{
				sStatus = sNotInitialized;
				return String.Empty;
			}

			OverlayPlugin plugin = OverlayPlugin;
			if (!bForce && (plugin == null || !plugin.ShowApplyToSymbol))
				return String.Empty;

			return displayInfo.BarsName(m_nDataIndex, bResolveLink, bTickerOnly, out sStatus);
		}

		#endregion

		#region Values

		public Color GetColorValue(IDisplayInfo displayInfo, int nIndex, int nBar)
		{
			if (m_nValuesIndex == -1 || nIndex < 0)
				return Color.Empty;
			return displayInfo.ColorValue(m_nValuesIndex + nIndex, nBar);
		}

		public ISeries GetValues(IDisplayInfo displayInfo, int nOffset)
		{
			if (m_nValuesIndex == -1 || nOffset < 0)
				return null;
			return displayInfo.Values(m_nValuesIndex + nOffset);
		}

		public virtual bool IsColorDynamic(int nColorPlugin)
		{
			if (m_nValuesIndex == -1 || nColorPlugin < 0 || m_displayInfo == null)
				return false;
			ISeries colors = m_displayInfo.Values(m_nValuesIndex + nColorPlugin);
			return colors != null && !colors.IsConstant;
		}

		public void ScrollColors(IDisplayInfo displayInfo, int nIndex, IValuePlugin colors, int nSource, BarScroll barScroll, int nNewBars)
		{
			m_displayInfo = displayInfo;
			if (colors != null && m_nDataIndex != -1 && m_nValuesIndex != -1)
				displayInfo.ScrollValues(m_nDataIndex, m_nValuesIndex + nIndex, typeof(ColorSeries), colors, TotalBars, barScroll, nNewBars);
		}

		public void ScrollValues(IDisplayInfo displayInfo, int nIndex, Type resultType, IValuePlugin values, BarScroll barScroll, int nNewBars)
		{
			m_displayInfo = displayInfo;
			if (values != null && m_nDataIndex != -1 && m_nValuesIndex != -1)
				displayInfo.ScrollValues(m_nDataIndex, m_nValuesIndex + nIndex, resultType, values, TotalBars, barScroll, nNewBars);
		}

		public void UpdateColors(IDisplayInfo displayInfo, int nIndex, IValuePlugin colors, int nSource, int nChangedBars)
		{
			m_displayInfo = displayInfo;
			if (colors != null && m_nDataIndex != -1 && m_nValuesIndex != -1)
				displayInfo.UpdateValues(m_nDataIndex, m_nValuesIndex + nIndex, typeof(ColorSeries), colors, TotalBars, nChangedBars);
		}

		public void UpdateValues(IDisplayInfo displayInfo, int nIndex, Type resultType, IValuePlugin values, int nChangedBars)
		{
			m_displayInfo = displayInfo;
			if (values != null && m_nDataIndex != -1 && m_nValuesIndex != -1)
				displayInfo.UpdateValues(m_nDataIndex, m_nValuesIndex + nIndex, resultType, values, TotalBars, nChangedBars);
		}

		#endregion

		#region Tracker

		public virtual void LinkTrackerItems(ref TrackerItem lastItem)
		{
		}

		public void RemoveTrackerItem(TrackerItem item)
		{
			OverlayPlugin plugin = OverlayPlugin;
			if (plugin != null)
				plugin.ShowInTracker = false;
			item.Unlink();
		}

		protected void AppendTrackerItem(ref TrackerItem lastItem, TrackerItem item)
		{
			OverlayPlugin plugin = OverlayPlugin;
			if (item == null || plugin == null || !plugin.ShowInTracker)
				return;
			item.UpdateStyle();
			if (lastItem != null)
				lastItem.Next = item;
			lastItem = item;
		}

		#endregion

		public void OnParentChanged()
		{
			OverlayPlugin plugin = OverlayPlugin;
			if (plugin != null && plugin.PaneType == ChartPaneType.Box)
			{
				if (m_boxChart == null && PSSDK.ClientManager != null)
					m_boxChart = PSSDK.ClientManager.CreateBoxChart(this);
				if (m_boxChart != null)
					m_boxChart.Overlay = m_overlay;
			}
			else
				m_boxChart = null;
		}

		protected override bool PerformDisposeOperation()
		{
			bool bRet = base.PerformDisposeOperation();
			if (bRet)
			{
				EndDraw();
				m_boxChart = null;
				m_data = null;
			}
			return bRet;
		}

		#region Public Properties

		[XmlIgnore]
		public IBoxChart BoxChart
		{
			get { return m_boxChart; }
		}

		[XmlIgnore]
		public object Data
		{
			get { return m_data; }
			set { m_data = value; }
		}

		public int DataIndex
		{
			get { return m_nDataIndex; }
			set { m_nDataIndex = value; }
		}

		[XmlIgnore]
		public bool InDraw
		{
			get { return m_bInDraw; }
		}

		[XmlIgnore]
		public Overlay Overlay
		{
			get { return m_overlay; }
			set { m_overlay = value; }
		}

		[XmlIgnore]
		public OverlayPlugin OverlayPlugin
		{
			get { return Parent as OverlayPlugin; }
		}

		[XmlIgnore]
		public bool Selected
		{
			get { return m_bSelected; }
			set { m_bSelected = value; }
		}

		public int ValuesIndex
		{
			get { return m_nValuesIndex; }
			set { m_nValuesIndex = value; }
		}

		private int TotalBars
		{
			get
			{
				OverlayPlugin plugin = OverlayPlugin;
				if (plugin != null && plugin.PaneType == ChartPaneType.Box && plugin.HasBars)
					return plugin.MaxBars;
				return 0;
			}
		}

		#endregion
	}
}
