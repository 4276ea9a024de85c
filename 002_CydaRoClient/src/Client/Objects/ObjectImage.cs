namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The images of the object types in the object library.
	/// </summary>
	public enum ObjectImage
	{
		None,
		Group,
		OpenGroup,
		Cell,
		Indicator,
		Market,
		Portfolio,
		Provider,
		Scan,
		Screen,
		Signal,
		Strategy,
		SymbolList,
		Value,
		Window,
		Workspace,
	}
}
