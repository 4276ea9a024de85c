/*
 * Long-based style flags. PluginTypeMask is HasDisplayInfo | Tracker, 0x0003, so style &
 * PluginTypeMask keeps only the two low bits; for example 0x0006 gives 0x0002. Base equals None.
 */
using System;
using System.Reflection;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for CellPluginStyle.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true), Flags]
	public enum CellPluginStyle : long
	{
		None = 0x0000
	   ,HasDisplayInfo = 0x0001
	   ,Tracker = 0x0002
	   ,ReadOnly = 0x0003
	   ,Publishable = 0x0004
	   ,PluginTypeMask = HasDisplayInfo | Tracker
	   ,Base = None
	}
}
