using System;
using System.Globalization;

namespace App.Interop
{
	/// <summary>
	/// Writes and reads numbers as culture independent text.
	/// </summary>
	public static class NumberFormatter
	{
		public static string Format(ushort value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static string Format(uint value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static string Format(ulong value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static ushort ParseUInt16(string text)
		{
			return ushort.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static uint ParseUInt32(string text)
		{
			return uint.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static ulong ParseUInt64(string text)
		{
			return ulong.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static float ParseSingle(string text)
		{
			return float.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public static double ParseDouble(string text)
		{
			return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
