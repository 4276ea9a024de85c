using System;

namespace App.Interop
{
	/// <summary>
	/// Options of a <see cref="FileTableBase"/> file.
	/// </summary>
	[Flags]
	public enum StorageFlags
	{
		None = 0,
		Shared = 1,
		Default = Shared,
	}
}
