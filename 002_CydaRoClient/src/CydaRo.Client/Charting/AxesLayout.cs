using System;
using System.Drawing;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// The widths of the left and right sides and the heights of the top and bottom sides
	/// that the axes of a chart pane take.
	/// </summary>
	[Serializable]
	public struct AxesLayout
	{
		public static readonly AxesLayout Empty = new AxesLayout();

		private int m_nSideWidth;
		private int m_nSideWidth2;
		private int m_nSideHeight;
		private int m_nSideHeight2;

		/// <summary>Width of the left side.</summary>
		public int SideWidth
		{
			get { return m_nSideWidth; }
			set { m_nSideWidth = value; }
		}

		/// <summary>Width of the right side.</summary>
		public int SideWidth2
		{
			get { return m_nSideWidth2; }
			set { m_nSideWidth2 = value; }
		}

		/// <summary>Height of the top side.</summary>
		public int SideHeight
		{
			get { return m_nSideHeight; }
			set { m_nSideHeight = value; }
		}

		/// <summary>Height of the bottom side.</summary>
		public int SideHeight2
		{
			get { return m_nSideHeight2; }
			set { m_nSideHeight2 = value; }
		}

		public bool IsEmpty
		{
			get { return m_nSideWidth == 0 && m_nSideWidth2 == 0 && m_nSideHeight == 0 && m_nSideHeight2 == 0; }
		}

		/// <summary>
		/// Gets the extent kept for a side.
		/// </summary>
		public int Extent(ChartSideStyle side)
		{
			switch (side)
			{
				case ChartSideStyle.Left:
					return m_nSideWidth;
				case ChartSideStyle.Right:
					return m_nSideWidth2;
				case ChartSideStyle.Top:
					return m_nSideHeight;
				case ChartSideStyle.Bottom:
					return m_nSideHeight2;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Gets the extent of a rectangle across a side: its width for the left and right sides,
		/// its height for the top and bottom sides.
		/// </summary>
		public int GetExtent(ChartSideStyle side, Rectangle rc)
		{
			switch (side)
			{
				case ChartSideStyle.Left:
				case ChartSideStyle.Right:
					return rc.Width;
				case ChartSideStyle.Top:
				case ChartSideStyle.Bottom:
					return rc.Height;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Widens a side to the extent; returns <b>true</b> when the side grew.
		/// </summary>
		public bool SetExtent(ChartSideStyle side, int nExtent)
		{
			if (nExtent <= Extent(side))
				return false;

			switch (side)
			{
				case ChartSideStyle.Left:
					m_nSideWidth = nExtent;
					return true;
				case ChartSideStyle.Right:
					m_nSideWidth2 = nExtent;
					return true;
				case ChartSideStyle.Top:
					m_nSideHeight = nExtent;
					return true;
				case ChartSideStyle.Bottom:
					m_nSideHeight2 = nExtent;
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns <b>true</b> when a side is kept and the rectangle has an extent across it.
		/// </summary>
		public bool Intersects(ChartSideStyle side, Rectangle rc)
		{
			return Extent(side) > 0 && GetExtent(side, rc) > 0;
		}
	}
}
