using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Interface for a control containing cells.
	/// </summary>
	public interface ICellParent
	{
		/// <summary>
		/// Cell was changed (value only, not change attribute)
		/// </summary>
		/// <param name="cell">cell that changed</param>
		/// <param name="change">change style</param>
		void CellChanged (Cell cell, CellChangeStyle change);

		/// <summary>
		/// Determine drop down style of cell.
		/// </summary>
		/// <param name="cell">current cell</param>
		/// <returns>style</returns>
		CellDropStyle CellDropDownStyle(Cell cell);

		/// <summary>
		/// Font to use for drawing text in cell.
		/// </summary>
		/// <param name="cell">cell</param>
		/// <param name="bBold">use bold version of font</param>
		Font CellFont (Cell cell, bool bBold);

		/// <summary>
		/// Control to host drop down button.
		/// </summary>
		/// <param name="cell">current cell</param>
		/// <returns>parent control</returns>
		Control CellParentControl(Cell cell);

		/// <summary>
		/// Get the self link for the cell.
		/// This can be used to let the caller be able to start saving to database, or run some
		/// analysis on the symbol in the cell or what ever it wants.
		/// </summary>
		/// <param name="cell">cell with link</param>
		IDataLink CellSelfLink(Cell cell);

		/// <summary>
		/// Copy cell contents to clipboard.
		/// </summary>
		/// <param name="cell">cell to copy from</param>
		void CopyCell(Cell cell);

		/// <summary>
		/// Edit cell.
		/// </summary>
		/// <param name="cell">cell to edit</param>
		bool EditCell(Cell cell);

		/// <summary>
		/// Determine if a cell is enabled.
		/// Setting the ReadOnly attribute tells the cell NOT to edit, but an editing owner
		/// may want to have a way to draw differently, so we've added this as a more generic
		/// call to let cells draw differently if needed.
		/// </summary>
		/// <param name="cell">cell to test</param>
		/// <returns>true if cell is enabled</returns>
		bool IsCellEnabled(Cell cell);

		/// <summary>
		/// Parse cell.
		/// </summary>
		/// <param name="cell">cell to parse</param>
		void ParseCell(Cell cell);

		/// <summary>
		/// Paste from clipboard.
		/// </summary>
		/// <param name="cell">cell to paste to</param>
		void PasteCell(Cell cell);

		/// <summary>
		/// Pick cell.
		/// For some reason an edit button or other picking methods can pick the cell.
		/// </summary>
		/// <param name="cell">cell to pick</param>
		void PickCell(Cell cell);
	}
}
