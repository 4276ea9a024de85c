using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Implements a series of double values.
	/// </summary>
	public class DoubleSeries : Series<double>
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleSeries"/> class.
		/// </summary>
		public DoubleSeries() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleSeries"/> class.
		/// </summary>
		/// <param name="nCapacity">The n capacity.</param>
		public DoubleSeries(int nCapacity)
			: base(nCapacity) { }

		#endregion
		#region Public Methods

		/// <summary>
		/// Checks the length.
		/// </summary>
		/// <param name="series">The series.</param>
		/// <param name="nLength">Length of the n.</param>
		/// <returns></returns>
		public static bool CheckLength(ref DoubleSeries series, int nLength)
		{
			// The ref parameter lets the generic helper replace the caller's series instance, not
			// only change its contents.
			return Series.CheckLength<DoubleSeries>(ref series, nLength);
		}

		/// <summary>
		/// Compares x to y and returns an Int32 that indicates whether the 
		/// value of x is less than, same, or greater than y.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		public override int Compare(double x, double y)
		{
			// Double.CompareTo puts NaN before every number and treats two NaNs as equal, so empty
			// slots sort first and compare equal to each other.
			return x.CompareTo(y);
		}

		/// <summary>
		/// Converts from another ISeries.
		/// </summary>
		/// <param name="nDestIndex">Index of the destination.</param>
		/// <param name="source">The source.</param>
		/// <param name="nSourceIndex">Index of the source.</param>
		/// <param name="nLength">Length of the n.</param>
		/// <param name="nDecimalPlaces">The n decimal places.</param>
		public override void ConvertFrom(int nDestIndex, ISeries source, int nSourceIndex, int nLength, int nDecimalPlaces)
		{
			// Both indices move together. Afterwards nDestIndex is one past the last slot written:
			// dest 5 with length 3 writes 5, 6 and 7 and leaves 8.
			for (int nEnd = nDestIndex + nLength; nDestIndex < nEnd; nDestIndex++, nSourceIndex++)
			{
				this[nDestIndex] = source.GetAsDouble(nSourceIndex);
			}
			// Filled only ever grows here, so converting into slots below the current fill mark
			// keeps the mark where it is.
			if (Filled < nDestIndex)
			{
				Filled = nDestIndex;
			}
		}

		/// <summary>
		/// Gets the empty value.
		/// </summary>
		/// <value>The empty value.</value>
		public override double EmptyValue
		{
			// NaN marks an empty slot. The out overload of GetAsDouble and GetAsInt both test for
			// it.
			get { return Double.NaN; }
		}

		/// <summary>
		/// Fills the specified series.
		/// </summary>
		/// <param name="series">The series.</param>
		/// <param name="evaluation">The evaluation.</param>
		/// <param name="nLength">Length of the n.</param>
		/// <param name="source">The source.</param>
		/// <param name="nOffset">The n offset.</param>
		/// <returns></returns>
		public static bool Fill(ref DoubleSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
		{
			// nLength is passed by ref, so the helper can change the caller's length as well as
			// replace the series.
			return Series.Fill<DoubleSeries>(ref series, evaluation, ref nLength, source, nOffset);
		}

		/// <summary>
		/// Gets the value of the series at the specified index as a Double value.
		/// </summary>
		/// <param name="nIndex">Index of the n.</param>
		/// <returns></returns>
		public override double GetAsDouble(int nIndex)
		{
			return this[nIndex];
		}

		/// <summary>
		/// Gets the value of the series at the specified index as a Double value.
		/// </summary>
		/// <param name="dValue">The d value.</param>
		/// <param name="nIndex">Index of the n.</param>
		/// <returns>
		/// <value>true if the this instance is valid; otherwise, false.</value>
		/// </returns>
		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			dValue = this[nIndex];
			// An empty slot returns false, and dValue still comes back as NaN.
			return !Double.IsNaN(dValue);
		}

		/// <summary>
		/// Gets the value of the series at the specified index as an Integer value.
		/// </summary>
		/// <param name="nIndex">Index of the n.</param>
		/// <returns></returns>
		public override int GetAsInt(int nIndex)
		{
			double dValue = this[nIndex];
			// Convert.ToInt32 throws OverflowException for NaN, so an empty slot returns
			// int.MinValue instead.
			if (double.IsNaN(dValue))
				return int.MinValue;
			// Rounds to the nearest integer, with halves going to the even value: 2.5 gives 2 and
			// 3.5 gives 4. Values outside the Int32 range throw OverflowException.
			return Convert.ToInt32(dValue);
		}

		/// <summary>
		/// Gets the value of the series at the specified index as a String value.
		/// </summary>
		/// <param name="nIndex">Index of the n.</param>
		/// <param name="nDecimalPlaces">The n decimal places.</param>
		/// <returns></returns>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			return PSString.FormatDecimal(this[nIndex], nDecimalPlaces);
		}

		#endregion
	}

	/// <summary>
	/// Implements a series of byte values.
	/// </summary>
	public class ByteSeries : Series<byte>
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ByteSeries"/> class.
		/// </summary>
		public ByteSeries() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ByteSeries"/> class.
		/// </summary>
		/// <param name="nCapacity">The n capacity.</param>
		public ByteSeries(int nCapacity)
			: base(nCapacity) { }

		#endregion
		#region Public Methods

		/// <summary>
		/// Checks the length.
		/// </summary>
		/// <param name="series">The series.</param>
		/// <param name="nLength">Length of the n.</param>
		/// <returns></returns>
		public static bool CheckLength(ref ByteSeries series, int nLength)
		{
			return Series.CheckLength<ByteSeries>(ref series, nLength);
		}

		/// <summary>
		/// Compares x to y and returns an Int32 that indicates whether the 
		/// value of x is less than, same, or greater than y.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		public override int Compare(byte x, byte y)
		{
			// Returns only -1, 0 or 1.
			if (x == y)
			{
				return 0;
			}
			return (x > y ? 1 : -1);
		}

		/// <summary>
		/// Gets the empty value.
		/// </summary>
		/// <value>The empty value.</value>
		public override byte EmptyValue
		{
			// Zero is also a storable byte, so an empty slot cannot be told apart from a stored 0.
			// That is why the out overload of GetAsDouble always returns true.
			get { return 0; }
		}

		/// <summary>
		/// Fills the specified series.
		/// </summary>
		/// <param name="series">The series.</param>
		/// <param name="evaluation">The evaluation.</param>
		/// <param name="nLength">Length of the n.</param>
		/// <param name="source">The source.</param>
		/// <param name="nOffset">The n offset.</param>
		/// <returns></returns>
		public static bool Fill(ref ByteSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
		{
			return Series.Fill<ByteSeries>(ref series, evaluation, ref nLength, source, nOffset);
		}

		/// <summary>
		/// Gets the value of the series at the specified index as a Double value.
		/// </summary>
		/// <param name="nIndex">Index of the n.</param>
		/// <returns></returns>
		public override double GetAsDouble(int nIndex)
		{
			// Every byte widens exactly to a double.
			return this[nIndex];
		}

		/// <summary>
		/// Gets the value of the series at the specified index as a Double value.
		/// </summary>
		/// <param name="dValue">The d value.</param>
		/// <param name="nIndex">Index of the n.</param>
		/// <returns>
		/// <value>true if the this instance is valid; otherwise, false.</value>
		/// </returns>
		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			dValue = this[nIndex];
			return true;
		}

		/// <summary>
		/// Gets the value of the series at the specified index as an Integer value.
		/// </summary>
		/// <param name="nIndex">Index of the n.</param>
		/// <returns></returns>
		public override int GetAsInt(int nIndex)
		{
			// Implicit widening, so the result is always in the range 0 to 255.
			return this[nIndex];
		}

		/// <summary>
		/// Gets the value of the series at the specified index as a String value.
		/// </summary>
		/// <param name="nIndex">Index of the n.</param>
		/// <param name="nDecimalPlaces">The n decimal places.</param>
		/// <returns></returns>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			return System.Convert.ToString(this[nIndex]);
		}

		#endregion
	}
}
