using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Element-by-element arithmetic, logic and trigonometry over series, used by <see cref="TA"/>.
	/// </summary>
	internal static class Elementary
	{
		#region Calculate

		public static bool Calculate(ref DoubleSeries dest, ISeries a, Func<double, double> func)
		{
			int nFill = a.Filled;

			if (!DoubleSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA;

				for (; i < nFill; i++)
				{
					if (a.GetAsDouble(out dA, i) && !double.IsNaN(dA))
					{
						dest[i] = func(dA);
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

		public static bool Calculate(ref DoubleSeries dest, ISeries a, ISeries b, Func<double, double, double> func)
		{
			int nFill = Math.Min(a.Filled, b.Filled);

			if (!DoubleSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA, dB;

				for (; i < nFill; i++)
				{
					if (a.GetAsDouble(out dA, i) && b.GetAsDouble(out dB, i) && !double.IsNaN(dA) && !double.IsNaN(dB))
					{
						dest[i] = func(dA, dB);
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

		public static bool Calculate(ref DoubleSeries dest, ISeries a, double dB, Func<double, double, double> func)
		{
			return Calculate(ref dest, a, dA => double.IsNaN(dB) ? double.NaN : func(dA, dB));
		}

		public static bool Calculate(ref DoubleSeries dest, ISeries a, ISeries b, ISeries c, Func<double, double, double, double> func)
		{
			int nFill = Math.Min(Math.Min(a.Filled, b.Filled), c.Filled);

			if (!DoubleSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA, dB, dC;

				for (; i < nFill; i++)
				{
					if (a.GetAsDouble(out dA, i) && b.GetAsDouble(out dB, i) && c.GetAsDouble(out dC, i) &&
						!double.IsNaN(dA) && !double.IsNaN(dB) && !double.IsNaN(dC))
					{
						dest[i] = func(dA, dB, dC);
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

		public static bool Calculate(ref BoolSeries dest, BoolSeries a, BoolSeries b, Func<bool, bool, bool> func)
		{
			int nFill = Math.Min(a.Filled, b.Filled);

			if (!BoolSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				for (; i < nFill; i++)
				{
					dest[i] = func(a[i], b[i]);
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

		public static bool Calculate(ref BoolSeries dest, ISeries a, ISeries b, Func<double, double, bool> func)
		{
			int nFill = Math.Min(a.Filled, b.Filled);

			if (!BoolSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA, dB;

				for (; i < nFill; i++)
				{
					dest[i] = a.GetAsDouble(out dA, i) && b.GetAsDouble(out dB, i) &&
						!double.IsNaN(dA) && !double.IsNaN(dB) && func(dA, dB);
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

		public static bool Calculate(ref BoolSeries dest, ISeries a, ISeries b, ISeries c, Func<double, double, double, bool> func)
		{
			int nFill = Math.Min(Math.Min(a.Filled, b.Filled), c.Filled);

			if (!BoolSeries.CheckLength(ref dest, nFill))
			{
				return false;
			}

			int i = 0;

			try
			{
				double dA, dB, dC;

				for (; i < nFill; i++)
				{
					dest[i] = a.GetAsDouble(out dA, i) && b.GetAsDouble(out dB, i) && c.GetAsDouble(out dC, i) &&
						!double.IsNaN(dA) && !double.IsNaN(dB) && !double.IsNaN(dC) && func(dA, dB, dC);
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

		#region Arithmetic

		public static double Abs(double a)
		{
			return Math.Abs(a);
		}

		public static double AbsRange(double a, double b)
		{
			return Math.Abs(a - b);
		}

		public static double Add(double a, double b)
		{
			return a + b;
		}

		public static double Average(double a, double b)
		{
			return (a + b) / 2.0;
		}

		public static double Ceiling(double a)
		{
			return Math.Ceiling(a);
		}

		public static double Clamp(double a, double dMinimum, double dMaximum)
		{
			return PSMath.Clamp(a, dMinimum, dMaximum);
		}

		public static double Divide(double a, double b)
		{
			return (b != 0.0) ? a / b : double.NaN;
		}

		public static double Exponent(double a)
		{
			return Math.Exp(a);
		}

		public static double Factorial(double a)
		{
			double dN = Math.Floor(a);

			if (dN < 0.0)
			{
				return double.NaN;
			}

			if (dN > 170.0)
			{
				return double.PositiveInfinity;
			}

			double dResult = 1.0;

			for (int n = 2; n <= (int)dN; n++)
			{
				dResult *= n;
			}

			return dResult;
		}

		public static double Floor(double a)
		{
			return Math.Floor(a);
		}

		public static double Fraction(double a)
		{
			return a - Math.Truncate(a);
		}

		public static double Hypotenuse(double a, double b)
		{
			return Math.Sqrt(a * a + b * b);
		}

		public static double Integer(double a)
		{
			return Math.Truncate(a);
		}

		public static double Inverse(double a)
		{
			return (a != 0.0) ? 1.0 / a : double.NaN;
		}

		public static double Log10(double a)
		{
			return Math.Log10(a);
		}

		public static double LogN(double a)
		{
			return Math.Log(a);
		}

		public static double Maximum(double a, double b)
		{
			return Math.Max(a, b);
		}

		public static double Minimum(double a, double b)
		{
			return Math.Min(a, b);
		}

		public static double Mod(double a, double b)
		{
			return (b != 0.0) ? a % b : double.NaN;
		}

		public static double Multiply(double a, double b)
		{
			return a * b;
		}

		public static double Negate(double a)
		{
			return -a;
		}

		public static double PercentChange(double a, double b)
		{
			return PSMath.PercentChange(a, b);
		}

		public static double Power(double a, double b)
		{
			return Math.Pow(a, b);
		}

		public static double Sign(double a)
		{
			return Math.Sign(a);
		}

		public static double Square(double a)
		{
			return PSMath.Square(a);
		}

		public static double SquareRoot(double a)
		{
			return Math.Sqrt(a);
		}

		public static double Subtract(double a, double b)
		{
			return a - b;
		}

		#endregion

		#region Boolean

		public static bool And(bool a, bool b)
		{
			return a && b;
		}

		public static bool Or(bool a, bool b)
		{
			return a || b;
		}

		public static bool Xor(bool a, bool b)
		{
			return a ^ b;
		}

		public static bool Equal(double a, double b)
		{
			return a == b;
		}

		public static bool NotEqual(double a, double b)
		{
			return a != b;
		}

		public static bool GreaterEqual(double a, double b)
		{
			return a >= b;
		}

		public static bool GreaterThan(double a, double b)
		{
			return a > b;
		}

		public static bool LessEqual(double a, double b)
		{
			return a <= b;
		}

		public static bool LessThan(double a, double b)
		{
			return a < b;
		}

		public static bool InRange(double a, double dMinimum, double dMaximum)
		{
			return a >= dMinimum && a <= dMaximum;
		}

		public static bool OutOfRange(double a, double dMinimum, double dMaximum)
		{
			return a < dMinimum || a > dMaximum;
		}

		#endregion

		#region Trigonometry

		public static double ArcCos(double a)
		{
			return Math.Acos(a);
		}

		public static double ArcCosH(double a)
		{
			return Math.Log(a + Math.Sqrt(a * a - 1.0));
		}

		public static double ArcSin(double a)
		{
			return Math.Asin(a);
		}

		public static double ArcSinH(double a)
		{
			return Math.Log(a + Math.Sqrt(a * a + 1.0));
		}

		public static double ArcTan(double a)
		{
			return Math.Atan(a);
		}

		public static double ArcTanH(double a)
		{
			return 0.5 * Math.Log((1.0 + a) / (1.0 - a));
		}

		public static double ArcTanYX(double y, double x)
		{
			return Math.Atan2(y, x);
		}

		public static double Cos(double a)
		{
			return Math.Cos(a);
		}

		public static double CosH(double a)
		{
			return Math.Cosh(a);
		}

		public static double DegreesToRadians(double a)
		{
			return PSMath.Radians(a);
		}

		public static double RadiansToDegrees(double a)
		{
			return a * 180.0 / Math.PI;
		}

		public static double Sin(double a)
		{
			return Math.Sin(a);
		}

		public static double SinH(double a)
		{
			return Math.Sinh(a);
		}

		public static double Tan(double a)
		{
			return Math.Tan(a);
		}

		public static double TanH(double a)
		{
			return Math.Tanh(a);
		}

		#endregion
	}
}
