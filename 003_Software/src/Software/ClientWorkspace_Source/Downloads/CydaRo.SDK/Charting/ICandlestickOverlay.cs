using System.Windows.Forms;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Candlestick overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface ICandlestickOverlay : IOverlay, IPluginListParent, IPluginParent, ILockObject, IMessageHandler
	{
		/// <summary>
		/// Show frame.
		/// </summary>
		bool ShowFrame { get; set;}

		/// <summary>
		/// Use down color.
		/// </summary>
		bool UseDownColor { get; set;}
	}
}
