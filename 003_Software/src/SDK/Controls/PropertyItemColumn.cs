namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for PropertyItemColumn.
	/// </summary>
	public enum					PropertyItemColumn
	{
		/// <summary>
		/// Values are zero-based: Name is 0 and Value is 1.
		/// </summary>
		Name = 0,
		Value = 1,
	}
}
