using System;
using System.Reflection;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for MarketSession.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true), Flags]
	public enum				MarketSession
	{
		/// <summary>
		/// After (0x03) has the same bits as Before | Regular, so compare members with == rather
		/// than with a bit test.
		/// </summary>
		Closed = 0x00,
		Before = 0x01,
		Regular = 0x02,
		After = 0x03,
	}
}
