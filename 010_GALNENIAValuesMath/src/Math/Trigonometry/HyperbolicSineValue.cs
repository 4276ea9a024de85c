/*
 * Declares two single-source value plugins, HyperbolicSineValue and RadiansToDegreesValue, built
 * on one pattern. Each has a static PluginItem registered with InstanceRequires 2, one required
 * Source slot limited by style 15, and resource-backed caption and format strings. Calculate
 * forwards the source series to TA.SinH or TA.RadiansToDegrees and returns that call's result as
 * is.
 */
using System;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using GALNENIA.Values.Math.Properties;

namespace GALNENIA.Values.Math.Trigonometry
{
	#region HyperbolicSineValue
	[Serializable]
	public class HyperbolicSineValue : UnaryExpression
	{

		public const long GlobalStyle = 15L;
		public const long InstanceRequires = 2L;

		public HyperbolicSineValue()
		{
		}

		/// <summary>
		/// The caption is read from resources once, during type initialization, while TextFormat is
		/// read again on each access.
		/// </summary>
		public static readonly PluginItem Instance = new PluginItem(typeof(HyperbolicSineValue),PluginType.Value,Properties.Resources.sHyperbolicSineValue,InstanceRequires);

		private static readonly PluginListItem[] ListPluginItems = new PluginListItem[] 
		{
			new PluginListItem(PluginType.Value,PropertyCaption.Source,PluginListItemStyle.TypeRequired,new TypeStyles(GlobalStyle))
		};

		#region Public Properties
		public override PluginItem Item{get{return Instance;}}
		public override PluginListItem[] ListItems{get{return ListPluginItems;}}
		protected override string TextFormat{get{return Properties.Resources.sHyperbolicSineFormat;}}
		public override int TopicId{get{return 8991;}}
		#endregion
		#region Public Procedures
		/// <summary>
		/// No argument checking happens here; target goes by ref, so the callee may replace the
		/// caller's series object.
		/// </summary>
		public override bool Calculate(ref DoubleSeries target,ISeries source)
		{
			return TA.SinH(ref target,source);
		}
		#endregion
	}
	#endregion
	#region RadiansToDegreesValue
	[Serializable]
	public class RadiansToDegreesValue : UnaryExpression
	{
		public const long GlobalStyle = 15L;
		public const long InstanceRequires = 2L;

		public RadiansToDegreesValue()
		{
		}

		public static readonly PluginItem Instance = new PluginItem(typeof(RadiansToDegreesValue),PluginType.Value,Properties.Resources.sRadiansToDegreesValue,InstanceRequires);

		private static readonly PluginListItem[] ListPluginItems = new PluginListItem[] 
		{
			new PluginListItem(PluginType.Value,PropertyCaption.Source,PluginListItemStyle.TypeRequired,new TypeStyles(GlobalStyle))
		};

		#region Public Properties
		public override PluginItem Item{get{return Instance;}}
		public override PluginListItem[] ListItems{get{return ListPluginItems;}}
		protected override string TextFormat{get{return Properties.Resources.sRadiansToDegreesFormat;}}
		public override int TopicId{get{return 8985;}}
		#endregion Public Properties
		#region Public Procedures
		/// <summary>
		/// Same forwarding as HyperbolicSineValue.Calculate, with TA.RadiansToDegrees deciding the
		/// result.
		/// </summary>
		public override bool Calculate(ref DoubleSeries target,ISeries source)
		{
			return TA.RadiansToDegrees(ref target,source);
		}
		#endregion Public Procedures
	}
	#endregion RadiansToDegreesValue
}
