using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// Plugin to determine whether the first of two expressions equals the second
	/// </summary>
	[Serializable]
	public class EqualOperator : BinaryOperator
	{
		public const long InputTypes = 4286578703L;
		public const long ResultType = 134217728L;

		public static readonly PluginItem bf = new PluginItem(typeof(EqualOperator), PluginType.Value, Properties.Resources.sEqualOperator, ResultType);
		private static readonly PluginListItem[] listItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Left, PluginListItemStyle.Normal, new TypeStyles(InputTypes)),
				new PluginListItem(PluginType.Value, PropertyCaption.Right, PluginListItemStyle.Link, new TypeStyles(InputTypes))
			};

		public override PluginItem Item { get { return bf; } }
		public override PluginListItem[] ListItems { get { return listItems; } }
		protected override string TextFormat { get { return Properties.Resources.sEqualFormat; } }
		public override int TopicId { get { return 8520; } }

		public override bool Operate(ref BoolSeries result, ISeries first, ISeries second)
		{
			return TA.Equal(ref result, first, second);
		}
	}
}
