using System;
using System.Globalization;

namespace A
{
	/// <summary>Reads the numbers, dates and times of the feed's messages without throwing.</summary>
	internal static class FeedFieldParser
	{
		private const string DateFormat = "MM/dd/yyyy";
		private static readonly string[] TimeFormats = new string[] { "HH:mm:ss", "HH:mm" };

		public static bool A(out double value, string text)
		{
			if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				return true;
			value = double.NaN;
			return false;
		}

		public static bool A(out int value, string text)
		{
			value = 0;
			return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		public static bool B(out double value, string text, int start, int length)
		{
			value = double.NaN;
			return text != null && start >= 0 && start + length <= text.Length && A(out value, text.Substring(start, length));
		}

		public static bool C(out int value, string text, int min, int max)
		{
			return A(out value, text) && value >= min && value <= max;
		}

		public static bool I(out int value, string text, int start, int min, int max)
		{
			return Digits(out value, text, start, 2, min, max);
		}

		public static bool K(out int value, string text, int start, int min, int max)
		{
			return Digits(out value, text, start, 4, min, max);
		}

		public static bool A(out DateTime value, string text)
		{
			if (text != null && DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
				return true;
			value = DateTime.MinValue;
			return false;
		}

		public static bool A(out DateTime value, string text, int start)
		{
			value = DateTime.MinValue;
			return text != null && start >= 0 && start + DateFormat.Length <= text.Length && A(out value, text.Substring(start, DateFormat.Length));
		}

		public static bool B(ref DateTime value, string text)
		{
			DateTime date;
			DateTime time;
			int split = text != null ? text.IndexOf(' ') : -1;
			if (split < 0 || !A(out date, text.Substring(0, split)) || !C(out time, text.Substring(split + 1)))
				return false;
			value = date + time.TimeOfDay;
			return true;
		}

		public static bool C(out DateTime value, string text)
		{
			if (text != null && DateTime.TryParseExact(text, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out value))
				return true;
			value = DateTime.MinValue;
			return false;
		}

		public static bool C(out DateTime value, string text, int start)
		{
			value = DateTime.MinValue;
			if (text == null || start < 0 || start + 5 > text.Length)
				return false;
			int length = start + 8 <= text.Length && text[start + 5] == ':' ? 8 : 5;
			return C(out value, text.Substring(start, length));
		}

		private static bool Digits(out int value, string text, int start, int count, int min, int max)
		{
			value = 0;
			return text != null && start >= 0 && start + count <= text.Length
				&& int.TryParse(text.Substring(start, count), NumberStyles.None, CultureInfo.InvariantCulture, out value)
				&& value >= min && value <= max;
		}
	}
}
