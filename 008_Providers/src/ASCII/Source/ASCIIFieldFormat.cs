using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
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
