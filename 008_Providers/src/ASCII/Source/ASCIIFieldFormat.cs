/*
 * A serializable enum of the seven formats a field can take, ranging from date and time to
 * numeric, price, volume and text.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIIFieldFormat
	{
		Date,
		DateTime,
		Numeric,
		Price,
		Text,
		Time,
		Volume
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
