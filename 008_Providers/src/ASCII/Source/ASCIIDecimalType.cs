/*
 * A serializable enum that chooses whether numbers use a comma or a period as the decimal mark.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIIDecimalType
	{
		Comma,
		Period
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
