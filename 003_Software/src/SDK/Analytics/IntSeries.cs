/*
 * Stores int values in a Series<int> and supplies the pieces the base class needs. Compare gives
 * the ordering used by FindNearest and IsEmpty. The int.MinValue empty marker fills cleared and
 * unread slots. The GetAs* conversions are what ConvertToType calls. CheckLength and Fill forward
 * to the helpers on the non-generic Series class, with IntSeries as the type argument.
 */
using System;

using CydaRo.SDK.Analytics;
using Landenix.Analytics.Evaluators;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Represents a collection of int values (<see cref="System.Int32"/>).
	/// </summary>
	public class IntSeries : Series<int>
	{

		//
		// Ctors
		//

		public IntSeries()
			: base()
		{
		}

		public IntSeries(int nCapacity)
			: base(nCapacity)
		{
		}

		// static helper methods

		public static bool CheckLength(ref IntSeries series, int nLength)
		{
			return Series.CheckLength<IntSeries>(ref series, nLength);
		}

		//
		// Method overrides
		//

		public override int Compare(int x, int y)
		{
			if (x == y)
				return 0;
			if (x > y)
				return 1;

			return -1;
		}
		
		// end derived overrides

		public override int EmptyValue
		{
			get
			{
				// Series<T> reads this property in its constructor to seed its empty marker,
				// before any IntSeries constructor body runs, so it has to stay a constant that
				// needs no field.
				return int.MinValue;
			}
		}

		public static bool Fill(ref IntSeries series,
			Evaluation evaluation, ref int nLength,
			IEvaluator source, int nOffset)
		{
			return Series.Fill<IntSeries>(ref series,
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
			return Convert.ToInt32(this[nIndex]);
		}

		/// <summary>
		/// The int is formatted by Convert.ToString alone, so 42 gives "42" whatever nDecimalPlaces
		/// is; an unfilled slot gives the text of int.MinValue.
		/// </summary>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			return Convert.ToString(this[nIndex]);
		}
	}
}
