using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Range
{
	/// <summary>
	/// Value plugin which holds an expression within a minimum and a maximum
	/// </summary>
	[Serializable]
	public class ClampValue : TrinaryExpression
	{
		public const long SourceTypeStyles = 15L;
		public const long CurrentAbilityId = 2L;

		public static readonly PluginItem bh = new PluginItem(typeof(ClampValue), PluginType.Value, Properties.Resources.sClampValue, CurrentAbilityId);
		private static readonly PluginListItem[] m_PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Normal, new TypeStyles(SourceTypeStyles)),
				new PluginListItem(PluginType.Value, PropertyCaption.Minimum, PluginListItemStyle.Link, new TypeStyles(SourceTypeStyles)),
				new PluginListItem(PluginType.Value, PropertyCaption.Maximum, PluginListItemStyle.Link, new TypeStyles(SourceTypeStyles))
			};

		public override PluginItem Item { get { return bh; } }
		public override PluginListItem[] ListItems { get { return m_PluginListItems; } }
		protected override string TextFormat { get { return Properties.Resources.sClampFormat; } }
		public override int TopicId { get { return 8730; } }

		public override bool MH(ref DoubleSeries A, ISeries B, ISeries C, ISeries D)
		{
			return TA.Clamp(ref A, B, C, D);
		}
	}
}
