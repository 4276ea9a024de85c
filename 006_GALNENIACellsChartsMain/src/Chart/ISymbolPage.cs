namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// A page of a cell that shows one symbol at a time.
	/// </summary>
	public interface ISymbolPage
	{
	}
}
