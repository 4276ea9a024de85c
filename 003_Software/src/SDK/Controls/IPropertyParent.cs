namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for IPropertyParent.
	/// </summary>
	public interface IPropertyParent
	{
		string				Name
		{
			get;
		}
	}
}
