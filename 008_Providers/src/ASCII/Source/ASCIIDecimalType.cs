using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
	[System.Serializable]
	public enum ASCIIDecimalType
	{
		Comma,
		Period
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
