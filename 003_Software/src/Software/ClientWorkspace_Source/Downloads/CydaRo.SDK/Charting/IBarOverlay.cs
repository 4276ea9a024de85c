using System.Windows.Forms;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

// don't declare this type for analytics
namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Bar or stick overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IBarOverlay : IOverlay, IPluginListParent, IPluginParent, ILockObject, IMessageHandler
	{
		/// <summary>
		/// Show close part.
		/// </summary>
		bool ShowClose { get; set;}

		/// <summary>
		/// Show open part.
		/// </summary>
		bool ShowOpen { get; set;}

		/// <summary>
		/// Use down color.
		/// </summary>
		bool UseDownColor { get; set;}

		/// <summary>
		/// Use Open/Close colors.
		/// </summary>
		bool UseOpenCloseColors { get; set;}
	}
}
