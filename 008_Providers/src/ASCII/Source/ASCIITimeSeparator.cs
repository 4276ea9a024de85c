using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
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
