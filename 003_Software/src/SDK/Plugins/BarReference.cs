using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A bar of a bars object by its index and time.
	/// </summary>
	public class BarReference : IBarReference
	{
		private int							m_nBar;
		private DateTime					m_dateTime = System.DateTime.MinValue;

		public BarReference()
		{
		}

		public BarReference(int nBar, DateTime dateTime)
		{
			m_nBar = nBar;
			m_dateTime = dateTime;
		}

		public int Bar
		{
			get
			{
				return m_nBar;
			}
			set
			{
				m_nBar = value;
			}
		}

		public DateTime DateTime
		{
			get
			{
				return m_dateTime;
			}
			set
			{
				m_dateTime = value;
			}
		}
	}
}
