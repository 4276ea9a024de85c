using Microsoft.Win32;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for ILinkOwnerParent.
	/// </summary>
	public interface ILinkOwnerParent
	{
		string	OwnerName
		{
			get;
		}
	}
}
