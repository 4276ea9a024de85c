using Microsoft.Win32;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for ICellLinkOwnerParent.
	/// </summary>
	public interface ICellLinkOwnerParent : ILinkOwnerParent
	{
		CellLinkManager CellLinkManager
		{
			get;
		}
	}
}
