/*
 * Computes technical-analysis indicators over indexed series: element-wise math and logic, rolling
 * windows, moving averages, momentum, directional movement, bands, regressions, statistics and
 * swing detection. The code treats index 0 as the newest value and larger indexes as further back.
 * Rolling windows run from i to i+nLength-1, the "previous" value sits at i+1, and recursive
 * averages are seeded at the highest index and walked down to 0. Almost every series method takes
 * its output by ref, sizes it with a CheckLength call, fills it inside a try block whose empty
 * catch ends the loop on any exception, and sets Filled to the count written in finally. Such
 * methods return true only if at least one row was produced. Composite indicators chain simpler
 * ones through temporary series that are disposed in finally blocks, so their results depend on
 * the order of the chained calls and on the index alignment of each step's output.
 */
using System;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Holds no state. Every method works only on its arguments, so calls can come in any order,
	/// and results pass between methods only through the series objects.
	/// </summary>
	public static class TA
	{
		#region Constants

		/// <summary>
		/// Written by the BarsSince methods when the searched window holds no match, so a caller
		/// can tell "not found" apart from a real distance of 0.
		/// </summary>
		public const int BadOffset = -1;

		public const int MaxPostSwingBars = 20;

		public const int MaxPreSwingBars = 20;

		public const int MaxSwing = 20;

		public const int MinPostSwingBars = 0;

		public const int MinPreSwingBars = 1;

		public const int MinSwing = 1;

		#endregion //================================================================================
		// Public Static Methods
		//======================================================================================

		#region Time

		public static int WeekdayOfMonth(DayOfWeek weekday, DateTime tim)
		{
			// The three calendar helpers only forward to PSDateTime, which owns the numbering
			// rules.
			return PSDateTime.GetWeekdayOfMonth(weekday, tim);
		}

		public static int WeekOfMonth(DateTime tim)
		{
			return PSDateTime.GetWeekOfMonth(tim);
		}

		public static int WeekOfYear(DateTime tim)
		{
			return PSDateTime.GetWeekOfYear(tim);
		}

		#endregion

		#region Elementary Arithmetical and Math

		public static bool Abs(ref DoubleSeries dest, ISeries a)
		{
			// Each arithmetic wrapper in this region hands its inputs and one element operation to
			// Elementary.Calculate, which sizes and fills dest. How lengths, missing values and
			// division by zero are handled is decided there, not in these wrappers. Round is
			// written out by hand below and passes nPlaces to Math.Round for each element.
			return Elementary.Calculate(ref dest, a, Elementary.Abs);
		}

		public static bool Add(ref DoubleSeries dest, ISeries left, ISeries right)
		{
			return Elementary.Calculate(ref dest, left, right, Elementary.Add);
		}

		public static bool Add(ref DoubleSeries dest, ISeries left, double dRight)
		{
			return Elementary.Calculate(ref dest, left, dRight, Elementary.Add);
		}

		public static bool Average(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Average);
		}

		public static bool Divide(ref DoubleSeries dest, ISeries left, ISeries right)
		{
			return Elementary.Calculate(ref dest, left, right, Elementary.Divide);
		}

		public static bool Divide(ref DoubleSeries dest, ISeries left, double dRight)
		{
			return Elementary.Calculate(ref dest, left, dRight, Elementary.Divide);
		}

		public static bool Exponent(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Exponent);
		}

		public static bool Factorial(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Factorial);
		}

		public static bool Fraction(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Fraction);
		}

		public static bool Hypotenuse(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Hypotenuse);
		}

		public static bool Integer(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Integer);
		}

		public static bool Inverse(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Inverse);
		}

		public static bool Log10(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Log10);
		}

		public static bool LogN(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.LogN);
		}

		public static bool Mod(ref DoubleSeries dest, ISeries left, ISeries right)
		{
			return Elementary.Calculate(ref dest, left, right, Elementary.Mod);
		}

		public static bool Multiply(ref DoubleSeries dest, ISeries left, ISeries right)
		{
			return Elementary.Calculate(ref dest, left, right, Elementary.Multiply);
		}

		public static bool Multiply(ref DoubleSeries dest, ISeries left, double dRight)
		{
			return Elementary.Calculate(ref dest, left, dRight, Elementary.Multiply);
		}

		public static bool Negate(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Negate);
		}

		public static bool PercentChange(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.PercentChange);
		}

		public static bool Power(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Power);
		}

		public static bool Power(ref DoubleSeries dest, ISeries a, double dB)
		{
			return Elementary.Calculate(ref dest, a, dB, Elementary.Power);
		}

		public static bool Round(ref DoubleSeries dest, ISeries a, int nPlaces)
		{
			// The output has the same length as the input. Math.Round with a digit count rounds
			// midpoints to even, so 2.5 at 0 places becomes 2 and 3.5 becomes 4.
			int nFill = a.Filled;

			if (!DoubleSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			// An exception from the series accessors ends the loop silently. The finally block
			// then records only the rows already written, so a partial result still returns true
			// if at least one row succeeded. Most methods below follow the same pattern.
			try
			{
				double dValue;

				for (; i < nFill; i++)
				{
					if (a.GetAsDouble(out dValue, i))
					{
						dest[i] = Math.Round(dValue, nPlaces);
					}
					else
					{
						// A value the source cannot give as a double becomes NaN instead of ending
						// the run, so rows stay aligned with the source indexes.
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool Sign(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Sign);
		}

		public static bool Square(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Square);
		}

		public static bool SquareRoot(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.SquareRoot);
		}

		public static bool Subtract(ref DoubleSeries dest, ISeries left, ISeries right)
		{
			return Elementary.Calculate(ref dest, left, right, Elementary.Subtract);
		}

		public static bool Subtract(ref DoubleSeries dest, ISeries left, double dRight)
		{
			return Elementary.Calculate(ref dest, left, dRight, Elementary.Subtract);
		}

		#endregion

		#region Elementary Boolean

		public static bool And(ref BoolSeries dest, BoolSeries a, BoolSeries b)
		{
			// Like the arithmetic wrappers, the comparisons and logical combinations leave the
			// per-element rule to Elementary.Calculate; only IfThenElse and Not are written out in
			// this file.
			return Elementary.Calculate(ref dest, a, b, Elementary.And);
		}

		public static bool Equal(ref BoolSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Equal);
		}

		public static bool GreaterEqual(ref BoolSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.GreaterEqual);
		}

		public static bool GreaterThan(ref BoolSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.GreaterThan);
		}

		public static bool IfThenElse(ref ISeries dest, BoolSeries conditionSeries, ISeries thenSeries, ISeries elseSeries)
		{
			// The output covers only the rows that all three inputs share; fills of 10, 8 and 12
			// give 8 rows.
			int nFill = Math.Min(Math.Min(conditionSeries.Filled, thenSeries.Filled), elseSeries.Filled);

			// The destination is sized as the concrete type of thenSeries, so values copied from
			// elseSeries also land in a series of that type.
			if (!Series.CheckLength(ref dest, thenSeries.GetType(), nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				for (; i < nFill; i++)
				{
					// Each row copies one element from the chosen branch at the same index, so
					// both branches must already line up with the condition by index.
					if (conditionSeries[i])
					{
						dest.Copy(i, thenSeries, i, 1);
					}
					else
					{
						dest.Copy(i, elseSeries, i, 1);
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool InRange(ref BoolSeries results, ISeries a, ISeries minimum, ISeries maximum)
		{
			return Elementary.Calculate(ref results, a, minimum, maximum, Elementary.InRange);
		}

		public static bool LessEqual(ref BoolSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.LessEqual);
		}

		public static bool LessThan(ref BoolSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.LessThan);
		}

		/// <summary>
		/// Boolean series not is not defined in the set of Elementary functions and so has to be
		/// implemented differently
		/// </summary>
		/// <param name="dest">The output series that gets the result.</param>
		/// <param name="a">The series that is to be inverted.</param>
		/// <returns>Returns true if value(s) are assigned to the a series.</returns>
		public static bool Not(ref BoolSeries dest, BoolSeries a)
		{
			// The output length equals the input fill, and each element is inverted directly.
			int nFill = a.Filled;

			if (!BoolSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				for (; i < nFill; i++)
				{
					dest[i] = !a[i];
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool NotEqual(ref BoolSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.NotEqual);
		}

		public static bool Or(ref BoolSeries dest, BoolSeries a, BoolSeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Or);
		}

		public static bool Xor(ref BoolSeries dest, BoolSeries a, BoolSeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Xor);
		}

		public static bool OutOfRange(ref BoolSeries results, ISeries a, ISeries minimum, ISeries maximum)
		{
			return Elementary.Calculate(ref results, a, minimum, maximum, Elementary.OutOfRange);
		}

		#endregion

		#region Elementary More Math

		public static bool AbsRange(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.AbsRange);
		}

		public static bool Ceiling(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Ceiling);
		}

		public static bool Clamp(ref DoubleSeries dest, ISeries a, ISeries minimum, ISeries maximum)
		{
			return Elementary.Calculate(ref dest, a, minimum, maximum, Elementary.Clamp);
		}

		public static bool Floor(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Floor);
		}

		public static bool Maximum(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Maximum);
		}

		public static bool Minimum(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.Minimum);
		}

		#endregion //================================================================================

		#region Elementary Trig

		public static bool ArcCos(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.ArcCos);
		}

		public static bool ArcCosH(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.ArcCosH);
		}

		public static bool ArcSin(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.ArcSin);
		}

		public static bool ArcSinH(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.ArcSinH);
		}

		public static bool ArcTan(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.ArcTan);
		}

		public static bool ArcTanH(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.ArcTanH);
		}

		public static bool ArcTanYX(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			return Elementary.Calculate(ref dest, a, b, Elementary.ArcTanYX);
		}

		public static bool Cos(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Cos);
		}

		public static bool CosH(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.CosH);
		}

		public static bool DegreesToRadians(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.DegreesToRadians);
		}

		public static bool RadiansToDegrees(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.RadiansToDegrees);
		}

		public static bool Sin(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Sin);
		}

		public static bool SinH(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.SinH);
		}

		public static bool Tan(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.Tan);
		}

		public static bool TanH(ref DoubleSeries dest, ISeries a)
		{
			return Elementary.Calculate(ref dest, a, Elementary.TanH);
		}

		#endregion //================================================================================

		#region Bars

		/// <summary>
		/// Each row needs a full window i..i+nLength-1, so the result is nLength-1 rows shorter
		/// than the source; 10 values with nLength 3 give 8 rows.
		/// </summary>
		public static bool BarsSinceHigh(ref IntSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!IntSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dHigh;
				int nHighOffset;

				for (; i < nDestFill; i++)
				{
					if (Highest(out dHigh, out nHighOffset, source, nLength, i))
					{
						// This is the distance from the window start to the highest value. Ties
						// keep the lowest index, so the most recent equal high wins; values 5, 9,
						// 9, 3 at rows i..i+3 give 1.
						dest[i] = nHighOffset - i;
					}
					else
					{
						// Highest fails when no value in the window could be read, and the row
						// then gets BadOffset (-1).
						dest[i] = BadOffset;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool BarsSinceLow(ref IntSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!IntSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dLow;
				int nLowOffset;

				for (; i < nDestFill; i++)
				{
					// Mirrors BarsSinceHigh using Lowest. The result is the distance to the lowest
					// value in the window, and ties again go to the lowest index.
					if (Lowest(out dLow, out nLowOffset, source, nLength, i))
					{
						dest[i] = nLowOffset - i;
					}
					else
					{
						dest[i] = BadOffset;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool Highest(out double dHigh, out int nHighOffset, ISeries source, int nLength, int nOffset)
		{
			// The window covers indexes nOffset through nOffset+nLength-1 and must lie inside the
			// filled part of the source; otherwise the method falls through to the failure values
			// at the end.
			int nFill = nLength + nOffset;

			if (source.Filled >= nFill)
			{
				// An unreadable first element seeds the search with double.MinValue, so any
				// readable later value replaces it.
				if (!source.GetAsDouble(out dHigh, nOffset))
				{
					dHigh = double.MinValue;
				}

				nHighOffset = nOffset;
				nOffset++;
				double dValue;

				for (; nOffset < nFill; nOffset++)
				{
					if (source.GetAsDouble(out dValue, nOffset))
					{
						// The strict comparison keeps the earliest index among equal highs.
						if (dHigh < dValue)
						{
							dHigh = dValue;
							nHighOffset = nOffset;
						}
					}
				}

				// If the seed was never replaced, nothing in the window was readable and the call
				// reports failure.
				if (dHigh != double.MinValue)
				{
					return true;
				}
			}

			// On failure the outputs hold NaN and int.MinValue, so a caller that ignores the
			// return value still sees a marker and not a stale value.
			dHigh = double.NaN;
			nHighOffset = int.MinValue;

			return false;
		}

		public static bool Highest(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dHigh;
				int nHighOffset;

				for (; i < nDestFill; i++)
				{
					// The return value is ignored because a failed window already leaves dHigh as
					// NaN, which is then written into the row.
					Highest(out dHigh, out nHighOffset, source, nLength, i);

					dest[i] = dHigh;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool HighestLowest(out double dHigh, out int nHighOffset, out double dLow, out int nLowOffset, ISeries source, int nLength, int nOffset)
		{
			// Scans the same window as Highest and Lowest in a single pass, seeding both extremes
			// from the first element. It reports success only when both extremes have moved off
			// their seed sentinels.
			int nFill = nLength + nOffset;

			if (source.Filled >= nFill)
			{
				if (!source.GetAsDouble(out dHigh, nOffset))
				{
					dHigh = double.MinValue;
				}

				if (!source.GetAsDouble(out dLow, nOffset))
				{
					dLow = double.MaxValue;
				}

				nHighOffset = nOffset;
				nLowOffset = nOffset;
				nOffset++;
				double dValue;

				for (; nOffset < nFill; nOffset++)
				{
					if (source.GetAsDouble(out dValue, nOffset))
					{
						if (dHigh < dValue)
						{
							dHigh = dValue;
							nHighOffset = nOffset;
						}

						if (dLow > dValue)
						{
							dLow = dValue;
							nLowOffset = nOffset;
						}
					}
				}

				if (dHigh != double.MinValue && dLow != double.MaxValue)
				{
					return true;
				}
			}

			dHigh = double.NaN;
			nHighOffset = int.MinValue;
			dLow = double.NaN;
			nLowOffset = int.MinValue;

			return false;
		}

		public static bool HighestLowest(ref DoubleSeries high, ref DoubleSeries low, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			// If the high series cannot be sized, low is emptied too, so the two outputs never
			// disagree on length.
			if (!DoubleSeries.CheckLength(ref high, nDestFill))
			{
				if (low != null)
				{
					low.Filled = 0;
				}
				return false;
			}
			// The result of the low series' length check is not tested; low is sized to the same
			// row count as high.
			DoubleSeries.CheckLength(ref low, nDestFill);

			int i = 0;

			try
			{
				double dHigh, dLow;
				int nHighOffset, nLowOffset;

				for (; i < nDestFill; i++)
				{
					HighestLowest(out dHigh, out nHighOffset, out dLow, out nLowOffset, source, nLength, i);

					high[i] = dHigh;
					low[i] = dLow;
				}
			}
			catch
			{
			}
			finally
			{
				// Both outputs get the same count, including after an exception.
				high.Filled = i;
				low.Filled = i;
			}

			return (i > 0);
		}

		public static bool Lowest(out double dLow, out int nLowOffset, ISeries source, int nLength, int nOffset)
		{
			// Mirrors Highest. It seeds with double.MaxValue when the first element is unreadable,
			// keeps the earliest index among equal lows, and reports NaN and int.MinValue when no
			// value could be read.
			int nFill = nLength + nOffset;

			if (source.Filled >= nFill)
			{
				if (!source.GetAsDouble(out dLow, nOffset))
				{
					dLow = double.MaxValue;
				}

				nLowOffset = nOffset;
				nOffset++;
				double dValue;

				for (; nOffset < nFill; nOffset++)
				{
					if (source.GetAsDouble(out dValue, nOffset))
					{
						if (dLow > dValue)
						{
							dLow = dValue;
							nLowOffset = nOffset;
						}
					}
				}

				if (dLow != double.MaxValue)
				{
					return true;
				}
			}

			dLow = double.NaN;
			nLowOffset = int.MinValue;

			return false;
		}

		public static bool Lowest(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dLow;
				int nLowOffset;

				for (; i < nDestFill; i++)
				{
					// As with Highest, a failed window writes NaN into the row.
					Lowest(out dLow, out nLowOffset, source, nLength, i);

					dest[i] = dLow;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Bands

		public static bool BollingerBand(ref DoubleSeries dest, BollingerBandType type, ISeries source, int nLength, double dDeviations)
		{
			// Dispatches on the band kind; any other enum value throws InvalidType.
			switch (type)
			{
				case BollingerBandType.LowerBand:
					{
						return BollingerBandLower(ref dest, source, nLength, dDeviations);
					}
				case BollingerBandType.MiddleLine:
					{
						return BollingerBandMiddle(ref dest, source, nLength);
					}
				case BollingerBandType.UpperBand:
					{
						return BollingerBandUpper(ref dest, source, nLength, dDeviations);
					}
				default:
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
			}
		}

		public static bool BollingerBandLower(ref DoubleSeries dest, ISeries source, int nLength, double dDeviations)
		{
			// A NaN multiplier empties an existing destination before the throw, so a caller that
			// catches the exception does not see rows left from an earlier run.
			if (double.IsNaN(dDeviations))
			{
                if (dest != null)
                {
                    dest.Filled = 0;
                }
				throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
			}

			int nFill = source.Filled;
			// The output matches the rows of the moving statistics; 20 values with nLength 10 give
			// 11 rows.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			DoubleSeries sd = null;
			DoubleSeries mean = null;

			int i = 0;

			try
			{
				// StandardDeviation fills sd and mean together from the same MA window, so row i
				// of each lines up with row i of dest.
				StandardDeviation(ref sd, ref mean, source, nLength);
				double dSD;
				double dMean;

				for (; i < nDestFill; i++)
				{
					dSD = sd[i];
					dMean = mean[i];

					if (!double.IsNaN(dSD) && !double.IsNaN(dMean))
					{
						// The lower band is the mean minus dDeviations standard deviations; mean
						// 100, SD 2 and 2 deviations give 96.
						dest[i] = dMean - dDeviations * dSD;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				// Both temporary series are disposed whether the loop finished or stopped on an
				// exception.
				if (sd != null)
				{
					sd.Dispose();
				}

				if (mean != null)
				{
					mean.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool BollingerBandMiddle(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			DoubleSeries sd = null;
			DoubleSeries mean = null;

			int i = 0;

			try
			{
				StandardDeviation(ref sd, ref mean, source, nLength);
				
				for (; i < nDestFill; i++)
				{
					// The middle line is the moving mean that StandardDeviation returns as a
					// by-product; the SD series itself is only disposed.
					dest[i] = mean[i];
				}
			}
			catch
			{
			}
			finally
			{
				if (sd != null)
				{
					sd.Dispose();
				}

				if (mean != null)
				{
					mean.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool BollingerBandUpper(ref DoubleSeries dest, ISeries source, int nLength, double dDeviations)
		{
			if (double.IsNaN(dDeviations))
			{
                if (dest != null)
                {
                    dest.Filled = 0;
                }
				throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
			}

			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			DoubleSeries sd = null;
			DoubleSeries mean = null;

			int i = 0;

			try
			{
				// A failed deviation calculation returns at once here. The finally block still
				// disposes the temporaries and records zero rows.
				if (!StandardDeviation(ref sd, ref mean, source, nLength))
				{
					return false;
				}

				double dSD;
				double dMean;

				for (; i < nDestFill; i++)
				{
					dSD = sd[i];
					dMean = mean[i];

					if (!double.IsNaN(dSD) && !double.IsNaN(dMean))
					{
						// The upper band is the mean plus dDeviations standard deviations; mean
						// 100, SD 2 and 2 deviations give 104.
						dest[i] = dMean + dDeviations * dSD;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (sd != null)
				{
					sd.Dispose();
				}

				if (mean != null)
				{
					mean.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Directional Movement

		public static bool ADX(ref DoubleSeries dest, DoubleSeries dx, int nLength)
		{
			// ADX is the Wilder moving average of the DX series over nLength.
			return WilderMA(ref dest, dx, nLength);
		}

		public static bool ADX(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength, int nADXLength)
		{
			DoubleSeries dx = null;

			try
			{
				// Computes DX over nLength, then smooths it over nADXLength. The && stops at the
				// first failing step, and the temporary is disposed either way.
				return (DX(ref dx, close, high, low, nLength) && ADX(ref dest, dx, nADXLength));
			}
			finally
			{
				if (dx != null)
				{
					dx.Dispose();
				}
			}
		}

		public static bool ADXR(ref DoubleSeries dest, DoubleSeries adx, int nLength)
		{
			int nFill = adx.Filled;
			// Each row needs the value nLength rows further back, so the output is nLength rows
			// shorter than the input.
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dCurrent;
				double dPrevious;

				for (; i < nDestFill; i++)
				{
					dCurrent = adx[i];
					dPrevious = adx[i + nLength];

					if (!double.IsNaN(dCurrent) && !double.IsNaN(dPrevious))
					{
						// Averages the current ADX with the one nLength rows back; 30 and 20 give
						// 25.
						dest[i] = (dCurrent + dPrevious) * 0.5;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool ADXR(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength, int nADXLength, int nRatingLength)
		{
			DoubleSeries adx = null;

			try
			{
				// Chains DX, ADX and the rating step, each with its own length.
				return (ADX(ref adx, close, high, low, nLength, nADXLength) && ADXR(ref dest, adx, nRatingLength));
			}
			finally
			{
				if (adx != null)
				{
					adx.Dispose();
				}
			}
		}

		public static bool DM(ref DoubleSeries dest, DMType type, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength, int nADXLength, int nRatingLength)
		{
			// Selects one directional-movement output. nLength, nADXLength and nRatingLength are
			// used only by the kinds that need them, and an unknown kind throws InvalidType.
			switch (type)
			{
				case DMType.DMMinus:
					{
						return DMMinus(ref dest, close, high, low);
					}
				case DMType.DMPlus:
					{
						return DMPlus(ref dest, close, high, low);
					}
				case DMType.DIMinus:
					{
						return DIMinus(ref dest, close, high, low, nLength);
					}
				case DMType.DIPlus:
					{
						return DIPlus(ref dest, close, high, low, nLength);
					}
				case DMType.DX:
					{
						return DX(ref dest, close, high, low, nLength);
					}
				case DMType.ADX:
					{
						return ADX(ref dest, close, high, low, nLength, nADXLength);
					}
				case DMType.ADXR:
					{
						return ADXR(ref dest, close, high, low, nLength, nADXLength, nRatingLength);
					}
				default:
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
			}
		}

		public static bool DM(out double dDMPlus, out double dDMMinus, double dClose, double dHigh, double dLow, double dClose1, double dHigh1, double dLow1)
		{
			// All six inputs must be numbers; dClose and dClose1 take part only in this check. The
			// values with suffix 1 describe the bar being compared against.
			if (!double.IsNaN(dClose) && !double.IsNaN(dHigh) && !double.IsNaN(dLow) && !double.IsNaN(dClose1) && !double.IsNaN(dHigh1) && !double.IsNaN(dLow1))
			{
				if (dHigh > dHigh1)
				{
					// When the high rose and the low fell, only the larger move counts, and equal
					// moves cancel to zero. A high up 2 with a low down 1 gives plus 2 and minus
					// 0.
					if (dLow < dLow1)
					{
						double dHighDelta = dHigh - dHigh1;
						double dLowDelta = dLow1 - dLow;

						if (dHighDelta > dLowDelta)
						{
							dDMPlus = dHighDelta;
							dDMMinus = 0.0;
						}
						else if (dHighDelta < dLowDelta)
						{
							dDMPlus = 0.0;
							dDMMinus = dLowDelta;
						}
						else
						{
							dDMPlus = dDMMinus = 0.0;
						}
					}
					else
					{
						// A higher high without a lower low sets plus movement to the rise in the
						// high and minus movement to zero. A lower low alone gives the mirror
						// case, and neither gives two zeros.
						dDMPlus = dHigh - dHigh1;
						dDMMinus = 0.0;
					}
				}
				else if (dLow < dLow1)
				{
					dDMPlus = 0.0;
					dDMMinus = dLow1 - dLow;
				}
				else
				{
					dDMPlus = dDMMinus = 0.0;
				}

				return true;
			}

			dDMPlus = double.NaN;
			dDMMinus = double.NaN;

			return false;
		}

		public static bool DM(ref DoubleSeries dmPlus, ref DoubleSeries dmMinus, DoubleSeries close, DoubleSeries high, DoubleSeries low)
		{
			int nFill = Math.Min(Math.Min(close.Filled, high.Filled), low.Filled);
			// Each row compares bar i with bar i+1, so the output is one row shorter than the
			// shortest input.
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dmPlus, nDestFill))
			{
				if (dmMinus != null)
				{
					dmMinus.Filled = 0;
				}

				return false;
			}

			// Sized to match dmPlus; its own result is not checked.
			DoubleSeries.CheckLength(ref dmMinus, nDestFill);

			int i = 0;

			try
			{
				double dMinus;
				double dPlus;
				// The bar-i values are carried over from the previous iteration's reads at i+1, so
				// each bar is read from the series only once.
				double dClose = close[0];
				double dHigh = high[0];
				double dLow = low[0];
				double dClose1;
				double dHigh1;
				double dLow1;

				for (; i < nDestFill; i++)
				{
					dClose1 = close[i+1];
					dHigh1 = high[i+1];
					dLow1 = low[i+1];

					// The return value is ignored because NaN inputs already leave NaN in both
					// outputs, and those are written as they are.
					DM(out dPlus, out dMinus, dClose, dHigh, dLow, dClose1, dHigh1 , dLow1);

					dmPlus[i] = dPlus;
					dmMinus[i] = dMinus;

					dClose = dClose1;
					dHigh = dHigh1;
					dLow = dLow1;
				}
			}
			catch
			{
			}
			finally
			{
				dmPlus.Filled = i;
				dmMinus.Filled = i;
			}

			return (i > 0);
		}

		public static bool DMMinus(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low)
		{
			// Runs the paired DM computation and discards the plus side through a temporary that
			// is always disposed.
			DoubleSeries dmPlus = null;

			try
			{
				return DM(ref dmPlus, ref dest, close, high, low);
			}
			finally
			{
				if (dmPlus != null)
				{
					dmPlus.Dispose();
				}
			}
		}

		public static bool DMPlus(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low)
		{
			// Mirrors DMMinus, keeping the plus side and discarding the minus side.
			DoubleSeries dmMinus = null;

			try
			{
				return DM(ref dest, ref dmMinus, close, high, low);
			}
			finally
			{
				if (dmMinus != null)
				{
					dmMinus.Dispose();
				}
			}
		}

		public static bool DI(ref DoubleSeries diPlus, ref DoubleSeries diMinus, DoubleSeries dmPlus, DoubleSeries dmMinus, DoubleSeries trueRange, int nLength)
		{
			int nFill = Math.Min(Math.Min(dmPlus.Filled, dmMinus.Filled), trueRange.Filled);
			// Each output row needs nLength input rows, so 15 shared input rows with nLength 14
			// give 2 rows.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref diPlus, nDestFill))
			{
				if (diMinus != null)
				{
					diMinus.Filled = 0;
				}

				return false;
			}
			DoubleSeries.CheckLength(ref diMinus, nDestFill);

			// Smoothing runs from the oldest row toward index 0, starting from plain sums over the
			// oldest full window.
			int i = nDestFill - 1;
			double dPlusSum;
			double dMinusSum;
			double dTrueRangeSum;

			// Sum fails only when the window does not fit, and in that case both outputs are
			// emptied.
			if (!Sum(out dPlusSum, dmPlus, nLength, i) || !Sum(out dMinusSum, dmMinus, nLength, i) || !Sum(out dTrueRangeSum, trueRange, nLength, i))
			{
				if (diMinus != null)
				{
					diMinus.Filled = 0;
				}
				if (diPlus != null)
				{
					diPlus.Filled = 0;
				}
				return false;
			}

			double dPlusLast = dPlusSum;
			double dMinusLast = dMinusSum;
			double dTrueRangeLast = dTrueRangeSum;

			double dPlusCurrent;
			double dMinusCurrent;
			double dTrueRangeCurrent;
			// The inverse of nLength drives the Wilder update: each step keeps (n-1)/n of the
			// previous sum and adds the new value.
			double dMultiplier = PSMath.Inv(nLength);

			while (true)
			{
				if (!double.IsNaN(dPlusLast) && !double.IsNaN(dMinusLast) && !double.IsNaN(dTrueRangeLast))
				{
					// DI is 100 times the smoothed movement over the smoothed true range, so a
					// plus sum of 7 over a range sum of 35 gives 20. A zero range gives 0 instead
					// of a division.
					if (dTrueRangeLast != 0.0)
					{
						diPlus[i] = dPlusLast * 100.0 / dTrueRangeLast;
						diMinus[i] = dMinusLast * 100.0 / dTrueRangeLast;
					}
					else
					{
						diPlus[i] = 0.0;
						diMinus[i] = 0.0;
					}
				}
				else
				{
					diPlus[i] = double.NaN;
					diMinus[i] = double.NaN;
				}

				if (i == 0)
				{
					break;
				}
				i--;

				dPlusCurrent = dmPlus[i];
				dMinusCurrent = dmMinus[i];
				dTrueRangeCurrent = trueRange[i];

				if (!double.IsNaN(dPlusCurrent) && !double.IsNaN(dMinusCurrent) && !double.IsNaN(dTrueRangeCurrent))
				{
					// Wilder update: with nLength 14, a sum of 28 and a new value of 3 gives 28 -
					// 2 + 3 = 29.
					dPlusSum = dPlusSum - dPlusSum * dMultiplier + dPlusCurrent;
					dMinusSum = dMinusSum - dMinusSum * dMultiplier + dMinusCurrent;
					dTrueRangeSum = dTrueRangeSum - dTrueRangeSum * dMultiplier + dTrueRangeCurrent;

					dPlusLast = dPlusSum;
					dMinusLast = dMinusSum;
					dTrueRangeLast = dTrueRangeSum;
				}
				else
				{
					// Setting one running value to NaN is enough to make the next row NaN, because
					// the row test checks all three. The sums themselves stay unchanged, so the
					// next readable row continues from them.
					dPlusLast = double.NaN;
				}
			}

			// This method has no try block, so an accessor exception in the loop reaches the
			// caller instead of shortening the output.
			diPlus.Filled = nDestFill;
			diMinus.Filled = nDestFill;

			return (nDestFill > 0);
		}

		public static bool DIMinus(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength)
		{
			DoubleSeries trueRange = null;
			DoubleSeries dmMinus = null;
			DoubleSeries dmPlus = null;

			try
			{
				// DI writes its plus output into the dmPlus buffer while also reading dmPlus as
				// input. This relies on DI reading each row before it writes that row. Only the
				// minus output goes to dest.
				return (DM(ref dmPlus, ref dmMinus, close, high, low) && TrueRange(ref trueRange, close, high, low) && DI(ref dmPlus, ref dest, dmPlus, dmMinus, trueRange, nLength));
			}
			finally
			{
				if (trueRange != null)
				{
					trueRange.Dispose();
				}

				if (dmMinus != null)
				{
					dmMinus.Dispose();
				}

				if (dmPlus != null)
				{
					dmPlus.Dispose();
				}
			}
		}

		public static bool DIPlus(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength)
		{
			DoubleSeries trueRange = null;
			DoubleSeries dmMinus = null;
			DoubleSeries dmPlus = null;

			try
			{
				// Mirrors DIMinus: the minus output is written over the dmMinus buffer and then
				// discarded.
				return (DM(ref dmPlus, ref dmMinus, close, high, low) && TrueRange(ref trueRange, close, high, low) && DI(ref dest, ref dmMinus, dmPlus, dmMinus, trueRange, nLength));
			}
			finally
			{
				if (trueRange != null)
				{
					trueRange.Dispose();
				}

				if (dmMinus != null)
				{
					dmMinus.Dispose();
				}

				if (dmPlus != null)
				{
					dmPlus.Dispose();
				}
			}
		}

		public static bool DX(ref DoubleSeries dest, DoubleSeries diPlus, DoubleSeries diMinus)
		{
			// The output is one row shorter than the shorter DI input, so the row at the highest
			// index is not computed.
			int nFill = Math.Min(diPlus.Filled, diMinus.Filled);
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dMinus;
				double dPlus;

				for (; i < nDestFill; i++)
				{
					dPlus = diPlus[i];
					dMinus = diMinus[i];

					if (!double.IsNaN(dPlus) && !double.IsNaN(dMinus))
					{
						double dAbsSum = dPlus + dMinus;

						if (dAbsSum != 0)
						{
							// DX is 100 times the DI difference over the DI sum, so +DI 30 and -DI
							// 10 give 50. A zero sum gives 0.
							dPlus = (Math.Abs(dPlus - dMinus) * 100.0) / dAbsSum;
						}
						else
						{
							dPlus = 0;
						}
					}
					else
					{
						dPlus = double.NaN;
					}

					dest[i] = dPlus;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		// DI Plus and DI Minus
		public static bool DX(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength)
		{
			DoubleSeries trueRange = null;
			DoubleSeries diMinus = null;
			DoubleSeries diPlus = null;

			try
			{
				// DM results go into the buffers named diPlus and diMinus. DI then overwrites
				// those buffers in place with the directional indicators, and DX combines them;
				// true range is kept in its own temporary.
				return (DM(ref diPlus, ref diMinus, close, high, low) && TrueRange(ref trueRange, close, high, low) && DI(ref diPlus, ref diMinus, diPlus, diMinus, trueRange, nLength) && DX(ref dest, diPlus, diMinus));
			}
			finally
			{
				if (trueRange != null)
				{
					trueRange.Dispose();
				}

				if (diMinus != null)
				{
					diMinus.Dispose();
				}

				if (diPlus != null)
				{
					diPlus.Dispose();
				}
			}
		}

		#endregion //================================================================================

		#region Ease Of Movement

		public static bool EMV(ref DoubleSeries dest, EaseOfMovementType type, DoubleSeries high, DoubleSeries low, ISeries volume, double dVolumeScale)
		{
			// Chooses one ease-of-movement component; MidpointMove uses neither volume nor
			// dVolumeScale.
			switch (type)
			{
				case EaseOfMovementType.BoxRatio:
					{
						return EMVBoxRatio(ref dest, high, low, volume, dVolumeScale);
					}
				case EaseOfMovementType.MidpointMove:
					{
						return EMVMidpointMove(ref dest, high, low);
					}
				case EaseOfMovementType.Value:
					{
						return EMVValue(ref dest, high, low, volume, dVolumeScale);
					}
				default:
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
			}
		}

		public static bool EMVBoxRatio(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low, ISeries volume, double dVolumeScale)
		{
			int nFill = Math.Min(Math.Min(high.Filled, low.Filled), volume.Filled);
			// The box ratio is computed row by row, so its length is the shortest of the three
			// inputs.
			int nDestFill = nFill;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dResult;
				double dHigh;
				double dLow;
				double dHighLowDiff;
				double dVolume;

				for (; i < nDestFill; i++)
				{
					dHigh = high[i];
					dLow = low[i];

					if (!double.IsNaN(dHigh) && !double.IsNaN(dLow))
					{
						dHighLowDiff = dHigh - dLow;

						if (dHighLowDiff != 0)
						{
							if (volume.GetAsDouble(out dVolume, i))
							{
								// Divides scaled volume by the bar's range: volume 2000, scale
								// 1000 and range 2 give 1. A zero range writes 0 without reading
								// volume.
								dResult = dVolume / dVolumeScale / dHighLowDiff;
							}
							else
							{
								dResult = double.NaN;
							}
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool EMVMidpointMove(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low)
		{
			int nFill = Math.Min(high.Filled, low.Filled);
			// Compares bar i with bar i+1, so the output is one row shorter than the shorter
			// input.
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dResult;
				double dPrevHigh;
				double dPrevLow;
				double dHigh;
				double dLow;

				for (; i < nDestFill; i++)
				{
					dPrevHigh = high[i];
					dPrevLow = low[i];
					dHigh = high[i+1];
					dLow = low[i+1];

					if (!double.IsNaN(dPrevHigh) && !double.IsNaN(dPrevLow) && !double.IsNaN(dHigh) && !double.IsNaN(dLow))
					{
						// Takes the midpoint of bar i minus the midpoint of bar i+1; high 12 and
						// low 10 against high 11 and low 9 give 11 - 10 = 1.
						dResult = ((dPrevHigh + dPrevLow) / 2.0) - ((dHigh + dLow) / 2.0);
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool EMVValue(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low, ISeries volume, double dVolumeScale)
		{
			// Adding 1 to volume.Filled lets volume have one row fewer than high and low, because
			// volume is read only at index i while prices are also read at i+1.
			int nFill = Math.Min(Math.Min(high.Filled, low.Filled), volume.Filled+1);
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dResult;
				double dVolume;
				double dPrevHigh;
				double dPrevLow;
				double dHigh;
				double dLow;
				double dHighLowDiff;
				double dMidpointMove;

				for (; i < nDestFill; i++)
				{
					dPrevHigh = high[i];
					dPrevLow = low[i];

					if (!double.IsNaN(dPrevHigh) && !double.IsNaN(dPrevLow))
					{
						dHighLowDiff = dPrevHigh - dPrevLow;

						if (dHighLowDiff != 0)
						{
							if (volume.GetAsDouble(out dVolume, i))
							{
								dHigh = high[i+1];
								dLow = low[i+1];

								if (!double.IsNaN(dHigh) && !double.IsNaN(dLow))
								{
									// Combines the other two components by dividing the midpoint
									// move by the box ratio. With the numbers above, a move of 1
									// over a ratio of 1 gives 1; a zero range at bar i writes 0.
									dResult = dVolume / dVolumeScale / dHighLowDiff;
									dMidpointMove = ((dPrevHigh + dPrevLow) / 2.0) - ((dHigh + dLow) / 2.0);
									dResult = dMidpointMove / dResult;
								}
								else
								{
									dResult = double.NaN;
								}
							}
							else
							{
								dResult = double.NaN;
							}
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion //================================================================================

		#region Momentum

		public static bool Acceleration(ref DoubleSeries dest, ISeries source, int nLength)
		{
			// Each row reads values at i, i+nLength and i+2*nLength, so 2*nLength rows are lost
			// from the end.
			int nTemp = nLength * 2;
			int nFill = source.Filled;
			int nDestFill = nFill - nTemp;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;
			
			try
			{
				double dCurrent, dPrevious, dBefore, dResult;
				double dLengthInverse = 1.0 / nLength;

				for (; i < nDestFill; i++)
				{
					if (source.GetAsDouble(out dCurrent, i) && source.GetAsDouble(out dPrevious, i + nLength) && source.GetAsDouble(out dBefore, i + nTemp))
					{
						double dVelocity = (dCurrent - dPrevious) * dLengthInverse;
						double dVelocityBefore = (dPrevious - dBefore) * dLengthInverse;

						// Subtracts the velocity one length back from the current velocity and
						// divides by nLength. With nLength 2 and values 10, 8, 4, the velocities
						// are 1 and 2, giving -0.5.
						dResult = (dVelocity - dVelocityBefore) * dLengthInverse;
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool CMO(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;

			// Needs more values than nLength; otherwise an existing destination is emptied.
			if (nFill <= nLength)
			{
				if (dest != null)
				{
					dest.Filled = 0;
				}
				return false;
			}

			int i = 0;
			DoubleSeries negChange = null;
			DoubleSeries posChange = null;

			try
			{
				// Builds per-bar up moves and down moves first, then replaces each with its moving
				// sum over nLength.
				if (!PositiveChange(ref posChange, source) || !NegativeChange(ref negChange, source))
				{
					return false;
				}

				if (!MovingSum(ref posChange, posChange, nLength) || !MovingSum(ref negChange, negChange, nLength))
				{
					return false;
				}

				// The output length follows the shorter of the two summed series, not the source.
				int nDestFill = Math.Min(posChange.Filled, negChange.Filled);

				if (!DoubleSeries.CheckLength(ref dest, nDestFill))
				{
					return false;
				}

				double dResult, dTemp, dSumPlusMinus;
				double dPos;

				for (; i < nDestFill; i++)
				{
					dPos = posChange[i];
					dTemp = negChange[i];

					if (!double.IsNaN(dPos) && !double.IsNaN(dTemp))
					{
						dSumPlusMinus = dPos + dTemp;

						if (dSumPlusMinus != 0)
						{
							// CMO is 100 times (up - down) over (up + down), so sums 6 and 2 give
							// 50. A window with no movement, where both sums are 0, gives 0.
							dResult = ((dPos - dTemp) * 100.0) / dSumPlusMinus;
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				if (negChange != null)
				{
					negChange.Dispose();
				}

				if (posChange != null)
				{
					posChange.Dispose();
				}

				// dest can still be null here if an early return happened before its length check,
				// which is why it is tested.
				if (dest != null)
				{
					dest.Filled = i;
				}
			}

			return (i > 0);
		}

		public static bool Momentum(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// Each row reads i+nLength, so the output is nLength rows shorter than the source.
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;
			
			try
			{
				double dLast, dBefore, dResult;

				for (; i < nDestFill; i++)
				{
					if (source.GetAsDouble(out dLast, i) && source.GetAsDouble(out dBefore, i + nLength))
					{
						// The value at i minus the value nLength rows further back; 105 and 100
						// give 5.
						dResult = dLast - dBefore;
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool Oscillator(ref DoubleSeries dest, ISeries a, ISeries b)
		{
			int nFill = Math.Min(a.Filled, b.Filled);
			// Percent difference of a from b, row by row, over the rows both share.
			int nDestFill = nFill;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dResult, dBase, dChange;

				for (; i < nDestFill; i++)
				{
					if (b.GetAsDouble(out dBase, i))
					{
						if (dBase != 0)
						{
							if (a.GetAsDouble(out dChange, i))
							{
								// An a of 105 against a base of 100 gives 5. A zero base gives 0
								// and skips reading a.
								dResult = ((dChange - dBase) * 100.0) / dBase;
							}
							else
							{
								dResult = double.NaN;
							}
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool PercentROC(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dLast, dBefore, dResult;

				for (; i < nDestFill; i++)
				{
					if (source.GetAsDouble(out dLast, i) && source.GetAsDouble(out dBefore, i + nLength))
					{
						if (dBefore != 0)
						{
							// Percent change against the value nLength rows back: 110 over 100
							// gives 10. A zero base writes 0.
							dResult = ((dLast - dBefore) * 100.0) / dBefore;
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool ROC(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dLast, dBefore, dResult;

				for (; i < nDestFill; i++)
				{
					if (source.GetAsDouble(out dLast, i) && source.GetAsDouble(out dBefore, i + nLength))
					{
						if (dBefore != 0)
						{
							// Gives the ratio as a percent, not the change: 110 over 100 gives
							// 110, so an unchanged value gives 100 where PercentROC gives 0.
							dResult = (dLast * 100.0) / dBefore;
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool RS(ref DoubleSeries dest, ISeries source, int nLength)
		{
			DoubleSeries numerator = null;
			DoubleSeries denominator = null;
			DoubleSeries positiveChange = null;
			DoubleSeries positiveChangeMA = null;

			try
			{
				// The series named numerator receives the down moves and, once averaged into
				// denominator, becomes the divisor. The result is the average up move over the
				// average down move, row by row.
				if (!PositiveChange(ref positiveChange, source) || !NegativeChange(ref numerator, source))
				{
					return false;
				}

				if (!MA(ref positiveChangeMA, positiveChange, nLength) || !MA(ref denominator, numerator, nLength))
				{
					return false;
				}

				return Divide(ref dest, positiveChangeMA, denominator);
			}
			finally
			{
				if (numerator != null)
				{
					numerator.Dispose();
				}

				if (denominator != null)
				{
					denominator.Dispose();
				}

				if (positiveChange != null)
				{
					positiveChange.Dispose();
				}

				if (positiveChangeMA != null)
				{
					positiveChangeMA.Dispose();
				}
			}
		}

		public static bool RSI(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int i = 0;
			DoubleSeries rs = null;

			try
			{
				// All length handling is left to RS, and the output has as many rows as RS
				// produced.
				if (!RS(ref rs, source, nLength))
				{
					return false;
				}

				int nFill = rs.Filled;
				int nDestFill = nFill;

				if (!DoubleSeries.CheckLength(ref dest, nDestFill))
				{
					return false;
				}

				double dResult, dRS;

				for (; i < nDestFill; i++)
				{
					dRS = rs[i];

					if (!double.IsNaN(dRS))
					{
						if (dRS != -1)
						{
							// Computes RSI as 100 - 100/(1+RS), so RS 1 gives 50 and RS 3 gives
							// 75. An RS of -1 would divide by zero and writes 0 instead.
							dResult = 100.0 - (100.0 / (1.0 + dRS));
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				if (rs != null)
				{
					rs.Dispose();
				}

				if (dest != null)
				{
					dest.Filled = i;
				}
			}

			return (i > 0);
		}

		public static bool Velocity(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dLast, dBefore;
				double dLengthInverse = 1.0 / nLength;

				for (; i < nDestFill; i++)
				{
					double dResult;

					if (source.GetAsDouble(out dLast, i) && source.GetAsDouble(out dBefore, i + nLength))
					{
						// Average change per bar over nLength: 110 and 100 with nLength 5 give 2.
						dResult = (dLast - dBefore) * dLengthInverse;
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion //================================================================================

		#region Oscillators

		public static bool Stochastic(ref DoubleSeries dest, StochasticType type, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength, int nSmoothingLength)
		{
			// Dispatches on the stochastic kind; nSmoothingLength matters only for the slow kinds.
			switch (type)
			{
				case StochasticType.FastK:
					{
						return StochasticFastK(ref dest, close, high, low, nLength);
					}
				case StochasticType.SlowD:
					{
						return StochasticSlowD(ref dest, close, high, low, nLength, nSmoothingLength);
					}
				case StochasticType.SlowK:
					{
						return StochasticSlowK(ref dest, close, high, low, nLength, nSmoothingLength);
					}
				default:
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
			}
		}

		public static bool StochasticFastK(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength)
		{
			int nCloseFill = close.Filled;
			int nHighLowFill = Math.Min(high.Filled, low.Filled);
			int nHighLowDestFill = nHighLowFill - nLength + 1;

			// Fails when no window fits the high and low series, or when close has fewer rows than
			// there are windows. Close is read at the same row index i as each window's start.
			if (nCloseFill < 1 || nCloseFill < nHighLowDestFill || nHighLowDestFill < 1)
			{
				if (dest != null)
				{
					dest.Filled = 0;
				}
				return false;
			}

			// The result of the length check is not tested; the guard above already requires at
			// least one row.
			DoubleSeries.CheckLength(ref dest, nHighLowDestFill);

			int i = 0;

			try
			{
				double dResult, dClose, dHigh, dLow, dRange;
				int nOffsetHighLowest, nOffsetLowHighest;

				for (; i < nHighLowDestFill; i++)
				{
					dClose = close[i];
					// A row needs a readable close, a high window and a low window; the offset
					// outputs are not used.
					if (!double.IsNaN(dClose) && Highest(out dHigh, out nOffsetHighLowest, high, nLength, i) && Lowest(out dLow, out nOffsetLowHighest, low, nLength, i))
					{
						dRange = dHigh - dLow;
						if (dRange > 0)
						{
							// Places the close within the window range as a percent: high 20, low
							// 10 and close 15 give 50. A zero or negative range writes NaN.
							dResult = ((dClose - dLow) * 100.0) / dRange;
						}
						else
						{
							dResult = double.NaN;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool StochasticSlowD(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength, int nSmoothingLength)
		{
			DoubleSeries fastK = null;

			try
			{
				// Slow D is the moving average of Slow K over the same smoothing length, so it is
				// two averaging steps away from Fast K.
				return (StochasticSlowK(ref fastK, close, high, low, nLength, nSmoothingLength) && MA(ref dest, fastK, nSmoothingLength));
			}
			finally
			{
				if (fastK != null)
				{
					fastK.Dispose();
				}
			}
		}

		public static bool StochasticSlowK(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength, int nSmoothingLength)
		{
			DoubleSeries fastK = null;

			try
			{
				// Slow K is the nSmoothingLength moving average of Fast K.
				return (StochasticFastK(ref fastK, close, high, low, nLength) && MA(ref dest, fastK, nSmoothingLength));
			}
			finally
			{
				if (fastK != null)
				{
					fastK.Dispose();
				}
			}
		}

		public static bool WilliamsR(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength)
		{
			int nCloseFill = close.Filled;
			int nHighLowFill = Math.Min(high.Filled, low.Filled);
			int nHighLowDestFill = nHighLowFill - nLength + 1; 
			
			if (nCloseFill < 1 || nCloseFill < nHighLowDestFill || nHighLowDestFill < 1)
			{
				if (dest != null)
				{
					dest.Filled = 0;
				}

				return false;
			}

			DoubleSeries.CheckLength(ref dest, nHighLowDestFill);

			int i = 0;

			try
			{
				double dResult, dClose, dHigh, dLow, dRange;
				int nOffsetHighLowest, nOffsetLowHighest;

				for (; i < nHighLowDestFill; i++)
				{
					dClose = close[i];
					if (!double.IsNaN(dClose) && Highest(out dHigh, out nOffsetHighLowest, high, nLength, i) && Lowest(out dLow, out nOffsetLowHighest, low, nLength, i))
					{
						dRange = dHigh - dLow;
						if (dRange > 0)
						{
							// With high 20, low 10 and close 17, this gives 100 - 30 = 70. A zero
							// or negative range writes NaN.
							dResult = 100.0 - (((dHigh - dClose) * 100.0) / dRange);
						}
						else
						{
							dResult = double.NaN;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion //================================================================================

		#region Overlays

		public static bool Average(out double dAverage, ISeries source, int nLength, int nOffset)
		{
			int nFill = nLength + nOffset;

			// The window i..i+nLength-1 must lie inside the filled part. Unreadable elements are
			// skipped, and the mean is taken over the values that were read.
			if (source.Filled >= nFill)
			{
				double dTotal = 0.0;
				double dValue;
				int nCount = 0;

				for (; nOffset < nFill; nOffset++)
				{
					if (source.GetAsDouble(out dValue, nOffset))
					{
						dTotal += dValue;
						nCount++;
					}
				}

				if (nCount > 0)
				{
					dAverage = dTotal / nCount;
				}
				else
				{
					// When nothing in the window was readable, the result is 0 (the empty total)
					// and the call still reports success.
					dAverage = dTotal;
				}

				return true;
			}

			dAverage = double.NaN;

			return false;
		}

		public static bool Sum(out double dSum, ISeries source, int nLength, int nOffset)
		{
			dSum = 0.0;

			int nFill = nLength + nOffset;

			// Skips unreadable elements, so a window that fits but holds nothing readable sums to
			// 0 and still returns true. dSum is 0 even on failure.
			if (source.Filled >= nFill)
			{
				double dValue;

				for (; nOffset < nFill; nOffset++)
				{
					if (source.GetAsDouble(out dValue, nOffset))
					{
						dSum = dSum + dValue;
					}
				}

				return true;
			}

			return false;
		}

		public static bool CompositeMA(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close, DoubleSeries volume, int nLength)
		{
			// Uses the rows that all five inputs share. The output has nFill - nLength + 1 rows,
			// one per window position.
			int nFill = Math.Min(Math.Min(Math.Min(Math.Min(close.Filled, high.Filled), low.Filled), open.Filled), volume.Filled);
			int nDestFill = nFill - nLength;
			int nOutFill = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				// i is still 0 here, so this checks the full first window. When fewer rows exist
				// the method returns false, and finally records zero rows.
				int nBarOffset = nLength + i;
				if (nFill < nBarOffset)
				{
					return false;
				}

				double dMAHLOC = 0.0;
				double dMFIValue = 0.0;
				double dMAMFI = 0.0;
				double dHigh, dLow, dOpen, dClose;
				double dTemp = 0.0;
				double dVolume;
				int nMAMfiCount = 0;
				int nOhlc4Count = 0;
				int j;
				
				// Seed it before out loop
				for (j = 0; j < nBarOffset; j++)
				{
					// Seeds running totals over the first window from bars whose five values are
					// all readable. Each bar adds four prices to dMAHLOC, its close minus open
					// (MFI's out value) to dMAMFI, and MFI's volume-weighted return to dTemp.
					if (close.GetAsDouble(out dClose, j) && high.GetAsDouble(out dHigh, j) && low.GetAsDouble(out dLow, j) && open.GetAsDouble(out dOpen, j) && volume.GetAsDouble(out dVolume, j))
					{
						dMAHLOC += dClose + dHigh + dLow + dOpen;
						nOhlc4Count += 4;
						dTemp += MFI(out dMFIValue, dOpen, dLow, dHigh, dClose, dVolume);
						dMAMFI += dMFIValue;
						nMAMfiCount++;
					}
				}

				while (true)
				{
					double dMA;

					if (nOhlc4Count > 0 && nMAMfiCount > 0)
					{
						// The average of every price counted, four per bar.
						dMA = dMAHLOC / nOhlc4Count;

						// The MFI adjustment needs a nonzero last close-minus-open, total
						// close-minus-open and total weighted flow. It then adds the mean
						// close-minus-open with its sign forced to match dTemp, so a mean of 0.5
						// with a negative dTemp adds -0.5.
						if (dMFIValue != 0 && dMAMFI != 0 && dTemp != 0)
						{
							double dMFI = dMAMFI / nMAMfiCount;
							if (dTemp < 0)
							{
								if (dMFI >= 0)
								{
									dMFI = -dMFI;
								}
							}
							else if (dMFI < 0)
							{
								dMFI = -dMFI;
							}

							dMA += dMFI;
						}
						
						dest[i] = dMA;
					}
					else
					{
						dest[i] = double.NaN;
					}

					// Stops after writing row nDestFill, the last window position; the i++ after
					// the loop turns that index into a row count.
					if (i >= nDestFill)
					{
						break;
					}

					// Slides the window one bar: the bar at i leaves and the bar at i+nLength
					// enters. A bar is removed only if all five of its values are readable, which
					// matches how it was added.
					if (close.GetAsDouble(out dClose, i) && high.GetAsDouble(out dHigh, i) && low.GetAsDouble(out dLow, i) && open.GetAsDouble(out dOpen, i) && volume.GetAsDouble(out dVolume, i))
					{
						// No need to check for NaN, because underlying HLC values all already succeeded
						dMAHLOC -= dClose + dHigh + dLow + dOpen;
						nOhlc4Count -= 4;

						dTemp -= MFI(out dMFIValue, dOpen, dLow, dHigh, dClose, dVolume);
						dMAMFI -= dMFIValue;
						nMAMfiCount--;
					}

					if (close.GetAsDouble(out dClose, i + nLength) && high.GetAsDouble(out dHigh, i + nLength) && low.GetAsDouble(out dLow, i + nLength) && open.GetAsDouble(out dOpen, i + nLength) && volume.GetAsDouble(out dVolume, i + nLength))
					{
						dMAHLOC += dClose + dHigh + dLow + dOpen;
						nOhlc4Count += 4;

						dTemp += MFI(out dMFIValue, dOpen, dLow, dHigh, dClose, dVolume);
						dMAMFI += dMFIValue;
						nMAMfiCount++;
					}

					i++;
				}

				i++;
			}
			catch
			{
			}
			finally
			{

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool CompositeMAHigh(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close, DoubleSeries volume, int nLength)
		{
			return CompositeMA(ref dest, open, high, low, close, volume, nLength);
		}

		public static bool CompositeMALow(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close, DoubleSeries volume, int nLength)
		{
			return CompositeMA(ref dest, open, high, low, close, volume, nLength);
		}

		private static double MFI(out double dResult, double dOpen, double dLow, double dHigh, double dClose, double dVolume)
		{
			// The out value is close minus open, and the return value scales it by volume over the
			// bar's range. Open 10, close 11, high 12, low 9 and volume 300 give an out value of 1
			// and a return of 100. An unchanged close returns 0 without dividing.
			dResult = dClose - dOpen;	// Use this as a temp

			if (dResult == 0.0)
			{
				return 0.0;
			}

			double dHighLowDiff = dHigh - dLow;
			double dVolumeDiff = dResult / dHighLowDiff;
			return dVolume * dVolumeDiff;
		}

		public static bool DEMA(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;

			// Needs at least nLength values, and returns before touching dest when there are
			// fewer.
			if (nFill < nLength)
			{
				return false;
			}

			DoubleSeries ma = null;
			DoubleSeries ema = null;
			int nMAFill = 0;
			int i = 0;

			try
			{
				// Takes the EMA of the source, then the EMA of that EMA over the same length. The
				// second is nLength-1 rows shorter, so its fill bounds the output.
				if (!EMA(ref ma, source, nLength) || !EMA(ref ema, ma, nLength))
				{
					return false;
				}

				nMAFill = ema.Filled;

				if (nMAFill < 1)
				{
					return false;
				}

				DoubleSeries.CheckLength(ref dest, nMAFill);
				double dMA, dEMA;

				for (; i < nMAFill; i++)
				{
					dMA = ma[i];
					dEMA = ema[i];

					if (!double.IsNaN(dMA) && !double.IsNaN(dEMA))
					{
						// DEMA is 2*EMA minus the EMA of the EMA, so 10 and 9 give 11.
						dest[i] = 2.0 * dMA - dEMA;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (ma != null)
				{
					ma.Dispose();
				}

				if (ema != null)
				{
					ema.Dispose();
				}

				if (dest != null)
				{
					dest.Filled = i;
				}
			}

			return (i > 0);
		}

		public static bool EMA(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// One row per full window: 10 values with nLength 3 give 8 rows.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			// Starts at the oldest row, whose window reaches the last filled value, and moves
			// toward index 0.
			int nIndex = nDestFill - 1;

			double dAverage;
			// The seed is the plain average of that oldest window.
			if (!Average(out dAverage, source, nLength, nIndex))
			{
                if (dest != null)
                {
                    dest.Filled = 0;
                }
				return false;
			}

			// The smoothing factor is 2/(nLength+1). nLength 3 gives 0.5, so a previous EMA of 10
			// and a value of 14 give 12.
			double dEMACoefficient = GetEMACoefficient(nLength);
			double dEMACoefficient1 = 1.0 - dEMACoefficient;

			double dResult = dAverage;
			double dValue = 0;

			while (true)
			{
				dest[nIndex] = dResult;
				if (nIndex == 0)
				{
					break;
				}

				nIndex--;
				if (source.GetAsDouble(out dValue, nIndex))
				{
					dAverage = (dValue * dEMACoefficient) + (dAverage * dEMACoefficient1);
					dResult = dAverage;
				}
				else
				{
					// An unreadable value writes NaN for that row but keeps the running average,
					// so the next readable value continues from it.
					dResult = double.NaN;
				}
			}

			// Filled is set only after the whole walk. There is no try block, so an accessor
			// exception reaches the caller.
			dest.Filled = nDestFill;

			return true;
		}

		public static bool TEMA(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;

			// Too few values empties an existing destination before the method fails.
			if (nFill < nLength)
			{
                if (dest != null)
                {
                    dest.Filled = 0;
                }
				return false;
			}

			DoubleSeries singleEMA = null;
			DoubleSeries doubleEMA = null;
			DoubleSeries tripleEMA = null;
			int nEMAFill = 0;
			int i = 0;

			try
			{
				// Three nested EMAs of equal length. Each is nLength-1 rows shorter than its
				// input, so the triple EMA's fill bounds the output.
				if (!EMA(ref singleEMA, source, nLength) || !EMA(ref doubleEMA, singleEMA, nLength) || !EMA(ref tripleEMA, doubleEMA, nLength))
				{
					return false;
				}

				nEMAFill = tripleEMA.Filled;
				if (nEMAFill < 1)
				{
					return false;
				}

				DoubleSeries.CheckLength(ref dest, nEMAFill);
				double dSingle, dDouble, dTriple;

				for (; i < nEMAFill; i++)
				{
					dSingle = singleEMA[i];
					dDouble = doubleEMA[i];
					dTriple = tripleEMA[i];

					if (!double.IsNaN(dSingle) && !double.IsNaN(dDouble) && !double.IsNaN(dTriple))
					{
						// TEMA is 3*e1 - 3*e2 + e3, so 10, 9 and 8.5 give 11.5.
						dest[i] = 3.0 * dSingle - 3.0 * dDouble + dTriple;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (singleEMA != null)
				{
					singleEMA.Dispose();
				}

				if (doubleEMA != null)
				{
					doubleEMA.Dispose();
				}

				if (tripleEMA != null)
				{
					tripleEMA.Dispose();
				}

				if (dest != null)
				{
					dest.Filled = i;
				}
			}

			return (i > 0);
		}

		public static bool MACD(ref DoubleSeries dest, MACDType type, ISeries source, int nFastLength, int nSlowLength, int nSignalLength)
		{
			// Dispatches on the MACD component; nSignalLength is ignored for the plain value.
			switch (type)
			{
				case MACDType.Histogram:
					{
						return MACDHistogram(ref dest, source, nFastLength, nSlowLength, nSignalLength);
					}
				case MACDType.SignalLine:
					{
						return MACDSignal(ref dest, source, nFastLength, nSlowLength, nSignalLength);
					}
				case MACDType.Value:
					{
						return MACDValue(ref dest, source, nFastLength, nSlowLength);
					}
				default:
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
			}
		}

		public static bool MACDHistogram(ref DoubleSeries dest, ISeries source, int nFastLength, int nSlowLength, int nSignalLength)
		{
			DoubleSeries macd = null;
			DoubleSeries signal = null;

			try
			{
				// The histogram is the MACD value minus its signal line. Subtract pairs rows by
				// index, and row 0 is the newest in both series.
				return (MACDValue(ref macd, source, nFastLength, nSlowLength) && EMA(ref signal, macd, nSignalLength) && Subtract(ref dest, macd, signal));
			}
			finally
			{
				if (macd != null)
				{
					macd.Dispose();
				}

				if (signal != null)
				{
					signal.Dispose();
				}
			}
		}

		public static bool MACDSignal(ref DoubleSeries dest, ISeries source, int nFastLength, int nSlowLength, int nSignalLength)
		{
			DoubleSeries macd = null;

			try
			{
				// The signal line is the nSignalLength EMA of the MACD value.
				return (MACDValue(ref macd, source, nFastLength, nSlowLength) && EMA(ref dest, macd, nSignalLength));
			}
			finally
			{
				if (macd != null)
				{
					macd.Dispose();
				}
			}
		}

		public static bool MACDValue(ref DoubleSeries dest, ISeries source, int nFastLength, int nSlowLength)
		{
			// The longer of the two lengths must fit in the source, whichever argument holds it.
			int nMaxLength = Math.Max(nFastLength, nSlowLength);
			int nFill = source.Filled;

			if (nFill < nMaxLength)
			{
				return false;
			}

			DoubleSeries fast = null;
			DoubleSeries slow = null;

			try
			{
				// The MACD value is the fast EMA minus the slow EMA.
				return (EMA(ref fast, source, nFastLength) && EMA(ref slow, source, nSlowLength) && Subtract(ref dest, fast, slow));
			}
			finally
			{
				if (fast != null)
				{
					fast.Dispose();
				}

				if (slow != null)
				{
					slow.Dispose();
				}
			}
		}

		public static bool KAMA(ref DoubleSeries dest, ISeries source, int nLength, int nFastLength, int nSlowLength)
		{
			int nFill = source.Filled;
			// The output has nFill - nLength rows; each row's window spans nLength+1 values, so
			// the change over nLength bars can be measured.
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int nIdx = nDestFill - 1;
			double dMA;

			// Seeded at the oldest row with the plain average of the nLength values starting
			// there.
			if (!Average(out dMA, source, nLength, nIdx))
			{
				return false;
			}

			// Fast and slow smoothing constants follow the EMA rule, so lengths 2 and 30 give 2/3
			// and 2/31.
			double dEMAFast = GetEMACoefficient(nFastLength);
			double dEMASlow = GetEMACoefficient(nSlowLength);
			dest[nIdx] = dMA;

			double dABS;
			double dPrev;
			double dCurrent;
			double dReference;
			double dSum;
			int nFrom = nIdx;
			int nTo = nFrom + nLength;
			// Builds the initial volatility as the sum of absolute one-bar changes between indexes
			// nIdx and nIdx+nLength, skipping any pair with an unreadable value.
			bool bResult1 = source.GetAsDouble(out dCurrent, nFrom);
			bool bResult2;
			dSum = 0;

			while (nFrom < nTo)
			{
				nFrom++;
				bResult2 = bResult1;
				dPrev = dCurrent;
				bResult1 = source.GetAsDouble(out dCurrent, nFrom);
				if (bResult2 && bResult1)
				{
					dSum += Math.Abs(dPrev - dCurrent);
				}
			}

			// Walks toward index 0. At each row, dPrev holds the value at the new row and dCurrent
			// the value one row older.
			bResult2 = source.GetAsDouble(out dPrev, nIdx);
			while (nIdx != 0)
			{
				nIdx--;
				bResult1 = bResult2;
				dCurrent = dPrev;
				bResult2 = source.GetAsDouble(out dPrev, nIdx);
				if (bResult2 == false || bResult1 == false)
				{
					dest[nIdx] = double.NaN;
				}
				else
				{
					double dMin, dMax;
					int nOffset = nIdx + nLength;

					if (source.GetAsDouble(out dMin, nOffset) && source.GetAsDouble(out dMax, nOffset + 1))
					{
						// Moves the volatility window by one bar. It drops the change at the old
						// end, between nOffset and nOffset+1, and adds the change between the new
						// row and the next.
						dSum -= Math.Abs(dMin - dMax);
						dSum += Math.Abs(dPrev - dCurrent);
						// The efficiency ratio is the net move over nLength bars divided by the
						// summed one-bar moves. It is 0 when there was no movement at all.
						dABS = Math.Abs(dPrev - dMin);

						if (dSum != 0)
						{
							dReference = dABS / dSum;
						}
						else
						{
							dReference = 0;
						}

						// Scales the ratio between the slow and fast constants, then squares it.
						// Ratio 1 with lengths 2 and 30 gives (2/3)^2, about 0.444; ratio 0 gives
						// (2/31)^2, about 0.0042.
						dReference = dReference * (dEMAFast - dEMASlow) + dEMASlow;
						dReference = PSMath.Square(dReference);

						// Moves the average toward the current value by that fraction: average
						// 100, value 110 and factor 0.444 give about 104.44.
						dMA += dReference * (dPrev - dMA);
						dest[nIdx] = dMA;
					}
					else
					{
						dest[nIdx] = double.NaN;
					}
				}
			}

			dest.Filled = nDestFill;

			return (nDestFill > 0);
		}

		public static bool MA(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// Rows run from 0 to nDestFill inclusive, so the output has nFill - nLength + 1 rows.
			int nDestFill = nFill - nLength;
			int nDestFill1 = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill1))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dSum = 0;
				double dValue;
				int nCount = 0;

				// Seeds a running sum and count with the readable values of the first window.
				for (int j = 0; j < nLength; j++)
				{
					if (source.GetAsDouble(out dValue, j))
					{
						dSum += dValue;
						nCount++;
					}
				}

				while (true)
				{
					if (nCount > 0)
					{
						// The mean of the values actually read: values 1, 2, 3, 4 with nLength 2
						// give 1.5, 2.5, 3.5.
						dest[i] = dSum / nCount;
					}
					else
					{
						dest[i] = double.NaN;
					}

					// Breaks after writing the last window position; the i++ below the loop turns
					// that index into a row count.
					if (i >= nDestFill)
					{
						break;
					}

					// Subtract
					if (source.GetAsDouble(out dValue, i))
					{
						dSum -= dValue;
						nCount--;
					}

					// Add
					if (source.GetAsDouble(out dValue, i + nLength))
					{
						// The entering value is at i+nLength. Pairing each change to the sum with
						// a change to the count keeps the divisor equal to the number of readable
						// values in the window.
						dSum += dValue;
						nCount++;
					}

					i++;
				}

				i++;
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool SWMA(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// One row per full window of nLength values.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dDivisor = 0.0;
				double dResult = 0.0;
				// The base angle is pi/(nLength+1). For nLength 3 the weights are sin 45°, sin 90°
				// and sin 135°, about 0.707, 1 and 0.707, summing to about 2.414.
				double dBase = PSMath.Radians(180.0 / (nLength + 1));

				for (; i < nDestFill; i++)
				{
					double dMultiplier = 1.0;
					double dThis;
					double dValue;
					dDivisor = 0.0;
					dResult = 0.0;

					int nOffsetTo = i + nLength;
					for (int j = i; j < nOffsetTo; j++)
					{
						if (source.GetAsDouble(out dValue, j))
						{
							// Weights advance only for readable values, so a missing value moves
							// the values after it onto earlier weights instead of leaving a gap.
							dThis = Math.Sin(dMultiplier * dBase);
							dMultiplier++;

							dDivisor += dThis;
							dResult += dThis * dValue;
						}
					}

					if (dDivisor != 0)
					{
						// Writes the weighted mean. A window with no readable value leaves the
						// divisor at 0 and writes NaN.
						dest[i] = dResult / dDivisor;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool WilderMA(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// Same layout as EMA: one row per full window, seeded at the oldest row.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int nIndex = nDestFill - 1;

			double dAverage;
			if (!Average(out dAverage, source, nLength, nIndex))
			{
                if (dest != null)
                {
                    dest.Filled = 0;
                }
				return false;
			}

			// Wilder smoothing computes new = (old*(n-1) + value)/n. With nLength 3, an average of
			// 10 and a value of 16 give 12, the same as an EMA with factor 1/n.
			double dMultiplierLess1 = nLength - 1;
			double dMultiplierInverse = PSMath.Inv(nLength);

			double dResult = dAverage;
			double dValue = 0;

			while (true)
			{
				dest[nIndex] = dResult;
				if (nIndex == 0)
				{
					break;
				}

				nIndex--;
				if (source.GetAsDouble(out dValue, nIndex))
				{
					dAverage = ((dAverage * dMultiplierLess1) + dValue) * dMultiplierInverse;
					dResult = dAverage;
				}
				else
				{
					// A missing value writes NaN but keeps the running average for the next row.
					dResult = double.NaN;
				}
			}

			dest.Filled = nDestFill;

			return (nDestFill > 0);
		}

		public static bool WilderSum(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// Same walk as WilderMA, but on running sums seeded with the plain sum of the oldest
			// window.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int nIndex = nDestFill - 1;

			double dSum;
			if (!Sum(out dSum, source, nLength, nIndex))
			{
                if (dest != null)
                {
                    dest.Filled = 0;
                }
				return false;
			}

			double dMultiplierInverse = PSMath.Inv(nLength);
			double dResult = dSum;
			double dValue;

			while (true)
			{
				dest[nIndex] = dResult;
				if (nIndex == 0)
				{
					break;
				}
				nIndex--;

				if (source.GetAsDouble(out dValue, nIndex))
				{
					// Keeps (n-1)/n of the sum and adds the new value: nLength 14, a sum of 28 and
					// a value of 3 give 29. DI applies the same update to its sums.
					dSum = dSum - dSum * dMultiplierInverse + dValue;
					dResult = dSum;
				}
				else
				{
					dResult = double.NaN;
				}
				dest[nIndex] = dSum;
			}

			dest.Filled = nDestFill;

			return (nDestFill > 0);
		}

		#endregion //================================================================================

		#region Patterns

		public static bool CrossesDown(ref BoolSeries dest, DoubleSeries a, DoubleSeries b, int nLength)
		{
			// Each crossing, direction, gap and bar-shape test passes its inputs and a PSMath
			// operation to PSMath.Synchronize, which builds the output. The rule for each pattern
			// lives in those PSMath members.
			return PSMath.Synchronize(ref dest, a, b, nLength, PSMath.CrossBelow);
		}

		public static bool CrossesOver(ref DoubleSeries dest, DoubleSeries a, DoubleSeries b, int nLength)
		{
			return PSMath.Synchronize(ref dest, a, b, nLength, PSMath.Cross);
		}

		public static bool CrossesUp(ref BoolSeries dest, DoubleSeries a, DoubleSeries b, int nLength)
		{
			return PSMath.Synchronize(ref dest, a, b, nLength, PSMath.CrossAbove);
		}

		public static bool Direction(ref DoubleSeries dest, DoubleSeries a, int nLength)
		{
			return PSMath.Synchronize(ref dest, a, nLength, PSMath.Split);
		}

		public static bool GapDown(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.GapDown);
		}

		public static bool Gap(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.Gap);
		}

		public static bool GapUp(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.GapUp);
		}

		public static bool HHHEL(ref BoolSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.IsGreater);
		}

		public static bool HHHL(ref BoolSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.IsStrictGreater);
		}

		public static bool InsideBar(ref BoolSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.IsInside);
		}

		public static bool LEHLL(ref BoolSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.IsLess);
		}

		public static bool LHLL(ref BoolSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.IsStrictLess);
		}

		public static bool OutsideBar(ref BoolSeries dest, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, high, low, PSMath.IsOutside);
		}

		public static bool ClosingReversal(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close)
		{
			return PSMath.Synchronize(ref dest, open, high, low, close, PSMath.ConvergeC);
		}

		public static bool HookReversal(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close)
		{
			return PSMath.Synchronize(ref dest, open, high, low, close, PSMath.ConvergeE);
		}

		public static bool IslandReversal(ref DoubleSeries dest, DoubleSeries high, DoubleSeries low, int nLength)
		{
			// Each row looks at bar i and bar i+1, and two rows are dropped from the end.
			int nDestFill = Math.Min(high.Filled, low.Filled) - 2;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dResult, dLast3High, dLast3Low, dLast2High, dLast2Low, dLast1High, dLast1Low;
				double dPivotHigh, dPivotLow;
				// The newer bar's values carry over from the previous iteration, so each pass
				// reads only bar i+1.
				double dCurrentHigh = high[0];
				double dCurrentLow = low[0];
				int nBarOffset;
				for (; i < nDestFill; i++)
				{
					dLast1High = dCurrentHigh;
					dCurrentHigh = high[i + 1];

					dLast1Low  = dCurrentLow;
					dCurrentLow = low[i + 1];

					if (!double.IsNaN(dLast1High) && !double.IsNaN(dCurrentHigh) && !double.IsNaN(dLast1Low) && !double.IsNaN(dCurrentLow))
					{
						// A low at bar i above the high at bar i+1 is a gap between them and
						// scores positive. A high below the next-older low scores negative, and no
						// gap scores 0.
						if (dLast1Low > dCurrentHigh)
						{
							dResult = 1.0;

							dPivotHigh = dCurrentHigh;
							dPivotLow = dLast1Low;
							dLast2High = dPivotHigh;
							dLast2Low = dPivotLow;
							nBarOffset = i + nLength;

							// The scan below is capped at the output length, so it never reaches
							// past the rows being written.
							if (nBarOffset > nDestFill)
							{
								nBarOffset = nDestFill;
							}

							int k;
							for (k = i; k < nBarOffset; k++)
							{
								dLast3High = dLast2High;
								dLast2High = high[k];

								dLast3Low = dLast2Low;
								dLast2Low = low[k];

								if (!double.IsNaN(dLast3High) && !double.IsNaN(dLast2Low) && dLast3High < dLast2Low && dLast3High < dPivotLow && dLast2Low > dPivotHigh)
								{
									break;
								}

								dResult++;
							}

							// If the scan reaches its cap without meeting its break condition, the
							// score is reset to 0.
							if (k == nBarOffset)
							{
								dResult = 0.0;
							}
						}
						else if (dLast1High < dCurrentLow)
						{
							dResult = -1.0;

							dPivotHigh = dLast1High;
							dPivotLow = dCurrentLow;
							dLast2High = dPivotHigh;
							dLast2Low = dPivotLow;
							nBarOffset = i + nLength;

							if (nBarOffset > nDestFill)
							{
								nBarOffset = nDestFill;
							}
							int k;
							for (k = i; k < nBarOffset; k++)
							{
								dLast3High = dLast2High;
								dLast2High = high[k];

								dLast3Low = dLast2Low;
								dLast2Low = low[k];

								if (!double.IsNaN(dLast2High) && !double.IsNaN(dLast3Low) && dLast3Low > dLast2High && dLast3Low > dPivotLow && dLast2High < dPivotHigh)
								{
									break;
								}

								dResult--;
							}

							if (k == nBarOffset)
							{
								dResult = 0.0;
							}
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						// Any unreadable value among the four compared gives NaN.
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool KeyReversal(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close)
		{
			return PSMath.Synchronize(ref dest, open, high, low, close, PSMath.KeyReversal);
		}

		public static bool OpenCloseReversal(ref DoubleSeries dest, DoubleSeries open, DoubleSeries high, DoubleSeries low, DoubleSeries close)
		{
			return PSMath.Synchronize(ref dest, open, high, low, close, PSMath.Converge);
		}

		public static bool PivotReversal(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low)
		{
			return PSMath.Synchronize(ref dest, close, high, low, PSMath.TrendBreak);
		}

		public static bool Threshold(ref DoubleSeries dest, DoubleSeries a, DoubleSeries uppers, DoubleSeries lowers)
		{
			// Works row by row over the rows all three inputs share. PSMath.Band produces the
			// value when all three are numbers; otherwise the row is NaN.
			int nFill = Math.Min(Math.Min(a.Filled, uppers.Filled), lowers.Filled);

			if (!DoubleSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA, dLower, dUpper;

				for (; i < nFill; i++)
				{
					dA = a[i];
					dLower = lowers[i];
					dUpper = uppers[i];

					if (!double.IsNaN(dA) && !double.IsNaN(dLower) && !double.IsNaN(dUpper))
					{
						dest[i] = PSMath.Band(dA, dUpper, dLower);
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Range

		public static bool ATR(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low, int nLength)
		{
			// Computes true range first, then a Wilder average over nLength written back into the
			// same series. This works because WilderMA reads each row before overwriting it.
			return (TrueRange(ref dest, close, high, low) && WilderMA(ref dest, dest, nLength));
		}

		public static bool TrueHigh(out double dTrueHigh, double dClose, double dHigh)
		{
			if (!double.IsNaN(dClose) && !double.IsNaN(dHigh))
			{
				// The larger of the close and the high: close 105 and high 103 give 105.
				dTrueHigh = Math.Max(dClose, dHigh);
				return true;
			}

			dTrueHigh = double.NaN;
			return false;
		}

		public static bool TrueHigh(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high)
		{
			int nFill = Math.Min(close.Filled, high.Filled);
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dTrueHigh;
				for (; i < nDestFill; i++)
				{
					// Pairs the high of bar i with the close of bar i+1, so the output is one row
					// shorter. An unreadable pair leaves NaN from the scalar overload.
					TrueHigh(out dTrueHigh, close[i + 1], high[i]);

					dest[i] = dTrueHigh;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool TrueHighLow(ref DoubleSeries trueHigh, ref DoubleSeries trueLow, DoubleSeries close, DoubleSeries high, DoubleSeries low)
		{
			int nFill = Math.Min(Math.Min(close.Filled, high.Filled), low.Filled);
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref trueHigh, nDestFill))
			{
				// A failed check on the high side also empties the low side, so both outputs stay
				// the same length.
				if (trueLow != null)
				{
					trueLow.Filled = 0;
				}

				return false;
			}

			DoubleSeries.CheckLength(ref trueLow, nDestFill);
			int i = 0;

			try
			{
				double dClose;
				double dTrueHigh;
				double dTrueLow;

				for (; i < nDestFill; i++)
				{
					dClose = close[i + 1];

					// Both extremes use the close of bar i+1, and any NaN writes NaN to both
					// outputs.
					if (!double.IsNaN(dClose) && TrueHigh(out dTrueHigh, dClose, high[i]) && TrueLow(out dTrueLow, dClose, low[i]))
					{
						trueHigh[i] = dTrueHigh;
						trueLow[i] = dTrueLow;
					}
					else
					{
						trueHigh[i] = double.NaN;
                        trueLow[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				trueHigh.Filled = i;
				trueLow.Filled = i;
			}

			return (i > 0);
		}

		public static bool TrueLow(out double dTrueLow, double dClose, double dLow)
		{
			if (!double.IsNaN(dClose) && !double.IsNaN(dLow))
			{
				// The smaller of the close and the low: close 95 and low 97 give 95.
				dTrueLow = Math.Min(dClose, dLow);
				return true;
			}

			dTrueLow = double.NaN;
			return false;
		}

		public static bool TrueLow(ref DoubleSeries dest, DoubleSeries close, DoubleSeries low)
		{
			int nFill = Math.Min(close.Filled, low.Filled);
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double trueLow;

				for (; i < nDestFill; i++)
				{
					// Same pairing as TrueHigh: the low of bar i with the close of bar i+1.
					TrueLow(out trueLow, close[i + 1], low[i]);

					dest[i] = trueLow;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool TrueRange(out double dTrueRange, double dClose, double dHigh, double dLow)
		{
			if (!double.IsNaN(dClose) && !double.IsNaN(dHigh) && !double.IsNaN(dLow))
			{
				// Stretches the range to include the close: close 100, high 104 and low 98 give 6,
				// while close 110 gives 12.
				dTrueRange = Math.Max(dClose, dHigh) - Math.Min(dClose, dLow);
				return true;
			}

			dTrueRange = double.NaN;
			return false;
		}

		public static bool TrueRange(ref DoubleSeries dest, DoubleSeries close, DoubleSeries high, DoubleSeries low)
		{
			int nFill = Math.Min(close.Filled, high.Filled);
			nFill = Math.Min(nFill, low.Filled);
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dTrueRange;

				for (; i < nDestFill; i++)
				{
					// Uses the close from bar i+1 with the high and low of bar i. Rows with a NaN
					// get NaN from the scalar overload.
					TrueRange(out dTrueRange, close[i + 1], high[i], low[i]);
					dest[i] = dTrueRange;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Relationships

		public static bool AveragePrice(out double dPrice, double dClose, double dHigh, double dLow, double dOpen)
		{
			if (!double.IsNaN(dClose) && !double.IsNaN(dHigh) && !double.IsNaN(dLow) && !double.IsNaN(dOpen))
			{
				// The mean of the four prices; any NaN input gives NaN and false.
				dPrice = (dClose + dHigh + dLow + dOpen) / 4.0;
				return true;
			}

			dPrice = double.NaN;
			return false;
		}

		public static bool MedianPrice(out double dPrice, double dHigh, double dLow)
		{
			if (!double.IsNaN(dHigh) && !double.IsNaN(dLow))
			{
				// The midpoint of the high and low: 12 and 8 give 10.
				dPrice = (dHigh + dLow) / 2.0;
				return true;
			}

			dPrice = double.NaN;
			return false;
		}

		public static bool PriceRange(out double dRange, double dHigh, double dLow)
		{
			if (!double.IsNaN(dHigh) && !double.IsNaN(dLow))
			{
				dRange = dHigh - dLow;
				return true;
			}

			dRange = double.NaN;
			return false;
		}

		public static bool TypicalPrice(out double dPrice, double dClose, double dHigh, double dLow)
		{
			if (!double.IsNaN(dClose) && !double.IsNaN(dHigh) && !double.IsNaN(dLow))
			{
				// The mean of the close, high and low.
				dPrice = (dClose + dHigh + dLow) / 3.0;
				return true;
			}

			dPrice = double.NaN;
			return false;
		}

		public static bool WeightedClose(out double dWeighted, double dClose, double dHigh, double dLow)
		{
			if (!double.IsNaN(dClose) && !double.IsNaN(dHigh) && !double.IsNaN(dLow))
			{
				// The close is counted twice: close 11, high 12 and low 8 give 10.5.
				dWeighted = (dClose + dClose + dHigh + dLow) / 4.0;
				return true;
			}

			dWeighted = double.NaN;
			return false;
		}

		#endregion

		#region Summation

		public static bool BarsSinceTrue(ref IntSeries dest, BoolSeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!IntSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				int nTo;
				int j;

				for (; i < nDestFill; i++)
				{
					// Scans window i..i+nLength-1 for the first true. False at i and i+1 with true
					// at i+2 gives 2; no true gives BadOffset.
					nTo = nLength + i;

					for(j = i; j < nTo; j++)
					{
						if (source[j])
						{
							break;
						}
					}

					if (j < nTo)
					{
						dest[i] = j - i;
					}
					else
					{
						dest[i] = BadOffset;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool BarsWhileTrue(ref IntSeries dest, BoolSeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!IntSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				int nTo;
				int nCount;
				int j;

				for (; i < nDestFill; i++)
				{
					nTo = nLength + i;
					nCount = 0;

					// Counts the unbroken run of trues starting at row i, capped at nLength; true,
					// true, false gives 2.
					for (j = i; j < nTo; j++)
					{
						if (!source[j])
						{
							break;
						}
						nCount++;
					}

					dest[i] = nCount;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool DailyFirst(ref ISeries dest, IBars bars, int nDateOffset, ISeries source, int nDaysBack)
		{
			// Each daily join hands a selection rule (first, highest, last or lowest) to
			// BarJoiner.Join, which does the grouping and selection. The overloads differ only in
			// whether dates come from bars with nDateOffset or from a DateTimeSeries.
			return BarJoiner.Join(ref dest, bars, nDateOffset, source, nDaysBack, BarJoiner.SelectFirst);
		}

		public static bool DailyFirst(ref ISeries dest, DateTimeSeries dateTime, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, dateTime, source, nDaysBack, BarJoiner.SelectFirst);
		}

		public static bool DailyHigh(ref ISeries dest, IBars bars, int nDateOffset, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, bars, nDateOffset, source, nDaysBack, BarJoiner.SelectHighest);
		}

		public static bool DailyHigh(ref ISeries dest, DateTimeSeries dateTime, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, dateTime, source, nDaysBack, BarJoiner.SelectHighest);
		}

		public static bool DailyLast(ref ISeries dest, IBars bars, int nDateOffset, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, bars, nDateOffset, source, nDaysBack, BarJoiner.SelectLast);
		}

		public static bool DailyLast(ref ISeries dest, DateTimeSeries dateTime, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, dateTime, source, nDaysBack, BarJoiner.SelectLast);
		}

		public static bool DailyLow(ref ISeries dest, IBars bars, int nDateOffset, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, bars, nDateOffset, source, nDaysBack, BarJoiner.SelectLowest);
		}

		public static bool DailyLow(ref ISeries dest, DateTimeSeries dateTime, ISeries source, int nDaysBack)
		{
			return BarJoiner.Join(ref dest, dateTime, source, nDaysBack, BarJoiner.SelectLowest);
		}

		public static bool MovingSum(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			// Same sliding layout as MA but without a count, so the output has nFill - nLength + 1
			// rows.
			int nDestFill = nFill - nLength;
			int nDestFill1 = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill1))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dSum;

				// Seeds the sum with the first window; unreadable values add nothing.
				if (!Sum(out dSum, source, nLength, 0))
				{
					return false;
				}

				double dValue;

				while (true)
				{
					dest[i] = dSum;

					if (i >= nDestFill)
					{
						break;
					}

					// Subtract
					if (source.GetAsDouble(out dValue, i))
					{
						// Unreadable values are neither added nor removed, so they drop out of the
						// sum. 1, 2, 3, 4 with nLength 2 give 3, 5, 7.
						dSum -= dValue;
					}

					// Add
					if (source.GetAsDouble(out dValue, i + nLength))
					{
						dSum += dValue;
					}

					i++;
				}

				// Turns the last written index into a row count.
				i++;
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool NegativeChange(ref DoubleSeries dest, ISeries source)
		{
			int nFill = source.Filled;
			// Compares each value with the next-older one, so the output is one row shorter.
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				bool bResult1;
				bool bResult2;
				double dResult;

				double dPrevious;
				bResult1 = source.GetAsDouble(out dPrevious, i);

				double dCurrent;
				for (; i < nDestFill; i++)
				{
					bResult2 = source.GetAsDouble(out dCurrent, i + 1);

					if (bResult1 && bResult2 != false)
					{
						// Records how far the value at i is below the value at i+1, or 0
						// otherwise: 8 after 10 gives 2, and 12 after 10 gives 0.
						if (dPrevious < dCurrent)
						{
							dResult = dCurrent - dPrevious;
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					bResult1 = bResult2;
					// The read at i+1 becomes the next row's comparison value, so each element is
					// read once.
					dPrevious = dCurrent;
					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool Offset(ref ISeries dest, ISeries source, int nMoveOffset)
		{
			int nFill = source.Filled;

			if (nFill < 1)
			{
				return false;
			}

			int nLength;

			// Because dest is sized with the source's own concrete type, copied elements keep that
			// type.
			Type t = source.GetType();

			if (nMoveOffset >= 0)
			{
				// Forward data move
				nLength = nFill - nMoveOffset;

				// A non-negative offset drops the first nMoveOffset rows. An offset of 2 on 10
				// values gives 8, with dest[0] taken from source[2].
				if (!Series.CheckLength(ref dest, t, nLength))
				{
					return false;
				}

				dest.Copy(0, source, nMoveOffset, nLength);
			}
			else
			{
				// Backward data move
				nMoveOffset = Math.Abs(nMoveOffset);
				nLength = nFill + nMoveOffset;

				if (!Series.CheckLength(ref dest, t, nLength))
				{
					return false;
				}

				// A negative offset pushes data to higher indexes. An offset of -2 on 10 values
				// gives 12 rows, with rows 0 and 1 cleared and dest[2] holding source[0].
				dest.ClearRange(0, nMoveOffset);
				dest.Copy(nMoveOffset, source, 0, nFill);
			}

			dest.Filled = nLength;

			return true;
		}

		public static bool PositiveChange(ref DoubleSeries dest, ISeries source)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				bool bResult1;
				bool bResult2;
				double dResult;

				double dPrevious;
				bResult1 = source.GetAsDouble(out dPrevious, i);

				double dCurrent;
				for (; i < nDestFill; i++)
				{
					bResult2 = source.GetAsDouble(out dCurrent, i + 1);

					if (bResult1 && bResult2 != false)
					{
						// Mirrors NegativeChange: records how far the value at i exceeds the value
						// at i+1, or 0 otherwise, so 12 after 10 gives 2.
						if (dPrevious > dCurrent)
						{
							dResult = dPrevious - dCurrent;
						}
						else
						{
							dResult = 0.0;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					bResult1 = bResult2;
					dPrevious = dCurrent;
					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool TrueBars(ref IntSeries dest, BoolSeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!IntSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				int nTo;
				int nCount;
				int j;

				for (; i < nDestFill; i++)
				{
					nTo = nLength + i;
					nCount = 0;
					// Counts every true in window i..i+nLength-1, not just a leading run; true,
					// false, true gives 2.
					for(j = i; j < nTo; j++)
					{
						if (source[j])
						{
							nCount++;
						}
					}

					dest[i] = nCount;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}
		
		public static bool ValueChange(ref DoubleSeries dest, BoolSeries condition, ISeries source, int nLength)
		{
			int nFill = Math.Min(condition.Filled, source.Filled);
			// One row per window of nLength over the rows that condition and source share.
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dResult;
				double dBase1;
				double dBase2;
				int nMax2;
				int nAvailable;
				int nMax;
				while (i < nDestFill)
				{
					// Searches for the first true condition in i..i+nLength-2; the last row of the
					// window is not searched.
					nMax2 = i + (nLength - 1);
					for (nAvailable = i; nAvailable < nMax2; nAvailable++)
					{
						if (condition[nAvailable])
						{
							break;
						}
					}

					if (nAvailable < nMax2)
					{
						bool bResult = source.GetAsDouble(out dBase1, nAvailable);
						// Rows from i up to the true row, clamped to the last output row, are all
						// filled in this pass and i moves past them, so the outer loop resumes
						// after the true row.
						nMax = nAvailable;

						if (nMax >= nDestFill)
						{
							nMax = nDestFill - 1;
						}

						if (!bResult)
						{
							for (; i <= nMax; i++)
							{
								dest[i] = double.NaN;
							}
						}
						else
						{
							for (; i <= nMax; i++)
							{
								if (source.GetAsDouble(out dBase2, i))
								{
									// Each filled row gets its value minus the value at the true
									// row. Values 7, 5, 4 with the condition true at the third row
									// give 3, 1, 0.
									dResult = dBase2 - dBase1;
								}
								else
								{
									dResult = double.NaN;
								}

								dest[i] = dResult;
							}
						}
					}
					else
					{
						// With no true condition, this single row gets NaN and the search restarts
						// one row later.
						dest[i] = double.NaN;
						i++;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool ValueDifference(ref DoubleSeries dest, BoolSeries startCondition, ISeries startSource, BoolSeries endCondition, ISeries endSource, int nLength)
		{
			int nFill = PSMath.Min(startCondition.Filled, startSource.Filled, endCondition.Filled, endSource.Filled);
			// Each row reads endCondition at i+1, so nLength rows are dropped.
			int nDestFill = nFill - nLength;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				bool bPrevious;
				// bCurrent carries endCondition over from the previous pass. A row fires when
				// endCondition is true at i and false at i+1.
				bool bCurrent = endCondition[0];
				bool bResult1 = false;
				double dEndSource;
				double dResult;
				double dValue = double.NaN;

				int nBarOffset;
				int nEndSeriesOffset;
				int nBarsAgo = 0;

				for (; i < nDestFill; i++)
				{
					bPrevious = bCurrent;
					bCurrent = endCondition[i + 1];

					if (bPrevious && !bCurrent)
					{
						// The start value found earlier is reused while its row is still ahead of
						// i. Only when i reaches that row is a new search made over i..i+nLength-1
						// for the first true start condition.
						if (nBarsAgo <= i)
						{
							nBarOffset = nLength + i;

							for (nEndSeriesOffset = i; nEndSeriesOffset < nBarOffset; nEndSeriesOffset++)
							{
								if (startCondition[nEndSeriesOffset])
								{
									break;
								}
							}

							if (nEndSeriesOffset < nBarOffset)
							{
								nBarsAgo = nEndSeriesOffset;
								bResult1 = startSource.GetAsDouble(out dValue, nBarsAgo);
							}
							else
							{
								bResult1 = false;
							}
						}

						if (bResult1)
						{
							if (endSource.GetAsDouble(out dEndSource, i))
							{
								// The result is the end value at i minus the cached start value;
								// rows where the end condition did not just turn true are NaN.
								dResult = dEndSource - dValue;
							}
							else
							{
								dResult = double.NaN;
							}
						}
						else
						{
							dResult = double.NaN;
						}
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool ValueUpDown(ref DoubleSeries dest, DoubleSeries source, int nLength)
		{
			int nFill = source.Filled;

			if (!DoubleSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dSummation = 0;
				double dLast;
				int nTo;
				// nMax is the exclusive end of the search window i..i+nLength-1. It advances with
				// i, capped at nFill.
				int nMax = Math.Min(i + nLength, nFill);
				int nBarsAgo = nFill;

				for (; i < nFill; i++)
				{
					// A new search runs when nothing is cached or when i has passed the row where
					// the cached value was found.
					if (nBarsAgo == nFill || i > nBarsAgo)
					{
						dSummation = 0;
						nBarsAgo = nFill;

						for (nTo = i; nTo < nMax; nTo++)
						{
							dLast = source[nTo];

							// The first readable nonzero value in the window is held and written
							// to every row up to and including the row it came from. Values 0, 0,
							// 5, 3 with nLength 3 give 5, 5, 5, 3; a window with no such value
							// writes 0.
							if (!double.IsNaN(dLast) && dLast != 0)
							{
								dSummation = dLast;
								nBarsAgo = nTo;
								break;
							}
						}
					}

					dest[i] = dSummation;
					if (nMax < nFill)
					{
						nMax++;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool ValueWhenTrue(ref ISeries dest, BoolSeries condition, ISeries source, int nLength)
		{
			int nFill = Math.Min(condition.Filled, source.Filled);
			int nDestFill = nFill - nLength + 1;

			// The output uses the source's concrete type, so copied elements keep that type.
			if (!Series.CheckLength(ref dest, source.GetType(), nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				int nBarOffset;
				int nBreakBarOffset;

				for (; i < nDestFill; i++)
				{
					nBarOffset = nLength + i;
					// Finds the first true condition in window i..i+nLength-1 and copies the
					// source element at that row. With no true, the row is cleared through
					// dest.Clear.
					for (nBreakBarOffset = i; nBreakBarOffset < nBarOffset; nBreakBarOffset++)
					{
						if (condition[nBreakBarOffset])
						{
							break;
						}
					}

					if (nBreakBarOffset < nBarOffset)
					{
						dest.Copy(i, source, nBreakBarOffset, 1);
					}
					else
					{
						dest.Clear(i);
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Variational

		public static bool LinearRegression(ref DoubleSeries dest, LinearRegressionType type, ISeries source, int nLength)
		{
			// Dispatches on the regression output; any other enum value throws InvalidType.
			switch (type)
			{
				case LinearRegressionType.Intercept:
					{
						return LinearRegressionIntercept(ref dest, source, nLength);
					}
				case LinearRegressionType.Slope:
					{
						return LinearRegressionSlope(ref dest, source, nLength);
					}
				case LinearRegressionType.Value:
					{
						return LinearRegressionValue(ref dest, source, nLength);
					}
				default:
					{
                        throw new PSSDKException(PSSDKExceptionCode.InvalidType);
					}
			}
		}

		public static bool LinearRegressionIntercept(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;
			// Rows run from 0 to nDestFill, one per window of nLength.
			int nOutFill = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dIntercept;
				double dA, dB;
				double dXSum;
				double dValue;
				double dTemp;
				double dYSum;
				double dYXSum;
				double dXXSum;
				int nCount;

				for (; i < nOutFill; i++)
				{
					dXSum = 0;
					dYSum = 0;
					dYXSum = 0;
					dXXSum = 0;
					nCount = 0;

					// x takes the values 1, 2, 3 and so on over the readable values in order from
					// index i, so a missing value leaves no gap in x. Because x grows toward older
					// rows, a series that rises over time gets a negative slope.
					for (int j = i; j < i + nLength; j++)
					{
						if (source.GetAsDouble(out dValue, j))
						{
							nCount++;
							dTemp = nCount;

							dXSum += dTemp;
							dYXSum += dValue * dTemp;
							dYSum += dValue;
							dXXSum += dTemp * dTemp;
						}
					}

					if (nCount > 0)
					{
						double dCount = nCount;
						// The least-squares denominator is n*Σx² - (Σx)². It is 0 when only one
						// value is readable, and the row is then NaN.
						dA = dCount * dXXSum - dXSum * dXSum;

						if (dA != 0)
						{
							dB = dCount * dYXSum - dXSum * dYSum;
							double dSlope = dB / dA;
							// The intercept is the fitted value at x = 0. Values 10, 8, 6 give Σx
							// 6, Σy 24, Σxy 44 and Σx² 14, so the slope is -2 and the intercept
							// 12.
							dIntercept = (dYSum - dSlope * dXSum) / dCount;

							dest [i] = dIntercept;
						}
						else
						{
							dest[i] = double.NaN;
						}
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool LinearRegressionSlope(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;
			int nOutFill = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dSlope;
				double dA, dB;
				double dXSum;
				double dValue;
				double dTemp;
				double dYSum;
				double dYXSum;
				double dXXSum;
				int nCount;

				for (; i < nOutFill; i++)
				{
					dXSum = 0;
					dYSum = 0;
					dYXSum = 0;
					dXXSum = 0;
					nCount = 0;

					for (int j = i; j < i + nLength; j++)
					{
						if (source.GetAsDouble(out dValue, j))
						{
							nCount++;
							dTemp = nCount;

							dXSum += dTemp;
							dYXSum += dValue * dTemp;
							dYSum += dValue;
							dXXSum += dTemp * dTemp;
						}
					}

					if (nCount > 0)
					{
						double dCount = nCount;
						dA = dCount * dXXSum - dXSum * dXSum;

						if (dA != 0)
						{
							dB = dCount * dYXSum - dXSum * dYSum;
							// Uses the same least-squares sums as the intercept; values 10, 8, 6
							// give a slope of -2.
							dSlope = dB / dA;

							dest [i] = dSlope;
						}
						else
						{
							dest[i] = double.NaN;
						}
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool LinearRegressionValue(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;
			int nOutFill = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA, dB;
				double dXSum;
				double dValue;
				double dTemp;
				double dYSum;
				double dYXSum;
				double dXXSum;
				double dIntercept;
				int nCount;

				for (; i < nOutFill; i++)
				{
					dXSum = 0;
					dYSum = 0;
					dYXSum = 0;
					dXXSum = 0;
					nCount = 0;

					for (int j = i; j < i + nLength; j++)
					{
						if (source.GetAsDouble(out dValue, j))
						{
							nCount++;
							dTemp = nCount;

							dXSum += dTemp;
							dYXSum += dValue * dTemp;
							dYSum += dValue;
							dXXSum += dTemp * dTemp;
						}
					}

					if (nCount > 0)
					{
						double dCount = nCount;
						dA = dCount * dXXSum - dXSum * dXSum;

						if (dA != 0)
						{
							dB = dCount * dYXSum - dXSum * dYSum;
							double dSlope = dB / dA;
							dIntercept = (dYSum - dSlope * dXSum) / dCount;

							// Slope plus intercept is the fitted line at x = 1, which is row i
							// itself; for 10, 8, 6 that is 10.
							dest [i] = dSlope + dIntercept;
						}
						else
						{
							dest[i] = double.NaN;
						}
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Volatility

		public static bool Correlation(ref DoubleSeries dest, ISeries source, ISeries source2, int nLength)
		{
			DoubleSeries covariance = null;
			DoubleSeries divisor = null;
			DoubleSeries divisor2 = null;
			DoubleSeries mean = null;

			try
			{
				// Correlation is covariance over the product of the two standard deviations. The
				// mean series is shared scratch space that the second StandardDeviation
				// overwrites, and the product is written back into divisor.
				return (Covariance(ref covariance, source, source2, nLength) && StandardDeviation(ref divisor, ref mean, source, nLength) && StandardDeviation(ref divisor2, ref mean, source2, nLength) && Multiply(ref divisor, divisor, divisor2) && Divide(ref dest, covariance, divisor));
			}
			finally
			{
				if (covariance != null)
				{
					covariance.Dispose();
				}

				if (divisor != null)
				{
					divisor.Dispose();
				}

				if (divisor2 != null)
				{
					divisor2.Dispose();
				}

				if (mean != null)
				{
					mean.Dispose();
				}
			}
		}

		public static bool Covariance(ref DoubleSeries dest, ISeries source, ISeries source2, int nLength)
		{
			DoubleSeries meanProduct = null;
			DoubleSeries meanSource = null;
			DoubleSeries meanSource2 = null;
			DoubleSeries product = null;
			DoubleSeries sourceMultiplyBy2 = null;

			try
			{
				// Population covariance, computed as the mean of products minus the product of
				// means. Pairs (1,2) and (3,6) give 10 - 2*4 = 2.
				return (MA(ref meanSource, source, nLength) && MA(ref meanSource2, source2, nLength) && Multiply(ref meanProduct, meanSource, meanSource2) && Multiply(ref sourceMultiplyBy2, source, source2) && MA(ref product, sourceMultiplyBy2, nLength) && Subtract(ref dest, product, meanProduct));
			}
			finally
			{
				if (meanProduct != null)
				{
					meanProduct.Dispose();
				}

				if (meanSource != null)
				{
					meanSource.Dispose();
				}

				if (meanSource2 != null)
				{
					meanSource2.Dispose();
				}

				if (product != null)
				{
					product.Dispose();
				}

				if (sourceMultiplyBy2 != null)
				{
					sourceMultiplyBy2.Dispose();
				}
			}
		}

		public static bool Dispersion(ref DoubleSeries dest, ISeries source, int nLength)
		{
			// Any existing destination is emptied first, so every failure path leaves it with no
			// rows.
			if (dest != null)
			{
				dest.Filled = 0;
			}

			int nFill = source.Filled;
			int nDestFill = nFill - 1;

			// Needs more values than nLength, and at least two values to form one ratio.
			if (nFill <= nLength || nDestFill < 1)
			{
				return false;
			}

			DoubleSeries log = null;

			try
			{
				DoubleSeries.CheckLength(ref log, nDestFill);

				double dCurrent = source.GetAsDouble(0);
				int i = 0;
				double dPrevious;

				for (; i < nDestFill; i++)
				{
					dPrevious = source.GetAsDouble(i + 1);

					if (!double.IsNaN(dCurrent) && !double.IsNaN(dPrevious) && dPrevious != 0)
					{
						// Takes the absolute log of each value over the next-older one; 110 over
						// 100 gives about 0.0953.
						log[i] = Math.Abs(Math.Log(dCurrent / dPrevious));
					}
					else
					{
						log[i] = double.NaN;
					}

					dCurrent = dPrevious;
				}

				log.Filled = i;

				// Takes the square root of the nLength moving average of those log ratios, in
				// place on dest.
				return (MA(ref dest, log, nLength) && SquareRoot(ref dest, dest));
			}
			finally
			{
				if (log != null)
				{
					log.Dispose();
				}
			}
		}

		public static bool Kurtosis(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;
			int nOutFill = nDestFill + 1;

			// Rows run from 0 to nDestFill, matching the rows of the moving SD and mean.
			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			DoubleSeries sd = null;
			DoubleSeries mean = null;
			int i = 0;

			try
			{
				if (!StandardDeviation(ref sd, ref mean, source, nLength))
				{
					return false;
				}

				double dSD;
				double dMean;
				double dItem;
				double dValue;
				double dRunning;
				int nAvailable, nTo;
				// nMax is the exclusive end of window i..i+nLength-1 and advances with i.
				int nMax = i + nLength;

				for (; i <= nDestFill; i++)
				{
					if (sd.GetAsDouble(out dSD, i) && mean.GetAsDouble(out dMean, i))
					{
						dRunning = 0;
						nAvailable = 0;

						// A zero SD leaves nAvailable at 0, so flat windows write NaN.
						if (dSD != 0)
						{
							for (nTo = i; nTo < nMax; nTo++)
							{
								if (source.GetAsDouble(out dValue, nTo))
								{
									dItem = (dValue - dMean) / dSD;
									dRunning += Math.Pow(dItem, 4);
									nAvailable++;
								}
							}
						}

						if (nAvailable > 0)
						{
							dRunning /= nAvailable;
							// The mean fourth power of the standardized values minus 3, using the
							// population SD from Variance.
							dest[i] = dRunning - 3;
						}
						else
						{
							dest[i] = double.NaN;
						}
					}
					else
					{
						dest[i] = double.NaN;
					}

					nMax++;
				}
			}
			catch
			{
			}
			finally
			{
				if (sd != null)
				{
					sd.Dispose();
				}

				if (mean != null)
				{
					mean.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool MeanDeviation(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;
			int nOutFill = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			DoubleSeries mean = null;
			int i = 0;

			try
			{
				if (!MA(ref mean, source, nLength))
				{
					return false;
				}

				double dMean;
				double dRunning;
				double dValue;
				int nAvailable;
				int nTo;
				int nMax = i + nLength;

				for (; i <= nDestFill; i++)
				{
					if (mean.GetAsDouble(out dMean, i))
					{
						dRunning = 0;
						nAvailable = 0;

						for (nTo = i; nTo < nMax; nTo++)
						{
							if (source.GetAsDouble(out dValue, nTo))
							{
								// The mean absolute distance from the window's moving mean: values
								// 2, 4, 6 with mean 4 give 4/3.
								dRunning += Math.Abs(dValue - dMean);
								nAvailable++;
							}
						}

						if (nAvailable > 0)
						{
							dRunning /= nAvailable;
							dest[i] = dRunning;
						}
						else
						{
							dest[i] = double.NaN;
						}
					}
					else
					{
						dest[i] = double.NaN;
					}

					nMax++;
				}
			}
			catch
			{
			}
			finally
			{
				if (mean != null)
				{
					mean.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool Median(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			ISeries sortable = null;
			int i = 0;

			try
			{
				// A scratch series of the source's type holds one window at a time; Copy followed
				// by Sort replaces its contents for each row.
				Series.CheckLength(ref sortable, source.GetType(), nLength);

				// Odd lengths take the middle element, and even lengths average the two middle
				// ones. 3, 1, 4, 2 sorts to 1, 2, 3, 4 and gives 2.5.
				bool bSingle = (nLength & 1) == 1;
				int nMid = nLength / 2;
				double dResult;
				double dP1;
				double dP2;

				for (; i < nDestFill; i++)
				{
					sortable.Copy(0, source, i, nLength);
					sortable.Sort();

					if (bSingle)
					{
						dResult = sortable.GetAsDouble(nMid);
					}
					else if (sortable.GetAsDouble(out dP1, nMid - 1) && sortable.GetAsDouble(out dP2, nMid))
					{
						dResult = (dP1 + dP2) / 2.0;
					}
					else
					{
						dResult = double.NaN;
					}

					dest[i] = dResult;
				}
			}
			catch
			{
			}
			finally
			{
				if (sortable != null)
				{
					sortable.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool Midrange(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength + 1;

			if (!DoubleSeries.CheckLength(ref dest, nDestFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dHigh;
				double dLow;
				int nHighOffset, nLowOffset;

				for (; i < nDestFill; i++)
				{
					if (HighestLowest(out dHigh, out nHighOffset, out dLow, out nLowOffset, source, nLength, i))
					{
						// The midpoint of the window's highest and lowest values: 4 and 10 give 7.
						dest[i] = (dHigh + dLow) / 2;
					}
					else
					{
						dest[i] = double.NaN;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool RSquared(ref DoubleSeries dest, ISeries source, ISeries source2, int nLength)
		{
			// Squares the correlation in place on dest.
			return (Correlation(ref dest, source, source2, nLength) && Square(ref dest, dest));
		}

		public static bool Skewness(ref DoubleSeries dest, ISeries source, int nLength)
		{
			int nFill = source.Filled;
			int nDestFill = nFill - nLength;
			int nOutFill = nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			DoubleSeries sd = null;
			DoubleSeries mean = null;
			int i = 0;

			try
			{
				if (!StandardDeviation(ref sd, ref mean, source, nLength))
				{
					return false;
				}

				double dMean;
				double dSD;
				double dItem;
				double dValue;
				double dRunning;
				int nAvailable;
				int nTo;
				int nMax = i + nLength;

				for (; i <= nDestFill; i++)
				{
					if (sd.GetAsDouble(out dSD, i) && mean.GetAsDouble(out dMean, i))
					{
						dRunning = 0;
						nAvailable = 0;

						if (dSD != 0)
						{
							for (nTo = i; nTo < nMax; nTo++)
							{
								if (source.GetAsDouble(out dValue, nTo))
								{
									dItem = (dValue - dMean) / dSD;
									dRunning += Math.Pow(dItem, 3);
									nAvailable++;
								}
							}
						}

						if (nAvailable > 0)
						{
							dRunning /= nAvailable;
							// The mean cubed standardized value; as in Kurtosis, windows with zero
							// SD write NaN.
							dest[i] = dRunning;
						}
						else
						{
							dest[i] = double.NaN;
						}
					}
					else
					{
						dest[i] = double.NaN;
					}

					nMax++;
				}
			}
			catch
			{
			}
			finally
			{
				if (sd != null)
				{
					sd.Dispose();
				}

				if (mean != null)
				{
					mean.Dispose();
				}

				dest.Filled = i;
			}

			return (i > 0);
		}

		public static bool StandardDeviation(ref DoubleSeries dest, ref DoubleSeries mean, ISeries source, int nLength)
		{
			// Takes the square root of Variance in place. mean is filled as a by-product, which
			// the Bollinger band methods read.
			return (Variance(ref dest, ref mean, source, nLength) && SquareRoot(ref dest, dest));
		}

		public static bool StandardError(ref DoubleSeries dest, ref DoubleSeries mean, ISeries source, int nLength)
		{
			// Divides the standard deviation by the square root of nLength, so SD 4 with nLength
			// 16 gives 1.
			return (StandardDeviation(ref dest, ref mean, source, nLength) && Divide(ref dest, dest, Math.Sqrt(nLength)));
		}

		public static bool Variance(ref DoubleSeries dest, ref DoubleSeries mean, ISeries source, int nLength)
		{
			DoubleSeries meanSquared = null;
			DoubleSeries product = null;
			DoubleSeries sourceSquare = null;

			try
			{
				// Population variance, computed as the mean of squares minus the square of the
				// mean, so values 2 and 4 give 10 - 9 = 1. mean stays with the caller, which
				// disposes it.
				return (MA(ref mean, source, nLength) && Square(ref meanSquared, mean) && Square(ref sourceSquare, source) && MA(ref product, sourceSquare, nLength) && Subtract(ref dest, product, meanSquared));
			}
			finally
			{
				if (meanSquared != null)
				{
					meanSquared.Dispose();
				}

				if (product != null)
				{
					product.Dispose();
				}

				if (sourceSquare != null)
				{
					sourceSquare.Dispose();
				}
			}
		}

		#endregion

		#region Extrema

		public static bool BarsSinceSwing(ref IntSeries dest, SwingType swingType, DoubleSeries high, DoubleSeries low, int nInstance, int nPreBars, int nPostBars, int nLength)
		{
			int nFill = Math.Min(high.Filled, low.Filled);
			// A swing needs nPreBars older and nPostBars newer bars around its pivot, so the
			// output has nFill - (nPreBars + 1 + nPostBars) + 1 rows.
			int nDestFill = nPreBars + 1 + nPostBars;
			int nOutFill = nFill - nDestFill + 1;

			if (!IntSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dValue;
				int nBar;

				for (; i < nOutFill; i++)
				{
					if (CalculateSwing(out dValue, out nBar, swingType, high, low, nInstance, nPreBars, nPostBars, nLength, i))
					{
						// The distance from row i to the pivot of the nInstance-th swing found
						// from there; when none is found the row gets BadOffset.
						dest[i] = nBar - i;
					}
					else
					{
						dest[i] = BadOffset;
					}
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		private static bool CalculateSwing(out double dValue, out int nBarOffset, SwingType swingType, DoubleSeries high, DoubleSeries low, int nInstance, int nPreBars, int nPostBars, int nLength, int i)
		{
			// SwingType is treated as flags, so High, Low or both can be searched.
			bool bHi = (swingType & SwingType.High) == SwingType.High;
			bool bLo = (swingType & SwingType.Low) == SwingType.Low;
			int nMaxBarsBack = Math.Min(high.Filled, low.Filled);
			// The first candidate pivot sits at i + nPostBars and needs nPreBars older bars beyond
			// it.
			int nMinBarsRequired = i + nPreBars + 1 + nPostBars;

			if (nMaxBarsBack < nMinBarsRequired)
			{
				dValue = double.NaN;
				nBarOffset = int.MinValue;
				return false;
			}

			// Candidates stop after nLength start positions, or earlier when the older neighbours
			// would run past the data.
			int nStop = Math.Min(nLength + i, nMaxBarsBack - nPreBars - nPostBars);
			dValue = double.NaN;
			nBarOffset = i;
			bool bIsSwing = false;
			bool bCheckForLow;
			double dValue2;
			int j;
			int nSwings = 1;

			for (; i < nStop; i++)
			{
				bCheckForLow = bLo;
				// The candidate pivot is nPostBars rows older than the scan position.
				nBarOffset = i + nPostBars;

				if (bHi)
				{
					dValue = high[nBarOffset];
					if (!double.IsNaN(dValue))
					{
						// A swing high must be strictly above every readable high among its
						// nPostBars newer neighbours; NaN neighbours are ignored.
						for (j = i; j < nBarOffset; j++)
						{
							dValue2 = high[j];
							if (!double.IsNaN(dValue2) && dValue <= dValue2)
							{
								break;
							}
						}

						if (j == nBarOffset)
						{
							// It must also be strictly above every readable high among its
							// nPreBars older neighbours. Highs 5, 8, 6 at rows 0, 1, 2 with one
							// bar on each side make row 1 a swing high of 8.
							for (j = (nBarOffset + nPreBars); j > nBarOffset; j--)
							{
								dValue2 = high[j];
								if (!double.IsNaN(dValue2) && dValue <= dValue2)
								{
									break;
								}
							}

							if (j == nBarOffset)
							{
								bIsSwing = true;
							}
						}
					}
				}

				// Lows are tested only when no swing high was found at this position, with the
				// comparisons reversed.
				if (!bIsSwing)
				{
					if (bCheckForLow)
					{
						dValue = low[nBarOffset];
						if (!double.IsNaN(dValue))
						{
							for (j = i; j < nBarOffset; j++)
							{
								dValue2 = low[j];
								if (!double.IsNaN(dValue2) && dValue >= dValue2)
								{
									break;
								}
							}

							if (j == nBarOffset)
							{
								for (j = (nBarOffset + nPreBars); j > nBarOffset; j--)
								{
									dValue2 = low[j];
									if (!double.IsNaN(dValue2) && dValue >= dValue2)
									{
										break;
									}
								}

								if (j == nBarOffset)
								{
									bIsSwing = true;
								}
							}
						}
					}
				}

				if (bIsSwing)
				{
					// nSwings counts the swings found so far, starting from 1, so nInstance 1
					// stops at the first one. The pivot's value and row stay in the outputs.
					if (nSwings == nInstance)
					{
						break;
					}
					bIsSwing = false;
					nSwings++;
				}
			}

			if (bIsSwing)
			{
				return true;
			}

			// No qualifying swing within the search range gives NaN and int.MinValue.
			dValue = double.NaN;
			nBarOffset = int.MinValue;

			return false;
		}

		public static bool Swing(ref DoubleSeries dest, SwingType swingType, DoubleSeries high, DoubleSeries low, int nInstance, int nPreBars, int nPostBars, int nLength)
		{
			int nFill = Math.Min(high.Filled, low.Filled);
			int nDestFill = nPreBars + 1 + nPostBars;
			int nOutFill = nFill - nDestFill + 1;

			if (!DoubleSeries.CheckLength(ref dest, nOutFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dValue;
				int nBar;

				for (; i < nOutFill; i++)
				{
					// The return value is ignored because a failed search already leaves NaN,
					// which is written into the row.
					CalculateSwing(out dValue, out nBar, swingType, high, low, nInstance, nPreBars, nPostBars, nLength, i);
					dest[i] = dValue;
				}
			}
			catch
			{
			}
			finally
			{
				dest.Filled = i;
			}

			return (i > 0);
		}

		#endregion

		#region Helper

		public static bool CheckMaxOffset(ref int nMaxOffset, int nFill)
		{
			// A positive nFill that fits lowers nMaxOffset to it: a limit of 10 and a fill of 7
			// leave 7 and return true. A fill above the limit returns false and leaves the limit
			// alone, and a zero or negative fill changes nothing.
			if (nFill > 0)
			{
				if (nMaxOffset < nFill)
				{
					return false;
				}

				nMaxOffset = nFill;
			}

			return true;
		}

		public static double GetEMACoefficient(int nLength)
		{
			// nLength 9 gives 0.2. nLength 1 gives 1, which makes an EMA follow its input exactly.
			return 2.0 / (nLength + 1);
		}

		public static int GetEMALength(int nLength)
		{
			// Returns 5*nLength + 1, so 10 gives 51.
			return nLength * 5 + 1;
		}

		#endregion
	}
}
