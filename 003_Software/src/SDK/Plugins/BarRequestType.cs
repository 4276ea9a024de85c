using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for BarRequestType.
	/// </summary>
	public enum BarRequestType
	{
		/// <summary>
		/// None is 0 and the default; the rest count on from 1.
		/// </summary>
		None=0,
		Fill,
		MoveToReference,
		Scroll,
		ScrollToTime,
	}
}
