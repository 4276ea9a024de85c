/*
 * Stores DateTime values on top of the generic Series base. Values are ordered with
 * DateTime.CompareTo, DateTime.MinValue stands for an empty entry, and each entry is formatted
 * with Convert.ToString, which ignores the decimal-places argument. The static helpers pass
 * straight through to the base Series methods.
 */
using System;

namespace CydaRo.SDK.Analytics
{
	public class DateTimeSeries : Series<DateTime>
	{
		public DateTimeSeries ()
			: base ()
		{
		}

		public DateTimeSeries (int nCapacity)
			: base (nCapacity)
		{
		}

		public static bool CheckLength (ref DateTimeSeries series, int nLength)
		{
			return Series.CheckLength (ref series, nLength);
		}

		public override int Compare (DateTime x, DateTime y)
		{
			return x.CompareTo (y);
		}

		public override DateTime EmptyValue
		{
			get { return DateTime.MinValue; }
		}

		public static bool Fill (ref DateTimeSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
		{
			return Series.Fill (ref series, evaluation, ref nLength, source, nOffset);
		}

		public override string GetAsString (int nIndex, int nDecimalPlaces)
		{
			return Convert.ToString (this[nIndex]);
		}
	}
}
