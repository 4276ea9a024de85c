using System;
using System.Reflection;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for MarketSessionState.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true)]
	public enum MarketSessionState			: int
	{
		/// <summary>
		/// No explicit values: Inactive is 0 and the default. Inserting a member renumbers the
		/// rest, which changes the values stored for this serializable type.
		/// </summary>
		Inactive,
		Entering,
		InMarket,
		Leaving,
	}
}
