namespace GALNENIA.Cells.Basic.SignalItems
{
	/// <summary>
	/// The page an item editor shows: its inputs or its items.
	/// </summary>
	internal enum ItemDisplayType
	{
		Inputs,
		Items
	}
}
