using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// The less-equal operator is a logical operator,
	/// whose value is 'True' if <em>leftSeries</em>
	/// has a value that is less than or equal to that of <em>rightSeries</em>. 
	/// </summary>
	[Serializable]
	public class LessEqualOperator : BinaryOperator
	{
		public const long CompareStyles = 0xB180000F;
		public const long LogicalStyleId = 0x08000000;

		public static readonly PluginItem ItemInit = new PluginItem(typeof(LessEqualOperator), PluginType.Value, Properties.Resources.sLessEqualOperator, LogicalStyleId);
		/// <summary>
		/// Only the left operand is required. The right slot is optional and accepts the same
		/// styles.
		/// </summary>
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Left, PluginListItemStyle.Required, new TypeStyles(CompareStyles)),
				new PluginListItem(PluginType.Value, PropertyCaption.Right, PluginListItemStyle.Optional, new TypeStyles(CompareStyles))
			};

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sLessEqualFormat; } }
		public override int TopicId { get { return 8571; } }

		/// <summary>
		/// Both operands go straight to TA.LessEqual. bsResult receives the comparison, and the
		/// return value is its success flag.
		/// </summary>
		public override bool Operate(ref BoolSeries bsResult, ISeries leftSeries, ISeries rightSeries)
		{
			return TA.LessEqual(ref bsResult, leftSeries, rightSeries);
		}
	}
}
