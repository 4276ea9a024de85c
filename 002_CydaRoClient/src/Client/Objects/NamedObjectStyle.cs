using System;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The state flags of a library object.
	/// </summary>
	[Flags]
	public enum NamedObjectStyle
	{
		None = 0x00,
		Loaded = 0x01,
		Modified = 0x02,
		System = 0x04,
	}
}
