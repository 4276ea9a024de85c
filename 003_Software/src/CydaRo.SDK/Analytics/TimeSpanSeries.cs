using System;


namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Summary description for TimeSpanSeries.
	/// </summary>
	public class TimeSpanSeries : Series<TimeSpan>
	{
		/// <summary>Instantiate</summary>
		public TimeSpanSeries()
		{}

		/// <summary>Construct an instance of this class.</summary>
		/// <param name="nCapacity">Capacity to allocate initially for the buffer</param>
		public TimeSpanSeries(int nCapacity) : base(nCapacity)
		{}
		/// <summary>Checks the sizes of the internal buffers and reassigns them if necessary.</summary>
		/// <param name="series">Series to check</param>
		/// <param name="nLength">Number of items you want in the buffer</param>
        /// <exclude/>
		public static bool CheckLength(ref TimeSpanSeries series, int nLength)
		{
			// Passed by ref so the shared helper can replace the caller's series with another
			// TimeSpanSeries instance.
			return Series.CheckLength<TimeSpanSeries>(ref series, nLength);
		}

		#region Series Members
		/// <summary>
		/// Requests this two values to be compared against each another.
		/// This method is used to sort the collection.
		/// </summary>
		/// <param name="x">First value</param>
		/// <param name="y">Second value</param>
		/// <returns>Comparison result</returns>
		public override int Compare(TimeSpan x, TimeSpan y)
		{
			return x.CompareTo(y);
		}

		/// <summary>
		/// Provides a value whose equation must return true when tested against this 
		/// series or an item it stores when that item is in a semi-calculated state.
		/// If the value of an item every returns an equivalent value this series item 
		/// is discarded afterwards.
		/// </summary>
		/// <value>TimeSpan value</value>
		public override TimeSpan EmptyValue
		{
			get 
			{
				// TimeSpan.MinValue marks an empty slot. A real item equal to MinValue is treated
				// as empty.
				return TimeSpan.MinValue;
			}
		}

		/// <summary>
		/// Fill a series from an evaluation object using the given series as the input.
		/// </summary>
		/// <param name="series">Series to fill</param>
		/// <param name="evaluation">Evaluation object to use</param>
		/// <param name="nLength">Number of items to fill</param>
		/// <param name="source">Input series</param>
		/// <param name="nOffset">Device offset from the current tick pos</param>
		public static bool Fill(ref TimeSpanSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
		{
			return Series.Fill<TimeSpanSeries>(ref series, evaluation, ref nLength, source, nOffset);
		}

		/// <summary>
		/// Request that this item is returned as a double.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns>Series converted to double</returns>
		public override double GetAsDouble(int nIndex)
		{
			// The value is in ticks of 100 ns, so one second becomes 10,000,000.0.
			return Convert.ToDouble(this[nIndex].Ticks);
		}

		/// <summary>
		/// Request that this item is returned as a double.
		/// </summary>
		/// <param name="dValue">The value to return</param>
		/// <param name="nIndex">The index to return</param>
		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			dValue = Convert.ToDouble(this[nIndex].Ticks);
			// Every TimeSpan converts, so this always reports success.
			return true;			
		}


		/// <summary>
		/// Request that this item is returned as an int.
		/// </summary>
		/// <param name="nIndex">Index to return</param>
		/// <returns>The item as an int</returns>
		public override int GetAsInt(int nIndex)
		{
			long lValue = this[nIndex].Ticks;
			// Clamps the ticks to the int range. That range covers only about 214.7 seconds
			// (2,147,483,647 ticks), so longer spans saturate at int.MaxValue or int.MinValue.
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, lValue));
		}

		/// <summary>
		/// Get the item as a string
		/// </summary>
		/// <param name="nIndex">Index to return as a string</param>
		/// <param name="nDecimalPlaces">The number of decimal places to provide. The value is ignored for non-numeric types.</param>
		/// <returns>A string (ignores decimal places)</returns>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			// Uses the default TimeSpan format, e.g. "01:30:00" for 90 minutes. The decimal places
			// are ignored.
			return this[nIndex].ToString();
		}

		#endregion
	}//End Class
}//End Namespace
