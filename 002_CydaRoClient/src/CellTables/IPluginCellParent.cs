namespace CydaRo.Client.CellTables
{
	/// <summary>
	/// The control hosting a cell table, as its cells see it.
	/// </summary>
	public interface IPluginCellParent : ICellTable
	{
		void ForceItemDraw(CellItem ci);

		void InvalidateCells(bool bGetData, CellMult mult);

		void InvalidateCells(bool bGetData, CellMultPair mults);
	}
}
