/*
 * Extends the plugin container for cells. It tracks a settable active CellPlugin, opens editing
 * for a cell, shows a cell context menu at a point, and finds the nearest cell for a given
 * CellPluginStyle.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for ICellPluginContainer.
	/// </summary>
	public interface ICellPluginContainer	: IPluginContainer
	{
		CellPlugin		ActiveCell
		{
			get;
			set;
		}
		void			EditCell(CellPlugin cell);
		CellPlugin		GetNearestCell(CellPlugin cell, CellPluginStyle style);
		void			ShowCellContextMenu(CellPlugin cell, Point pt);
	}
}
