using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
	[System.Serializable]
	public enum ASCIITimeType
	{
		HHMM,
		HHMMSS
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
