/*
 * Declares the owner of a data-link reference list: it exposes the manager, the list and the
 * list's items, and answers whether a given IDataLink is used.
 */
using Microsoft.Win32;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for IDataLinkRefListParent.
	/// </summary>
	public interface IDataLinkRefListParent
	{
		DataLinkManager		DataLinkManager
		{
			get;
		}
		DataLinkRefList		DataLinkRefList
		{
			get;
		}
		bool				IsDataLinkUsed(IDataLink link);
		DataLinkRefListItem[]	ListItems
		{
			get;
		}
	}
}
