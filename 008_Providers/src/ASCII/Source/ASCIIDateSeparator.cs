/*
 * A serializable enum that names the separator between date parts: none, dot, hyphen or slash.
 */
using System;

namespace GALNENIA.Providers.ASCII
{
	#region ASCIIProviderChild
	#region ASCIISettingsType

	[System.Reflection.Obfuscation(Exclude = true)]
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
