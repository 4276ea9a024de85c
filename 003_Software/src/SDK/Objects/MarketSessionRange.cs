using System;
using System.Reflection;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for MarketSessionRange.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true)]
	public enum				MarketSessionRange
	{
		/// <summary>
		/// Regular is 0, so an unset field reads as Regular.
		/// </summary>
		Regular = 0x00,
		BeforeRegular = 0x01,
		RegularAfter = 0x02,
		/// <summary>
		/// All is numerically BeforeRegular | RegularAfter: 1 | 2 = 3.
		/// </summary>
		All	= 0x03,
	}

}
