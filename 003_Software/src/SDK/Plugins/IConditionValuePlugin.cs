using CydaRo.SDK.Analytics;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IConditionValuePlugin.
	/// </summary>
	public interface IConditionValuePlugin : IValuePlugin
	{
		bool			Condition
		{
			get;
			set;
		}
	}
}
