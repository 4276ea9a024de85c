using System;
using System.Windows.Forms;
using System.Drawing;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Text overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface ITextOverlay : IOverlay, IPluginListParent, IPluginParent, ILockObject, IMessageHandler
	{
		/// <summary>
		/// Alignment.
		/// </summary>
		StringAlignment Alignment { get; set; }

		/// <summary>
		/// Decimal places.
		/// </summary>
		int DecimalPlaces { get; set; }

		/// <summary>
		/// Show updates.
		/// </summary>
		bool ShowUpdates { get; set; }
	}
}
