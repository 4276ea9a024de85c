using System;
using CydaRo.SDK.Plugins;

namespace A
{
	internal class BarUpdateState
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BarUpdateState"/> class.
		/// </summary>
		public BarUpdateState()
		{ }
		//
		#region Properties

		public int TotalBars
		{
			get { return m_nTotalBars; }
			set { m_nTotalBars = value; }
		}

		public IBars Bars
		{
			get { return m_bars; }
			set { m_bars = value; }
		}

		public System.DateTime LastRealTimeUpdate
		{
			get { return m_lastRealTimeUpdate; }
			set { m_lastRealTimeUpdate = value; }
		}

		public int BarsToUpdate
		{
			get { return m_barsToUpdate; }
			set { m_barsToUpdate = value; }
		}
		#endregion

		#region Fields
		private IBars m_bars;
		private int m_nTotalBars, m_barsToUpdate;
		private DateTime m_lastRealTimeUpdate = DateTime.Now;
		#endregion
	}
}
