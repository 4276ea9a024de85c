/*
 * Declares a named, coloured cell link. It belongs to a CellLinkManager, carries a read-only ID,
 * points at a settable CellPlugin, and tracks its InUse and Linked states separately.
 */
using Microsoft.Win32;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for ICellLink.
	/// </summary>
	public interface ICellLink : ISettableObject
	{
		CellPlugin		Cell
		{
			get;
			set;
		}
		CellLinkManager	CellLinkManager
		{
			get;
		}
		System.Drawing.Color	Color
		{
			get;
			set;
		}
		int				ID
		{
			get;
		}
		bool			InUse
		{
			get;
			set;
		}
		bool			Linked
		{
			get;
			set;
		}
		string			Name
		{
			get;
			set;
		}
	}
}
