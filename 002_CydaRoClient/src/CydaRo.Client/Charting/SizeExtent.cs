using System;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// The extents an area of a chart pane takes before (<see cref="Left"/>, top) and
	/// after (<see cref="Right"/>, bottom) the overlay area along the pane's height.
	/// </summary>
	[Serializable]
	public struct SizeExtent
	{
		public static readonly SizeExtent Default = new SizeExtent(0, 0);

		private int m_nLeft;
		private int m_nRight;

		public SizeExtent(int nLeft, int nRight)
		{
			m_nLeft = nLeft;
			m_nRight = nRight;
		}

		public int Left
		{
			get { return m_nLeft; }
			set { m_nLeft = value; }
		}

		public int Right
		{
			get { return m_nRight; }
			set { m_nRight = value; }
		}

		public bool IsEmpty
		{
			get { return m_nLeft == 0 && m_nRight == 0; }
		}

		/// <summary>
		/// Adds the extents of an area stacked beside this one.
		/// </summary>
		public void Add(SizeExtent size)
		{
			m_nLeft += size.m_nLeft;
			m_nRight += size.m_nRight;
		}

		public override bool Equals(object obj)
		{
			return (obj is SizeExtent) && this == (SizeExtent)obj;
		}

		public override int GetHashCode()
		{
			return m_nLeft ^ (m_nRight << 16);
		}

		public static bool operator ==(SizeExtent a, SizeExtent b)
		{
			return a.m_nLeft == b.m_nLeft && a.m_nRight == b.m_nRight;
		}

		public static bool operator !=(SizeExtent a, SizeExtent b)
		{
			return !(a == b);
		}
	}
}
