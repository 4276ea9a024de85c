using System;
using System.Drawing;

using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Colors and bar layout of an overlay drawn in a box pane.
	/// </summary>
	[Serializable]
	public class BoxInfo : ISettableObject
	{
		private int m_nBarPad;
		private int m_nBarScale;
		private int m_nMaxBars;
		private Color m_clrLines;
		private Color m_clrMarketBreaks;
		private Color m_clrOhclyCursorBack;
		private Color m_clrOhclyCursorFore;
		private Color m_clrTickerBack;
		private Color m_clrTickerFore;
		private Color m_clrTimeAreaBack;
		private Color m_clrTimeAreaFore;
		private Color m_clrTimeAreaLines;
		private Color m_clrValueAreaBack;
		private Color m_clrValueAreaFore;
		private Color m_clrValueAreaLines;

		public BoxInfo()
		{
			Clear();
		}

		public BoxInfo(BoxInfo boxInfo)
		{
			if (boxInfo != null)
				Copy(boxInfo, true, true);
			else
				Clear();
		}

		#region ISettableObject Members

		public void Clear()
		{
			m_nBarPad = 1;
			m_nBarScale = 3;
			m_nMaxBars = 10;
			m_clrLines = Color.Gray;
			m_clrMarketBreaks = Color.Gray;
			m_clrOhclyCursorBack = Color.Gray;
			m_clrOhclyCursorFore = Color.Black;
			m_clrTickerBack = Color.Gray;
			m_clrTickerFore = Color.Black;
			m_clrTimeAreaBack = Color.Black;
			m_clrTimeAreaFore = Color.White;
			m_clrTimeAreaLines = Color.White;
			m_clrValueAreaBack = Color.Black;
			m_clrValueAreaFore = Color.White;
			m_clrValueAreaLines = Color.White;
		}

		public object Clone(bool bSet, bool bTotal)
		{
			return new BoxInfo(this);
		}

		public void Copy(object o, bool bSet, bool bTotal)
		{
			BoxInfo source = o as BoxInfo;
			m_nBarPad = source.m_nBarPad;
			m_nBarScale = source.m_nBarScale;
			m_nMaxBars = source.m_nMaxBars;
			m_clrLines = source.m_clrLines;
			m_clrMarketBreaks = source.m_clrMarketBreaks;
			m_clrOhclyCursorBack = source.m_clrOhclyCursorBack;
			m_clrOhclyCursorFore = source.m_clrOhclyCursorFore;
			m_clrTickerBack = source.m_clrTickerBack;
			m_clrTickerFore = source.m_clrTickerFore;
			m_clrTimeAreaBack = source.m_clrTimeAreaBack;
			m_clrTimeAreaFore = source.m_clrTimeAreaFore;
			m_clrTimeAreaLines = source.m_clrTimeAreaLines;
			m_clrValueAreaBack = source.m_clrValueAreaBack;
			m_clrValueAreaFore = source.m_clrValueAreaFore;
			m_clrValueAreaLines = source.m_clrValueAreaLines;
		}

		#endregion

		#region Public Properties

		public int BarPad { get { return m_nBarPad; } set { m_nBarPad = value; } }

		public int BarScale { get { return m_nBarScale; } set { m_nBarScale = value; } }

		public int MaxBars { get { return m_nMaxBars; } set { m_nMaxBars = value; } }

		public Color Lines { get { return m_clrLines; } set { m_clrLines = value; } }

		public Color MarketBreaks { get { return m_clrMarketBreaks; } set { m_clrMarketBreaks = value; } }

		public Color OhclyCursorBack { get { return m_clrOhclyCursorBack; } set { m_clrOhclyCursorBack = value; } }

		public Color OhclyCursorFore { get { return m_clrOhclyCursorFore; } set { m_clrOhclyCursorFore = value; } }

		public Color TickerBack { get { return m_clrTickerBack; } set { m_clrTickerBack = value; } }

		public Color TickerFore { get { return m_clrTickerFore; } set { m_clrTickerFore = value; } }

		public Color TimeAreaBack { get { return m_clrTimeAreaBack; } set { m_clrTimeAreaBack = value; } }

		public Color TimeAreaFore { get { return m_clrTimeAreaFore; } set { m_clrTimeAreaFore = value; } }

		public Color TimeAreaLines { get { return m_clrTimeAreaLines; } set { m_clrTimeAreaLines = value; } }

		public Color ValueAreaBack { get { return m_clrValueAreaBack; } set { m_clrValueAreaBack = value; } }

		public Color ValueAreaFore { get { return m_clrValueAreaFore; } set { m_clrValueAreaFore = value; } }

		public Color ValueAreaLines { get { return m_clrValueAreaLines; } set { m_clrValueAreaLines = value; } }

		#endregion
	}
}
