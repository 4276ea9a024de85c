/*
 * Stores long values in a Series<long>. It supplies the ordering, the long.MinValue empty marker
 * and the conversions that the base class's search, clearing and ConvertToType use. CheckLength
 * and Fill forward to the generic helpers on the non-generic Series class, with LongSeries as the
 * type argument.
 */
using System;

using CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Represents a collection of long values (<see cref="System.Int64"/>).
	/// </summary>
	public class LongSeries : Series<long>
	{
		//
		// Ctors
		//

		public LongSeries()
			: base()
		{
		}

		public LongSeries(int nCapacity)
			: base(nCapacity)
		{
		}

		// static helper methods

		public static bool CheckLength(ref LongSeries series, int nLength)
		{
			return Series.CheckLength<LongSeries>(ref series, nLength);
		}

		//
		// Method overrides
		//

		public override int Compare(long x, long y)
		{
			if (x == y)
				return 0;
			if (x > y)
				return 1;

			return -1;
		}
		
		// end derived overrides

		public override long EmptyValue
		{
			get
			{
				// Read by the Series<T> constructor before any LongSeries constructor body runs,
				// so it must not depend on instance fields.
				return long.MinValue;
			}
		}

		public static bool Fill(ref LongSeries series,
			Evaluation evaluation, ref int nLength,
			IEvaluator source, int nOffset)
		{
			return Series.Fill<LongSeries>(ref series,
				evaluation, ref nLength, source, nOffset);
		}

		public override double GetAsDouble(int nIndex)
		{
			return Convert.ToDouble(this[nIndex]);
		}

		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			dValue = Convert.ToDouble(this[nIndex]);
			return true;
		}

		public override int GetAsInt(int nIndex)
		{
			// Convert.ToInt32 throws OverflowException for values outside the int range, and that
			// range excludes the long.MinValue marker returned for unfilled slots.
			return Convert.ToInt32(this[nIndex]);
		}

		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			return Convert.ToString(this[nIndex]);
		}
	}
}
