/*
 * A serializable enum of time layouts: hours and minutes, or hours, minutes and seconds.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIITimeType
	{
		HHMM,
		HHMMSS
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
