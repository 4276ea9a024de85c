namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IObjectRefListParent.
	/// </summary>
	public interface IObjectRefListParent
	{
		ObjectRefList			ObjectRefList
		{
			get;
		}
		ObjectRefListItem[]		ListItems
		{
			get;
		}
	}
}
