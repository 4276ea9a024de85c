/*
 * A serializable enum of date layouts, each named by the positions of day, month and year, such as
 * YYYYMMDD for year first.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIIDateType
	{
		DDMMYYYY,
		DMYYYY,
		MDYYYY,
		MMDDYYYY,
		YYYYDDMM,
		YYYYMMDD
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
