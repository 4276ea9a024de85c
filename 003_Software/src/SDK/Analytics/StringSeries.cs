using System;
using System.Runtime.InteropServices;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Analytics
{
	//////////////////////////////////////////////////////////////////////
	// StringSeries class
	//////////////////////////////////////////////////////////////////////

	//*****************************************************************************
	// StringSeries
	//
	/// <summary>
	/// A series of strings
	/// </summary>
	//*****************************************************************************
	public class StringSeries : Series<string>
	{
		#region Construction and destruction

		/// <summary>
		/// Create a string series
		/// </summary>
		public StringSeries()
		{
		}

		/// <summary>
		/// Construct an Analytics StringSeries
		/// </summary>
		/// <param name="nCapacity">Initial size</param>
		public StringSeries(int nCapacity) : base(nCapacity)
		{
		}

		#endregion

		#region Public interface

		/// <summary>
		/// Resize a string series
		/// </summary>
		/// <returns>Series created or resized</returns>
		public static bool CheckLength(ref StringSeries series, int nLength)
		{
			return (Series.CheckLength<StringSeries>(ref series, nLength));
		}

		/// <summary>
		/// Compare two strings
		/// </summary>
		public override int Compare(string x, string y)
		{
			// Uses the current culture's ordering. x must not be null, while a null y sorts before
			// any non-null x.
			return x.CompareTo(y);
		}

		/// <summary>
		/// Assign a set of values from a separate ISeries object to this one.
		/// </summary>
		/// <param name="nDestIndex">Offset in elements for where the conversion is to occur</param>
		/// <param name="series">Source series</param>
		/// <param name="nSourceIndex">Offset in source elements to start copy</param>
		/// <param name="nLength">Number of points to convert</param>
		/// <param name="nDecimalPlaces">Number of decimal places used when formatting</param>
		public override void  ConvertFrom(int nDestIndex, ISeries source, int nSourceIndex, int nLength, int nDecimalPlaces)
		{
			// End index, exclusive: nDestIndex 5 and nLength 3 write elements 5, 6 and 7, giving
			// 8. A zero or negative nLength writes nothing.
			int length = nDestIndex + nLength;

			// Convert the values there
			while (nDestIndex < length)
			{
				this[nDestIndex++] = source.GetAsString(nSourceIndex++, nDecimalPlaces);
			}

			// Update the consistency of the series
			if (Filled < nDestIndex)
			{
				// Filled only ever grows. After the loop nDestIndex is one past the last element
				// written, so a write ending at 8 raises a Filled of 4 to 8 and leaves element 4
				// unwritten.
				Filled = nDestIndex;
			}
		}

		/// <summary>
		/// Get empty value for a string series
		/// </summary>
		public override string EmptyValue
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Fill a string series
		/// </summary>
		/// <param name="series">In and out series to fill (parameter may be created or resized for output)</param>
		/// <param name="evaluation">Info on how to run this</param>
		/// <param name="nLength">Recommended length...</param>
		/// <param name="source">The source series (or null to use context)</param>
		/// <param name="nOffset">Start at this offset in series</param>
		/// <returns>Result of filling the series</returns>
		public static bool Fill(ref StringSeries series, Evaluation evaluation, 
			ref int nLength, IEvaluator source, int nOffset)
		{
			return (Series.Fill<StringSeries>(ref series, evaluation, ref nLength, source, nOffset));
		}

		/// <summary>
		/// Get this item as a double
		/// </summary>
		public override double GetAsDouble(int nIndex)
		{
			double dValue;
			// NaN stands for both unparsable text and text that parses to NaN.
			return GetAsDouble(out dValue, nIndex) ? dValue : double.NaN;
		}

		/// <summary>
		/// Get this item as a double
		/// </summary>
		public override bool GetAsDouble(out double dValue, int nIndex)
		{
			// TryParse uses the current culture and returns false for null text.
			if (!double.TryParse(this[nIndex], out dValue))
			{
				return false;
			}
			// Text that parses to NaN still counts as having no value.
			return !double.IsNaN(dValue);
		}

		/// <summary>
		/// Get this item as an int
		/// </summary>
		public override int GetAsInt(int nIndex)
		{
			int nValue;
			// int.MinValue marks unparsable text, decimals such as 3.5 included, and cannot be
			// told apart from a stored -2147483648.
			return int.TryParse(this[nIndex], out nValue) ? nValue : int.MinValue;
		}

		/// <summary>
		/// Get this item as a string (just the string)
		/// </summary>
		/// <param name="nDecimalPlaces">Number of decimal places used when formatting</param>
		public override string GetAsString(int nIndex, int nDecimalPlaces)
		{
			// nDecimalPlaces is ignored; the stored text, which may be null, is returned as is.
			return this[nIndex];
		}

		#endregion
	}
}
