using System.Globalization;

namespace CydaRo.SDK
{
	/// <summary>
	/// Common strings and string helpers.
	/// </summary>
	public static class PSString
	{
		public const string ColonSpace = ": ";
		public const string Comma = ",";
		public const string CRLF = "\r\n";
		public const string Ellipses = "...";
		public const string NotAvailable = "N/A";
		public const string Space = " ";
		public const string SpaceMinus = " - ";

		// property names of the basic overlays edited by check boxes
		public const string Border = "ShowFrame";
		public const string Connect = "ShowLine";
		public const string Edge = "ShowEdge";
		public const string Step = "UseStep";
		public const string ZeroBasedLabel = "ZeroBased";

		// messages of the assembly self-checks
		public const string AssemblyPacket = "The assembly ";
		public const string AuxAccessFailed = " failed its integrity check. ";
		public const string FactoryPacket = "The public key token of the assembly does not match.";
		public const string VerificationFailedFormat = "Strong name verification failed (verified: {0}, valid: {1}): {2}";

		public static string FormatDecimal(double dValue, int nDecimalPlaces)
		{
			if (double.IsNaN(dValue))
				return NotAvailable;
			return dValue.ToString("F" + nDecimalPlaces.ToString(CultureInfo.InvariantCulture));
		}

		// like FormatDecimal without trailing zeros
		public static string FormatShortDecimal(double dValue, int nDecimalPlaces)
		{
			if (double.IsNaN(dValue))
				return NotAvailable;
			string sFormat = (nDecimalPlaces > 0) ? "0." + new string('#', nDecimalPlaces) : "0";
			return dValue.ToString(sFormat);
		}

		public static string JoinSpace(string s1, string s2)
		{
			return Join(s1, Space, s2);
		}

		public static string JoinSpaceMinus(string s1, string s2)
		{
			return Join(s1, SpaceMinus, s2);
		}

		public static string WrapParen(string s)
		{
			return "(" + s + ")";
		}

		public static string WrapParenQuotes(string s)
		{
			return "(\"" + s + "\")";
		}

		private static string Join(string s1, string sSeparator, string s2)
		{
			if (string.IsNullOrEmpty(s1))
				return s2 ?? string.Empty;
			if (string.IsNullOrEmpty(s2))
				return s1;
			return s1 + sSeparator + s2;
		}
	}
}
