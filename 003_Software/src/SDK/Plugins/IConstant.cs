namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IConstant.
	/// </summary>
	public interface IConstant
	{
		bool			IsConstant
		{
			get;
		}
	}
}
