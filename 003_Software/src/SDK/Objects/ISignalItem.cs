using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for ISignalItem.
	/// </summary>
	public interface ISignalItem	: IEvaluator, IMessageHandler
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
