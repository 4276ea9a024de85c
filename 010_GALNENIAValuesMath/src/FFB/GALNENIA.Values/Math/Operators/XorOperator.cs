using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// Plugin to determine whether exactly one of two conditions is true
	/// </summary>
	[Serializable]
	public class XorOperator : BinaryLogOperator
	{
		public const long ConditionTypes = 134217728L;

		public static readonly PluginItem az = new PluginItem(typeof(XorOperator), PluginType.Value, Properties.Resources.sXorOperator, ConditionTypes);
		private static readonly PluginListItem[] listItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Condition, PluginListItemStyle.Normal, new TypeStyles(ConditionTypes)),
				new PluginListItem(PluginType.Value, PropertyCaption.Condition2, PluginListItemStyle.Link, new TypeStyles(ConditionTypes))
			};

		public override PluginItem Item { get { return az; } }
		public override PluginListItem[] ListItems { get { return listItems; } }
		protected override string TextFormat { get { return Properties.Resources.sXorFormat; } }
		public override int TopicId { get { return 8630; } }

		public override bool Operate(ref BoolSeries result, BoolSeries first, BoolSeries second)
		{
			return TA.Xor(ref result, first, second);
		}
	}
}
