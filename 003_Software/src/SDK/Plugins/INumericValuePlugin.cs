namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for INumericValuePlugin.
	/// </summary>
	public interface INumericValuePlugin : IValuePlugin
	{
		double			Value
		{
			get;
			set;
		}
	}
}
