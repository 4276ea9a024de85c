using System;
using System.Linq;
using A;
using CydaRo.Client;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>The overlay and chart style plug-ins of GALNENIA.Overlays.Basic, as the client's plug-in manager loads them.</summary>
	[Collection("Client")]
	public class OverlaysBasicTests : IDisposable
	{
		readonly TestHost host;

		public OverlaysBasicTests(ClientFixture fixture)
		{
			host = new TestHost(fixture.Folder);
			PSSDK.PluginHost = host;
			ClientEnvironment.Initialize(ClientType.FullSupport);
			PSSDK.SetActive(true);
		}

		public void Dispose()
		{
			PSSDK.SetActive(false);
			ClientEnvironment.Shutdown();
			PSSDK.PluginHost = null;
			Assert.Empty(host.Errors);
		}

		[Fact]
		public void TheProviderListsItsStylesAndOverlaysInTheirSlots()
		{
			Assert.Equal("GALNENIA.Overlays.Basic.Charting.ChartFill", PluginItems.ChartFill.Type.FullName);
			Assert.Equal("GALNENIA.Overlays.Basic.Charting.ChartLine", PluginItems.ChartLine.Type.FullName);
			Assert.Equal("GALNENIA.Overlays.Basic.Charting.ChartPoint", PluginItems.ChartPoint.Type.FullName);
			string[] overlays = { PluginNames.AreaFillOverlay, PluginNames.BarOverlay, PluginNames.CandlestickOverlay, PluginNames.ConditionOverlay,
				PluginNames.ConditionFillOverlay, PluginNames.HistogramOverlay, PluginNames.LineOverlay, PluginNames.PointLineOverlay,
				PluginNames.RangeFillOverlay, PluginNames.TextOverlay, PluginNames.ThresholdFillOverlay, PluginNames.ValueGaugeOverlay };
			foreach (string name in overlays)
				Assert.Equal("GALNENIA.Overlays.Basic", PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, name).Type.Assembly.GetName().Name);
		}
	}
}
