using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
	[System.Serializable]
	public enum ASCIIDateTimeType
	{
		DateTime,
		TimeDate
	}
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
