namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The folders of the object library.
	/// </summary>
	public enum LibraryFolder
	{
		Root,
		Deleted,
		System,
		User,
	}
}
