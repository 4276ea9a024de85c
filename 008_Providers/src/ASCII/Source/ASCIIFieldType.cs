/*
 * A serializable enum naming what a field holds, such as open, high, low, close, volume, open
 * interest, date or time, with Unused for a field holding none of these.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIIFieldType
	{
		Close,
		Date,
		DateTime,
		High,
		Low,
		Open,
		OpenInterest,
		Time,
		Unused,
		Volume
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
