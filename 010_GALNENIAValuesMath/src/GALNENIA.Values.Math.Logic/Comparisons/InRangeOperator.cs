/*
 * Declares the in-range comparison as a range plugin with three child slots (source, minimum and
 * maximum), all accepting the same InRangeStyles, and forwards the per-point test to TA.InRange,
 * which writes into a BoolSeries.
 */
using System;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// The InRange operator is a comparison operator,
	/// whose value is 'True' if <em>leftSeries</em>
	/// has a value between that of <em>minSeries</em> and <em>maxSeries</em>. 
	/// </summary>
	[Serializable]
	public class InRangeOperator : RangeOperator
	{
		public const long InRangeStyles = 0xB180000F;
		public const long LogicalStyleId = 0x08000000;

		/// <summary>
		/// The item registers under LogicalStyleId, while InRangeStyles only constrains what its
		/// three inputs accept.
		/// </summary>
		public static readonly PluginItem ItemInit = new PluginItem(typeof(InRangeOperator), PluginType.Value, Properties.Resources.sInRangeOperator, LogicalStyleId);
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required, new TypeStyles(InRangeStyles)),
				new PluginListItem(PluginType.Value, PropertyCaption.Minimum, PluginListItemStyle.Optional, new TypeStyles(InRangeStyles)),
				new PluginListItem(PluginType.Value, PropertyCaption.Maximum, PluginListItemStyle.Optional, new TypeStyles(InRangeStyles))
			};

		#region BinaryOperator Members

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sInRangeFormat; } }
		public override int TopicId { get { return 8560;	} }

		/// <summary>
		/// Passes the series straight through in order, so leftSeries, middleSeries and rightSeries
		/// become the first, second and third series arguments of TA.InRange; its return value is
		/// returned unchanged.
		/// </summary>
		public override bool NH(ref BoolSeries bsResult, ISeries leftSeries, ISeries middleSeries, ISeries rightSeries)
		{
			return TA.InRange(ref bsResult, leftSeries, middleSeries, rightSeries);
		}

		#endregion
	}
}
