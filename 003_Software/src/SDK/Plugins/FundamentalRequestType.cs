using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for FundamentalRequestType.
	/// </summary>
	public enum FundamentalRequestType
	{
		/// <summary>
		/// None is 0, the default; Initialize is 1.
		/// </summary>
		None=0,
		Initialize,
	}
}
