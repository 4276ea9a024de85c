using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	[A.QL(Exclude = true)]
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
