using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType
	/// <summary>
	/// Members number implicitly from zero, so None is also the default value here.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude = true)]
	[System.Serializable]
	public enum ASCIIMatchType
	{
		None,		// Nothing matched.
		Exact,		// Exactly the same.
		ScaleMultiple,// Time based with a multiple of the scale.
		UnitsMultiple,// Different units, must be a multiple.
	}
	#endregion ASCIIProviderChild
	#endregion ASCIISettingsType
}
