namespace App.Interop
{
	/// <summary>
	/// What a <see cref="FileTableBase"/> file holds.
	/// </summary>
	public enum StorageKind
	{
		Table = 1,
		Index = 2,
	}
}
