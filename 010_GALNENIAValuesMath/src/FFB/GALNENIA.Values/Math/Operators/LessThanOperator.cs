using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// Plugin to determine whether the first of two expressions is less than the second
	/// </summary>
	[Serializable]
	public class LessThanOperator : BinaryOperator
	{
		public const long SerializedTypes = 0xB180000F;
		public const long HandledTypes = 134217728L;

		public static readonly PluginItem bd = new PluginItem(typeof(LessThanOperator), PluginType.Value, PluginNames.LessThanOperator, HandledTypes);
		private static readonly PluginListItem[] PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Left, 0, new TypeStyles(SerializedTypes)),
				new PluginListItem(PluginType.Value, PropertyCaption.Right, PluginListItemStyle.SameAsPrevious, new TypeStyles(SerializedTypes))
			};

		public override PluginItem Item { get { return bd; } }
		public override PluginListItem[] ListItems { get { return PluginListItems; } }
		protected override string TextFormat { get { return Properties.Resources.sLessThanFormat; } }
		public override int TopicId { get { return 8570; } }

		public override bool Operate(ref BoolSeries result, ISeries first, ISeries second)
		{
			return TA.LessThan(ref result, first, second);
		}
	}
}
