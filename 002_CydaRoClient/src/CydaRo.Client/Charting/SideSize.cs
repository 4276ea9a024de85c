using System;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// The extent an area needs on one side of a chart pane.
	/// </summary>
	[Serializable]
	public struct SideSize
	{
		public static readonly SideSize Empty = new SideSize();

		private ChartSideStyle m_side;
		private int m_nSize;

		public ChartSideStyle Side
		{
			get { return m_side; }
		}

		public int Size
		{
			get { return m_nSize; }
		}

		/// <summary>
		/// Sets the side and its extent; returns <b>true</b> when the extent is not empty.
		/// </summary>
		public bool Init(ChartSideStyle side, int nSize)
		{
			m_side = side;
			m_nSize = Math.Max(0, nSize);
			return m_nSize > 0;
		}
	}
}
