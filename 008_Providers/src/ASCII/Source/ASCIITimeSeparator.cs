/*
 * A serializable enum of the mark between the parts of a time: none, colon or dot.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIITimeSeparator
	{
		None,
		Colon,
		Dot
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
