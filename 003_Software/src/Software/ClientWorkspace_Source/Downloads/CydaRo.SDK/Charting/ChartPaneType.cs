using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart pane types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum ChartPaneType
	{
		/// <summary>
		/// Default and Auto are aliases of None (0), so the value cannot say which name was used.
		/// </summary>
		None, Box, Chart, Default = None, Auto = None
	}
}
