using System.Drawing;

namespace A
{
	/// <summary>
	/// Draw information passed down a cell table's nodes while it paints.
	/// </summary>
	public class CellDrawInfo
	{
		private Graphics m_graphics;
		private Rectangle m_rcClip;
		private Rectangle m_rcCell;
		private Region m_clipRegion;

		public CellDrawInfo(Graphics graphics, Rectangle rcClip)
		{
			m_graphics = graphics;
			m_rcClip = rcClip;
			m_clipRegion = graphics.Clip;
		}

		/// <summary>
		/// Sets the graphics clip back to the region it had when drawing started.
		/// </summary>
		public void RestoreClip()
		{
			m_graphics.Clip = m_clipRegion.Clone();
		}

		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		public Rectangle ClipBounds
		{
			get { return m_rcClip; }
		}

		public Rectangle CellBounds
		{
			get { return m_rcCell; }
			set { m_rcCell = value; }
		}
	}
}
