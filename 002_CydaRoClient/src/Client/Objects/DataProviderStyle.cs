using System;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The instance styles of a provider object.
	/// </summary>
	[Flags]
	public enum DataProviderStyle : long
	{
		None = 0x00,
		Active = 0x01,
	}
}
