using System;
namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// This class defines a series of float values - this class does not support the Equals method of IList.
	/// </summary>
	public class SingleSeries : Series<float>
	{
		#region Helper Functions

		#region Publics

		/// <summary>
		/// Performs the same function as Series.CheckLength(ISeries, int), but with strongly typed
		/// SingleSeries parameters.
		/// </summary>
		/// <param name="series">
		/// A valid reference to <see cref="SingleSeries"/>. If this is not null, it will be checked for
		/// sufficient length.
		/// </param>
		/// <param name="nLength">
		/// The number of bars worth of data to check for in <paramref name="series"/>.
		/// </param>
		/// <returns>
		/// If <paramref name="nLength"/> is > 0, <paramref name="series"/> will first be checked to see
		/// if it is null. If it is, a new <see cref="SingleSeries"/> is allocated with a capacity of <paramref name="nLength"/>.
		/// If the length of <paramref name="series"/> is less than <paramref name="nLength"/>, its length will be
		/// increased to it. If <paramref name="nLength"/> is less than 1, then, if <paramref name="series"/> null and the
		/// Filled property will be set to 0 if it is not.  Returns true if <paramref name="nLength"/> is greater than 0.
		/// </returns>
		public static bool CheckLength(ref SingleSeries series, int nLength)
		{
			// Same grow-only and empty-on-zero rules as Series.CheckLength.
			return Series.CheckLength(ref series, nLength);
		}

		/// <summary>
		/// Overloaded to handle floating point comparisons for this kind of Series.
		/// </summary>
		/// <param name="x">The first value to compare.</param>
		/// <param name="y">The second value to compare.</param>
		/// <returns>Zero if x == y, positive if x > y, negative if x &lt; y.</returns>
		public override int Compare(float x, float y)
		{
			// float.CompareTo orders NaN before every other value and treats two NaNs as equal.
			// Empty slots therefore sort first and compare equal to each other, unlike the ==
			// operator.
			return x.CompareTo(y);
		}		

		#region Fill Overloads

		/// <summary>
		/// Performs the same function as Series.Fill(ref ISeries, System.Type,Evaluation,ref int,IEvaluator,int), but
		/// using a strongly typed SingleSeries parameter.
		/// </summary>
		/// <param name="series">
		/// A valid reference to <see cref="SingleSeries"/>. If <paramref name="series"/> is not null, the
		/// current Filled property will be set to 0 before any other actions are performed.
		/// </param>
		/// <param name="evaluation">
		/// The <see cref="Evaluation"/> object that, along with <paramref name="source"/>, is responsible for filling series.
		/// </param>
		/// <param name="nLength">
		/// Contains the requested length filling <paramref name="series"/> on entry. Receives the number of
		/// indexes in <paramref name="series"/> actually filled, which may be less than that requested if <paramref name="source"/>
		/// does not return enough data for this series.
		/// </param>
		/// <param name="source">
		/// An <see cref="IEvaluator"/> object, which returns values to use to fill <paramref name="series"/>.
		/// </param>
		/// <param name="nOffset">
		/// Position in the OutputSeries at which to start filling other than 0.  This represents a
		/// positive offset from the most recent OutputSeries value, and is zero based.
		/// </param>
		/// <returns>Returns true if at least 1 index of series is filled.</returns>
		public static bool Fill(ref SingleSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
		{
			// On any exception during evaluation, nLength comes back reduced to the number of
			// values actually filled.
			return Series.Fill(ref series, evaluation, ref nLength, source, nOffset);
		}
		#endregion

		#endregion


		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="SingleSeries"/>
		/// </summary>
		public SingleSeries()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="SingleSeries"/>
		/// </summary>
		/// <param name="nCapacity">The desired capacity to begin with. The Capacity property is automatically increased as required.
		/// The capacity can be decreased at any time by calling the TrimExcess() method.
		/// </param>
		public SingleSeries(int nCapacity) : base(nCapacity)
		{
		}
		#endregion



		/// <summary>
		/// Gets the empty value of this series, which is NaN.
		/// </summary>
		public override float EmptyValue
		{
			// NaN marks an empty slot. Because NaN == NaN is false, test for empty with
			// float.IsNaN rather than by comparing with EmptyValue.
			get { return float.NaN; }
		}

		/// <summary>
		/// See <see cref="ISeries.GetAsDouble"/>.
		/// </summary>
		/// <param name="nIndex">see <see cref="ISeries.GetAsDouble"/></param>
		/// <returns>see <see cref="ISeries.GetAsDouble"/></returns>
		public override double GetAsDouble(int nIndex)
		{
			// Widening float to double keeps the float's exact binary value. For example, 0.1f
			// reads back as about 0.100000001490116, and NaN stays NaN.
			return Convert.ToDouble(this[nIndex]);
		}


		/// <summary>
		/// See <see cref="ISeries.GetAsDouble(out double, int)"/>.
		/// </summary>
		/// <param name="dValue">see <see cref="ISeries.GetAsDouble(out double, int)"/>.</param>
		/// <param name="nIndex">see <see cref="ISeries.GetAsDouble(out double, int)"/>.</param>
		/// <returns>Always returns true.</returns>
		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			// Returns true even for an empty (NaN) slot, so callers must check the value itself.
			dValue = Convert.ToDouble(this[nIndex]);
			return true;
		}		

		/// <summary>
		/// See <see cref="ISeries.GetAsInt"/>.
		/// </summary>
		/// <param name="nIndex">see <see cref="ISeries.GetAsInt"/></param>
		/// <returns>see <see cref="ISeries.GetAsInt"/></returns>
		public override int GetAsInt(int nIndex)
		{
			float fValue = this[nIndex];
			// Empty slots map to int.MinValue, because Convert.ToInt32 throws OverflowException
			// for NaN.
			if (float.IsNaN(fValue))
				return int.MinValue;
			// Convert.ToInt32 rounds half to even: 2.5f gives 2, 3.5f gives 4 and -1.5f gives -2.
			// Values outside the int range throw OverflowException.
			return Convert.ToInt32(fValue);
		}

		/// <summary>
		/// See <see cref="ISeries.GetAsString"/>.
		/// </summary>
		/// <param name="nIndex">see <see cref="ISeries.GetAsString"/></param>
		/// <param name="nDecimalPlaces">see <see cref="ISeries.GetAsString"/></param>
		/// <returns>see <see cref="ISeries.GetAsString"/></returns>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			return PSString.FormatDecimal(this[nIndex], nDecimalPlaces);
		}
	}
}
