using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType

	[A.QL(Exclude = true)]
	[System.Serializable]
	public enum ASCIIDateSeparator
	{
		None,
		Dot,
		Hyphen,
		Slash
	};
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
