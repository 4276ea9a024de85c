using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// An axis style for axes of bars: bar size, padding and the style of each bar.
	/// </summary>
	[Serializable()]
	public class BarAxisStyle : ChartAxisStyle
	{
		#region Private Fields

		private int m_nBarPad = ChartManager.DefaultBarPad;
		private int m_nBarScale = ChartManager.DefaultBarScale;
		[NonSerialized]
		private AxisStyle[] m_barStyles;

		#endregion

		#region Constructor(s)

		public BarAxisStyle()
		{
		}

		#endregion

		#region Public Members

		[DefaultValue(ChartManager.DefaultBarPad)]
		public int BarPad
		{
			get { return m_nBarPad; }
			set { m_nBarPad = Math.Max(ChartManager.MinBarPad, Math.Min(ChartManager.MaxBarPad, value)); }
		}

		[DefaultValue(ChartManager.DefaultBarScale)]
		public int BarScale
		{
			get { return m_nBarScale; }
			set { m_nBarScale = Math.Max(ChartManager.MinBarScale, Math.Min(ChartManager.MaxBarScale, value)); }
		}

		[XmlIgnore]
		public AxisStyle[] BarStyles
		{
			get { return m_barStyles; }
			set { m_barStyles = value; }
		}

		#endregion
	}
}
