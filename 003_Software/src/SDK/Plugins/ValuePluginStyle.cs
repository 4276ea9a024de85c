using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Value type bits of a value plugin's style.
	/// </summary>
	[Serializable]
	[Flags]
	public enum ValuePluginStyle : long
	{
		Real = 0x10000000L,
	}
}
