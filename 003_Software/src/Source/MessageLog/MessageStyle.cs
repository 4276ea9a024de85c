/*
 * Message flags in two groups: type bits from 0x0001 to 0x0020, and source bits from 0x1000
 * upward, each group with its own mask.
 */
using System;
using System.Reflection;

namespace CydaRo.SDK.MessageLog
{
	/// <summary>
	/// Summary description for MessageStyle.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true), Flags]
	public enum MessageStyle
	{
		None				= 0x0000,
		Action				= 0x0001,
		Alert				= 0x0002,
		Error				= 0x0004,
		Information			= 0x0008,
		Warning				= 0x0010,
		Other				= 0x0020,
		TypeMask			= Action | Alert | Error | Information | Warning | Other,

		Account				= 0x1000,
		Application			= 0x2000,
		Cell				= 0x4000,
		DataSource			= 0x8000,
		ObjectLibrary		= 0x10000,
		Portfolio			= 0x20000,
		Provider			= 0x40000,
		Rule				= 0x80000,
		Scan				= 0x100000,
		Scanner				= 0x200000,
		Strategy			= 0x400000,
		TradeManager		= 0x800000,
		ObjectReference		= 0x1000000,
		/// <summary>
		/// SourceMask is 0x1FFF000. For Error | DataSource (0x8004), masking with TypeMask gives
		/// 0x0004 and masking with SourceMask gives 0x8000.
		/// </summary>
		SourceMask			= Account | Application | Cell | DataSource | ObjectLibrary | Portfolio | Provider | Rule | Scan | Scanner | Strategy | TradeManager | ObjectReference,

		/// <summary>
		/// All is 0x7FFFFFFF, every bit of a non-negative int, so it covers both masks.
		/// </summary>
		All					= Int32.MaxValue,
	}
}
