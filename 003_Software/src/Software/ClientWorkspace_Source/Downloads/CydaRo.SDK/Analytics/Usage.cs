using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Bar data usage needed by analytic.
	/// </summary>
	[Flags]
	[AnalyticType(Exclude=true)]
	public enum UsageStyle
	{
		// fundamental stuff
		None = 0x00000000,
		Close = 0x00000001,
		High = 0x00000002,
		Low = 0x00000004,
		Open = 0x00000008,
		/// <summary>
		/// Fundamentals uses this same bit, so a flag test cannot tell them apart.
		/// </summary>
		DateTime = 0x00000010,
		Volume = 0x00000020,
		OpenInterest = 0x00000040,
		Quotes = 0x00000080,

		// fundamentals
		Fundamentals = 0x00000010,

		// groups
		IntradayBar = 0x0000003F,
		/// <summary>
		/// IntradayBar is Close through Volume (0x3F); this adds OpenInterest (0x40). Neither
		/// includes Quotes.
		/// </summary>
		DailyBar = 0x0000007F
	}
}
