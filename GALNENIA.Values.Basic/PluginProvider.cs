// The basic value plug-ins these parts need (bar fields, constants, Stochastic, Midpoint Gradient, Symbol, Net %), written from their callers.
using System;
using System.Reflection;
using CydaRo.SDK.Plugins;

[assembly: AssemblyVersion("2.3.5065")]
[assembly: PluginProvider("GALNENIA.Values.Basic.PluginProvider")]

namespace GALNENIA.Values.Basic
{
	/// <summary>
	/// Supplies the basic value plug-ins the SDK and the client look up by name
	/// </summary>
	public class PluginProvider : IPluginProvider
	{
		public PluginItem[] Items
		{
			get
			{
				return new PluginItem[]
					{
						CloseValue.TheItem,
						OpenValue.TheItem,
						HighValue.TheItem,
						LowValue.TheItem,
						VolumeValue.TheItem,
						NumberValue.TheItem,
						ColorValue.TheItem,
						DefaultColorValue.TheItem,
						TrueFalseConstant.TheItem,
						DateConstant.TheItem,
						TimeConstant.TheItem,
						DateTimeConstant.TheItem,
						TimeSpanConstant.TheItem,
						DayOfWeekConstant.TheItem,
						MonthConstant.TheItem,
						MarketSessionConstant.TheItem,
						StochasticValue.TheItem,
						MidpointGradientValue.TheItem,
						SymbolValue.TheItem,
						QuoteNetPercentValue.TheItem,
					};
			}
		}

		public Version Version
		{
			get { return VersionInfo.Current; }
		}
	}
}
