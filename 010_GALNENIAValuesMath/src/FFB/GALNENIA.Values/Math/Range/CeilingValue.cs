using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Range
{
	/// <summary>
	/// Value plugin which produces an output series of Ceiling values
	/// </summary>
	[Serializable]
	public class CeilingValue : UnaryExpression
	{
		public const long SourceTypeStyles = 15L;
		public const long CurrentAbilityId = 2L;

		public static readonly PluginItem bb = new PluginItem(typeof(CeilingValue), PluginType.Value, Properties.Resources.sCeilingValue, CurrentAbilityId);
		private static readonly PluginListItem[] m_PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, new TypeStyles(SourceTypeStyles))
			};

		public override PluginItem Item { get { return bb; } }
		public override PluginListItem[] ListItems { get { return m_PluginListItems; } }
		protected override string TextFormat { get { return Properties.Resources.sCeilingFormat; } }
		public override int TopicId { get { return 8720; } }

		public override bool Calculate(ref DoubleSeries output, ISeries source)
		{
			return TA.Ceiling(ref output, source);
		}
	}
}
