/*
 * Hands the host the plugin items this assembly offers, plus a version. The class holds no fields,
 * so both properties work their result out on each read. Items gathers the static plugin item
 * declared on each constant, expression, operator, range, statistics and trigonometry class, in
 * those groups, into one array. A plugin class whose item is left out of that array is not offered
 * to the host by this provider, even though its class is compiled here.
 */
using System;
using CydaRo.SDK.Plugins;
using GALNENIA.Values.Math.Constants;
using GALNENIA.Values.Math.Expressions;
using GALNENIA.Values.Math.Operators;
using GALNENIA.Values.Math.Range;
using GALNENIA.Values.Math.Statistics;
using GALNENIA.Values.Math.Trigonometry;
using A;

namespace GALNENIA.Values.Math
{
	/// <summary>
	/// Supplies the plugin items of this assembly to the host
	/// </summary>
	public class PluginProvider : IPluginProvider
	{
		/// <summary>
		/// The plugin items provided by this assembly
		/// </summary>
		public PluginItem[] Items
		{
			// A new array is built on every read, so a caller that replaces entries in the
			// returned array does not change what later reads return.
			get
			{
				// Each entry is read from a static field of its plugin class, so reading Items
				// runs those classes' static initializers if they have not yet run.
				PluginItem[] items = new PluginItem[]
					{
						NotDefinedConstant.TheItem,
						PiConstant.A,
						AbsoluteValue.TheItem,
						AddValue.et,
						AverageValue.m_ThisPlugin,
						DivideValue.TypeItem,
						ExponentValue.Instance,
						FactorialValue.TypeItem,
						FractionValue.TheItem,
						HypotenuseValue.PluginInfo,
						IntegerValue.PluginItem,
						InverseValue.ItemInit,
						Log10Value.PluginItem,
						LogNValue.m_ThisPlugin,
						ModValue.TypeItem,
						MultiplyValue.PluginItem,
						NegateValue.Instance,
						PercentChangeValue.PluginInfo,
						PowerValue.PluginItem,
						RoundValue.ItemInit,
						SignValue.TheItem,
						SquareRootValue.PluginItem,
						SquareValue.m_ThisPlugin,
						SubtractValue.Instance,
						AndOperator.TheItem,
						EqualOperator.bf,
						GreaterEqualOperator.TheItem,
						GreaterThanOperator.TypeItem,
						IfThenElseOperator.ItemInit,
						InRangeOperator.ItemInit,
						LessEqualOperator.ItemInit,
						LessThanOperator.bd,
						NotEqualOperator.PluginInfo,
						NotOperator.ItemInit,
						OrOperator.PluginInfo,
						OutOfRangeOperator.TheItem,
						XorOperator.az,
						AbsRangeValue.PluginItem,
						CeilingValue.bb,
						ClampValue.bh,
						FloorValue.m_ThisPlugin,
						MaximumValue.PluginItem,
						MinimumValue.PluginItem,
						CorrelationValue.TheItem,
						CovarianceValue.ItemInit,
						DispersionValue.TypeItem,
						KurtosisValue.PluginInfo,
						LinearRegressionValue.PluginItem,
						MeanDeviationValue.TypeItem,
						MedianValue.TheItem,
						MidrangeValue.ax,
						RSquaredValue.TheItem,
						SkewnessValue.ItemInit,
						StandardDeviationValue.PluginInfo,
						StandardErrorValue.ItemInit,
						VarianceValue.TheItem,
						ArccosineValue.ItemInit,
						ArcsineValue.PluginInfo,
						ArctangentValue.PluginItem,
						ArctangentYXValue.PluginItem,
						CosineValue.m_ThisPlugin,
						DegreesToRadiansValue.PluginItem,
						HyperbolicArccosineValue.TheItem,
						HyperbolicArcsineValue.PluginItem,
						HyperbolicArctangentValue.PluginItem,
						HyperbolicCosineValue.PluginItem,
						HyperbolicSineValue.Instance,
						HyperbolicTangentValue.TheItem,
						RadiansToDegreesValue.Instance,
						SineValue.m_ThisPlugin,
						TangentValue.TypeItem,
					};
				return items;
			}
		}

		/// <summary>
		/// The version of this plugin provider
		/// </summary>
		public Version Version
		{
			// Reports VersionInfo.Current as is, so this provider's version always matches
			// whatever VersionInfo gives.
			get { return VersionInfo.Current; }
		}
	}
}
