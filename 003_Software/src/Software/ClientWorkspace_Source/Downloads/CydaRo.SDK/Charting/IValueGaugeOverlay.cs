using System.Windows.Forms;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

// don't declare this type for analytics
namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Value gauge overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IValueGaugeOverlay : IOverlay, IPluginListParent, IPluginParent, ILockObject, IMessageHandler
	{
		/// <summary>
		/// Value gauge sizes itself based on content.
		/// </summary>
		bool SizeToFit { get; set; }
	}
}
