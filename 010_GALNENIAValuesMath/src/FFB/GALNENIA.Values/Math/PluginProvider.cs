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
			get
			{
				PluginItem[] items = new PluginItem[]
					{
						NotDefinedConstant.ek,
						PiConstant.A,
						AbsoluteValue.ec,
						AddValue.et,
						AverageValue.i,
						DivideValue.TypeItem,
						ExponentValue.bo,
						FactorialValue.TypeItem,
						FractionValue.ee,
						HypotenuseValue.y,
						IntegerValue.dj,
						InverseValue.ch,
						Log10Value.dn,
						LogNValue.d,
						ModValue.TypeItem,
						MultiplyValue.cp,
						NegateValue.bm,
						PercentChangeValue.ag,
						PowerValue.cv,
						RoundValue.cb,
						SignValue.ep,
						SquareRootValue.dl,
						SquareValue.k,
						SubtractValue.bk,
						AndOperator.er,
						EqualOperator.bf,
						GreaterEqualOperator.ea,
						GreaterThanOperator.TypeItem,
						IfThenElseOperator.cf,
						InRangeOperator.bw,
						LessEqualOperator.cl,
						LessThanOperator.bd,
						NotEqualOperator.s,
						NotOperator.bu,
						OrOperator.ae,
						OutOfRangeOperator.dy,
						XorOperator.az,
						AbsRangeValue.dh,
						CeilingValue.bb,
						ClampValue.bh,
						FloorValue.a,
						MaximumValue.ct,
						MinimumValue.cr,
						CorrelationValue.en,
						CovarianceValue.cj,
						DispersionValue.TypeItem,
						KurtosisValue.p,
						LinearRegressionValue.dq,
						MeanDeviationValue.TypeItem,
						MedianValue.dw,
						MidrangeValue.ax,
						RSquaredValue.du,
						SkewnessValue.cn,
						StandardDeviationValue.ac,
						StandardErrorValue.cd,
						VarianceValue.el,
						ArccosineValue.bz,
						ArcsineValue.aa,
						ArctangentValue.df,
						ArctangentYXValue.dd,
						CosineValue.f,
						DegreesToRadiansValue.db,
						HyperbolicArccosineValue.ei,
						HyperbolicArcsineValue.ds,
						HyperbolicArctangentValue.cz,
						HyperbolicCosineValue.cx,
						HyperbolicSineValue.bq,
						HyperbolicTangentValue.eg,
						RadiansToDegreesValue.bs,
						SineValue.m,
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
			get { return VersionInfo.Current; }
		}
	}
}
