namespace CydaRo.SDK
{
	/// <summary>
	/// Defines the additional resolution given to the <see cref="E:CydaRo.SDK.Links.IDataLink.Indexing"/> event.
	/// </summary>
	public enum LinkResolution
	{
		/// <summary>
		/// The object is not resolved.
		/// </summary>
		None,
		/// <summary>
		/// Resolved via interval.
		/// </summary>
		Interval,
		/// <summary>
		/// Resolved via data source.
		/// </summary>
		Provider,
		/// <summary>
		/// Resolved via symbol.
		/// </summary>
		Symbol,
		/// <summary>
		/// Resolved via symbol list.
		/// </summary>
		SymbolList,
	}
}
