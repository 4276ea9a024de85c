/*
 * Declares the owner of a cell-link reference list: it exposes the manager, the list and the
 * list's items, and answers whether a given ICellLink is used.
 */
using Microsoft.Win32;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for ICellLinkRefListParent.
	/// </summary>
	public interface ICellLinkRefListParent
	{
		CellLinkManager		CellLinkManager
		{
			get;
		}
		CellLinkRefList		CellLinkRefList
		{
			get;
		}
		bool				IsCellLinkUsed(ICellLink link);
		CellLinkRefListItem[]	ListItems
		{
			get;
		}
	}
}
