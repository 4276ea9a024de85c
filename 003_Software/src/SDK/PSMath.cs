using System;
using System.Drawing;

namespace CydaRo.SDK
{
	public static partial class PSMath
	{
		#region General

		public const double FuzzyEpsilon = 1e-6;

		public static void Swap<T>(ref T a, ref T b)
		{
			T t = a;
			a = b;
			b = t;
		}

		public static bool FuzzyEQ(double a, double b)
		{
			return Math.Abs(a - b) < FuzzyEpsilon;
		}

		public static bool FuzzyEQ(float a, float b)
		{
			return Math.Abs(a - b) < FuzzyEpsilon;
		}

		public static bool IsZero(double dValue)
		{
			return FuzzyEQ(dValue, 0.0);
		}

		public static int Min(params int[] values)
		{
			int nMin = values[0];

			for (int i = 1; i < values.Length; i++)
			{
				if (values[i] < nMin)
					nMin = values[i];
			}

			return nMin;
		}

		public static int Max(params int[] values)
		{
			int nMax = values[0];

			for (int i = 1; i < values.Length; i++)
			{
				if (values[i] > nMax)
					nMax = values[i];
			}

			return nMax;
		}

		public static T Clamp<T>(T value, T minimum, T maximum) where T : IComparable<T>
		{
			if (value.CompareTo(minimum) < 0)
				return minimum;
			if (value.CompareTo(maximum) > 0)
				return maximum;
			return value;
		}

		public static bool IsOdd(int n)
		{
			return (n & 1) != 0;
		}

		public static int MakeOdd(int n)
		{
			return IsOdd(n) ? n : n + 1;
		}

		#endregion

		#region Arithmetic

		public static double Inv(double dValue)
		{
			return 1.0 / dValue;
		}

		public static double Square(double dValue)
		{
			return dValue * dValue;
		}

		public static double Radians(double dDegrees)
		{
			return dDegrees * Math.PI / 180.0;
		}

		// Percentage by which dValue differs from dBase.
		public static double PercentChange(double dValue, double dBase)
		{
			if (dBase == 0.0)
				return double.NaN;

			return (dValue - dBase) * 100.0 / dBase;
		}

		// The point at fraction dT of the way from dFrom to dTo.
		public static double LinearInterp(double dT, double dFrom, double dTo)
		{
			return dFrom + dT * (dTo - dFrom);
		}

		// The fraction of the way dValue lies from dMinimum to dMaximum.
		public static double LinearInRange(double dValue, double dMinimum, double dMaximum)
		{
			if (dMaximum == dMinimum)
				return 0.0;

			return (dValue - dMinimum) / (dMaximum - dMinimum);
		}

		public static void Round(ref double dValue, int nDecimals, RoundingStyle style)
		{
			double dScale = Math.Pow(10.0, nDecimals);
			double dScaled = dValue * dScale;

			switch (style)
			{
				case RoundingStyle.Down:
					dScaled = Math.Floor(dScaled);
					break;
				case RoundingStyle.Up:
					dScaled = Math.Ceiling(dScaled);
					break;
				case RoundingStyle.Nearest:
					dScaled = Math.Round(dScaled, MidpointRounding.ToEven);
					break;
				case RoundingStyle.NearestOrDown:
					dScaled = Math.Ceiling(dScaled - 0.5);
					break;
				case RoundingStyle.NearestOrUp:
					dScaled = Math.Floor(dScaled + 0.5);
					break;
				default:
					return;
			}

			dValue = dScaled / dScale;
		}

		// Index of the element of values nearest to dValue, or -1 if there is none.
		public static int FindNearest(double[] values, double dValue)
		{
			int nBest = -1;
			double dBestDiff = double.MaxValue;

			if (values == null || double.IsNaN(dValue))
				return nBest;

			for (int i = 0; i < values.Length; i++)
			{
				double dDiff = Math.Abs(values[i] - dValue);

				if (dDiff < dBestDiff)
				{
					dBestDiff = dDiff;
					nBest = i;
				}
			}

			return nBest;
		}

		#endregion

		#region Geometry

		public static bool PointInTriangle(Point pt, Point a, Point b, Point c)
		{
			long d1 = PointSide(pt, a, b);
			long d2 = PointSide(pt, b, c);
			long d3 = PointSide(pt, c, a);

			bool bNegative = (d1 < 0) || (d2 < 0) || (d3 < 0);
			bool bPositive = (d1 > 0) || (d2 > 0) || (d3 > 0);

			return !(bNegative && bPositive);
		}

		private static long PointSide(Point pt, Point a, Point b)
		{
			return (long)(pt.X - b.X) * (a.Y - b.Y) - (long)(a.X - b.X) * (pt.Y - b.Y);
		}

		#endregion
	}
}
