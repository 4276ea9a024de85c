using System;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Summary description for SourceUsage.
	/// </summary>
	public class SourceUsage
	{
		private ISymbol m_symbol;
		private Interval m_interval;
		private int m_nMaxBars;
        private int m_nRequestBars;
		private UsageStyle m_style;
		
		/// <summary>Instantiate</summary>
		public SourceUsage() 
		{
			// The symbol stays null until it is assigned; the interval starts with the default
			// units.
			m_interval = new Interval(IntervalUnits.Default);
		}
		/// <summary>Instantiate</summary>
		public SourceUsage(ISymbol symbol) 
		{
			m_interval =  new Interval(IntervalUnits.Default);
			m_symbol = symbol;
		}
		/// <summary>Instantiate</summary>
		public SourceUsage(ISymbol symbol, Interval interval) 
		{
			m_interval = interval;
			m_symbol = symbol;
		}
        /// <summary>
        /// Clear the instance to its default state
        /// </summary>
		public void Clear()
		{
			// Resets only the bar counts and the style flags. The symbol and the interval are
			// kept.
			m_nMaxBars = 0;		
			m_nRequestBars = 0;		
			m_style = UsageStyle.None;
		}
        /// <summary>
        /// The interval
        /// </summary>
		public Interval Interval
		{
			get 
			{
				return m_interval;
			}
			set 
			{
				m_interval = value;
			}
		}
		/// <summary>The number of bars to allow for this data stream.</summary>
		/// <value>Integer</value>
		public int MaxBars
		{
			get 
			{
				return m_nMaxBars;
			}
			set 
			{
				m_nMaxBars = value;
			}
		}
		
		/// <summary>
		/// The number of bars to request.
		/// This can be negative for backfilling (i.e. the number of bars in the past to start from)
		/// </summary>
		public int RequestBars
		{
			get 
			{
				return m_nRequestBars;
			}
			set 
			{
				m_nRequestBars = value;
			}
		}
		/// <summary>The data usage flags.</summary>
		/// <remarks>
		/// <para>These determine how the historical data must be presented to the study.</para>
		/// <para>Normally the user is allowed to set these.</para>
		/// </remarks>
		public UsageStyle Style
		{
			get 
			{
				return m_style;
			}
			set 
			{
				m_style = value;
			}
		}
		/// <summary>The symbol.</summary>
		public ISymbol Symbol
		{
			get 
			{
				return m_symbol;
			}
			set 
			{
				m_symbol = value;
			}
		}
		/// <summary>Tests if a particular usage flag is set.</summary>
		/// <param name="style">The usage flag to test</param>
		/// <value>Boolean</value>
		public bool IsStyle(UsageStyle style)
		{
			// True only when every bit in style is set, so a combined mask needs all of its flags.
			// Passing UsageStyle.None always returns true.
			return (m_style & style) == style;
		}
		/// <summary>Set or clear a usage flag.</summary>
		/// <param name="style">The usage flag to alter</param>
		/// <param name="bOn">True to set, False to clear.</param>
		public void SetStyle(UsageStyle style, bool bOn)
		{
			// Only the bits in style change; the other flags keep their values.
			if (bOn)
				m_style |= style;
			else
				m_style &= ~style;
		}
	}
}
