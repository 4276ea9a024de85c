using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK
{
	/// <summary>
	/// A delegate for a thread callback.
	/// </summary>
	public delegate void TRReplyCallback(ThreadRequest request);
}
