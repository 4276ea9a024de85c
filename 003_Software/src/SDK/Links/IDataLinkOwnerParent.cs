using Microsoft.Win32;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for IDataLinkOwnerParent.
	/// </summary>
	public interface IDataLinkOwnerParent : ILinkOwnerParent
	{
		DataLinkManager DataLinkManager
		{
			get;
		}
	}
}
