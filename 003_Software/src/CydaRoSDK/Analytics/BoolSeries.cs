using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Series of bool values; numeric reads map true to 1 and false to 0, and conversion treats any
	/// non-zero source value as true.
	/// </summary>
	public class BoolSeries : Series<Boolean>
	{
		#region Constructors ...

		public BoolSeries()
			: base()
		{
		}

		/// <summary>
		/// Initializes as a new instance with the specified capacity.
		/// </summary>
		public BoolSeries(int nCapacity)
			: base(nCapacity)
		{
		}
		#endregion Constructors ...

		#region Functions ...
		/// <summary>
		/// Static version of CheckLength
		/// </summary>
		public static bool CheckLength(ref BoolSeries series, int nLength)
		{
			return Series.CheckLength<BoolSeries>(ref series, nLength);
		}

		/// <summary>
		/// Compares the specified values
		/// </summary>
		public override int Compare(bool x, bool y)
		{
			// Orders false before true; equal values compare as 0.
			if (x == y)
				return 0;
			if (x)
				return 1;
			return -1;
		}

		public override void ConvertFrom(int nDestIndex, ISeries source, int nSourceIndex, int nLength, int nDecimalPlaces)
		{
			double dValue;
			int nDestStop = nDestIndex + nLength;
			while (nDestIndex < nDestStop)
				this[nDestIndex++] = source.GetAsDouble(out dValue, nSourceIndex++) && !PSMath.IsZero(dValue);

			// Filled only grows. Writing 4 values from index 3 fills indexes 3 to 6, so Filled
			// becomes at least 7.
			if (Filled < nDestIndex)
				Filled = nDestIndex;
		}

		/// <summary>
		/// Static version of Fill
		/// </summary>
		public static bool Fill(ref BoolSeries series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
		{
			return Series.Fill<BoolSeries>(ref series, evaluation, ref nLength, source, nOffset);
		}

		/// <summary>
		/// Returns the value of the value at the index as a double value.
		/// </summary>
		public override double GetAsDouble(int nIndex)
		{
			return this[nIndex] ? 1.0 : 0.0;
		}

		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			dValue = this[nIndex] ? 1.0 : 0.0;
			// A bool always converts, so this never reports failure.
			return true;
		}

		/// <summary>
		/// Returns the value of the value at the index as an int value.
		/// </summary>
		public override int GetAsInt(int nIndex)
		{
			return this[nIndex] ? 1 : 0;
		}

		/// <summary>
		/// Returns the value of the value at the index as a string value.
		/// </summary>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			return Convert.ToString(this[nIndex]);
		}

		#endregion Functions ...
		#region Properties ...

		public override bool EmptyValue
		{
			get { return false; }
		}

		#endregion Properties ...
	}
}
