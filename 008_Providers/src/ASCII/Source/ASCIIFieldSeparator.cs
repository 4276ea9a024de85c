/*
 * A serializable enum of the three field delimiters it offers: comma, space and tab.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIIFieldSeparator
	{
		Comma,
		Space,
		Tab
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
