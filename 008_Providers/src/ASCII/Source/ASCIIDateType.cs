using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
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
