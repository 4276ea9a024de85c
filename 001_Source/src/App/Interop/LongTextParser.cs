using System;
using System.Globalization;

namespace App.Interop
{
	/// <summary>
	/// Parses whole numbers from text without throwing.
	/// </summary>
	public static class LongTextParser
	{
		public static bool TryParse(out long result, string text)
		{
			result = 0;
			return text != null && long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParse(out int result, string text)
		{
			result = 0;
			return text != null && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
		}
	}
}
