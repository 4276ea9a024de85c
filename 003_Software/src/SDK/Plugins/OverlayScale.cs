using System;
using System.Xml.Serialization;

using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Value range, axis scale and pixel height of an overlay or of a chart axis.
	/// </summary>
	[Serializable]
	public class OverlayScale
	{
		private AxisScale m_axis;
		private bool m_bFixedHeight;
		private double m_dMaxRange;
		private double m_dMinRange;
		private int m_nMaxPixels;
		private int m_nMinPixels;
		private int m_nPixels;

		public OverlayScale()
		{
			Clear();
		}

		public void Clear()
		{
			m_axis = AxisScale.MaxType;
			m_bFixedHeight = false;
			m_dMaxRange = Double.NaN;
			m_dMinRange = Double.NaN;
			m_nMaxPixels = 0;
			m_nMinPixels = 0;
			m_nPixels = -1;
		}

		public void Clear(OverlayScale other)
		{
			Copy(other);
		}

		public void Copy(OverlayScale other)
		{
			m_axis = other.m_axis;
			m_bFixedHeight = other.m_bFixedHeight;
			m_dMaxRange = other.m_dMaxRange;
			m_dMinRange = other.m_dMinRange;
			m_nMaxPixels = other.m_nMaxPixels;
			m_nMinPixels = other.m_nMinPixels;
			m_nPixels = other.m_nPixels;
		}

		public void Add(OverlayScale other)
		{
			AddRange(other.m_dMinRange, other.m_dMaxRange);
			if (m_axis == AxisScale.MaxType)
				m_axis = other.m_axis;
			if (other.m_bFixedHeight)
				m_bFixedHeight = true;
			if (m_nPixels < other.m_nPixels)
				m_nPixels = other.m_nPixels;
			if (m_nMaxPixels < other.m_nMaxPixels)
				m_nMaxPixels = other.m_nMaxPixels;
			if (m_nMinPixels < other.m_nMinPixels)
				m_nMinPixels = other.m_nMinPixels;
		}

		public void AddRange(double dMin, double dMax)
		{
			if (!Double.IsNaN(dMin) && (Double.IsNaN(m_dMinRange) || dMin < m_dMinRange))
				m_dMinRange = dMin;
			if (!Double.IsNaN(dMax) && (Double.IsNaN(m_dMaxRange) || dMax > m_dMaxRange))
				m_dMaxRange = dMax;
		}

		public void UpdateRange(double dMin, double dMax)
		{
			if (dMin > dMax)
			{
				m_dMinRange = dMax;
				m_dMaxRange = dMin;
			}
			else
			{
				m_dMinRange = dMin;
				m_dMaxRange = dMax;
			}
		}

		#region Public Properties

		public AxisScale Axis { get { return m_axis; } set { m_axis = value; } }

		[XmlIgnore]
		public bool FixedHeight { get { return m_bFixedHeight; } set { m_bFixedHeight = value; } }

		public bool HasRange { get { return !Double.IsNaN(m_dMinRange) && !Double.IsNaN(m_dMaxRange); } }

		public double MaxRange { get { return m_dMaxRange; } set { m_dMaxRange = value; } }

		public double MinRange { get { return m_dMinRange; } set { m_dMinRange = value; } }

		public int MaxPixels { get { return m_nMaxPixels; } set { m_nMaxPixels = value; } }

		public int MinPixels { get { return m_nMinPixels; } set { m_nMinPixels = value; } }

		public int Pixels { get { return m_nPixels; } set { m_nPixels = value; } }

		public int SafeMinPixels { get { return Math.Max(m_nMinPixels, 1); } }

		public int SafeMaxPixels { get { return Math.Max(m_nMaxPixels, SafeMinPixels); } }

		public int SafePixels { get { return Math.Min(Math.Max(m_nPixels, SafeMinPixels), SafeMaxPixels); } }

		#endregion
	}
}
