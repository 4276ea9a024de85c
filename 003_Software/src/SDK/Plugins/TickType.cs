using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// What a tick carries.
	/// </summary>
	[Flags]
	public enum TickType
	{
		None = 0,
		Other = 0x01,
		Ask = 0x02,
		Bid = 0x04,
		Trade = 0x08,
		ExtendedTrade = 0x10,
		Quote = 0x20,
		TradeChange = 0x40,
	}
}
