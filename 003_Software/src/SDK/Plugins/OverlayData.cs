using System;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Data a box pane keeps for an overlay: its value range and the value its rows are sorted by.
	/// </summary>
	[Serializable]
	public class OverlayData
	{
		private double m_dMaxRange = Double.NaN;
		private double m_dMinRange = Double.NaN;
		private double m_dSortValue = Double.NaN;

		public void UpdateValueSortValue(IChartDraw draw, int nValueIndex)
		{
			double dValue = Double.NaN;
			OverlayInstance instance = draw.Instance;
			IDisplayInfo displayInfo = draw.DisplayInfo;
			ISeries values = draw.GetValues(nValueIndex);
			if (instance != null && displayInfo != null && values != null)
			{
				int nTimeBar = draw.Bar;
				int nMaxTimeBar = nTimeBar;
				int nBar, nMaxBar;
				if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nTimeBar, ref nMaxTimeBar, out nBar, out nMaxBar)
					&& nBar >= 0 && nBar < values.Length)
				{
					if (!values.GetAsDouble(out dValue, nBar))
						dValue = Double.NaN;
				}
			}
			m_dSortValue = dValue;
		}

		public void UpdateDataSortValue(IChartDraw draw)
		{
			double dValue = Double.NaN;
			OverlayInstance instance = draw.Instance;
			IDisplayInfo displayInfo = draw.DisplayInfo;
			IBars bars = draw.Bars;
			if (instance != null && displayInfo != null && bars != null)
			{
				int nTimeBar = draw.Bar;
				int nMaxTimeBar = nTimeBar;
				int nBar, nMaxBar;
				if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nTimeBar, ref nMaxTimeBar, out nBar, out nMaxBar)
					&& nBar >= 0 && nBar < bars.ValueSize(BarValue.Close))
					dValue = bars.Close(nBar);
			}
			m_dSortValue = dValue;
		}

		public double MaxRange
		{
			get { return m_dMaxRange; }
			set { m_dMaxRange = value; }
		}

		public double MinRange
		{
			get { return m_dMinRange; }
			set { m_dMinRange = value; }
		}

		public double SortValue
		{
			get { return m_dSortValue; }
			set { m_dSortValue = value; }
		}
	}
}
