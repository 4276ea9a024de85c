/*
 * Bit flags for a grid row's enabled, selected, expanded, disposed and parent-update states.
 */
using System;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Row style.
	/// </summary>
	[Flags]
	public enum GridRowStyle
	{
		None			= 0x00000000,
		Enabled			= 0x00000001,
		Selected		= 0x00000002,
		Expanded		= 0x00000004,
		Disposed		= 0x00000008,
		UpdateParent	= 0x00000010
	}
}
