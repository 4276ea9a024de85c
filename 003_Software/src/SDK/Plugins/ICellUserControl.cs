/*
 * Declares the control hosting a CellPlugin, with calls to invalidate the cell (with an update
 * flag), update it and end drawing.
 */
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for ICellUserControl.
	/// </summary>
	public interface				ICellUserControl	: IPluginEditParent
	{
		CellPlugin		Cell
		{
			get;
			set;
		}
		void			EndDraw();
		void			InvalidateCell(bool bUpdate);
		void			UpdateCell();
	}
}
