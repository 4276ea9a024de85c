using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IScreenItem.
	/// </summary>
	public interface IScreenItem	: IEvaluator, IMessageHandler
	{
		bool			Enabled
		{
			get;
			set;
		}
		string			Text
		{
			get;
			set;
		}
	}
}
