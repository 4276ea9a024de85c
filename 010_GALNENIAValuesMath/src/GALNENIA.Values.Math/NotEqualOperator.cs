/*
 * Registers a not-equal comparison that, through the numeric operator base, fills two DoubleSeries
 * from the Left and Right slots and hands them to TA.NotEqual to build the boolean result series.
 */
namespace GALNENIA.Values.Math.Operators
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Plugins;
	using CydaRo.SDK.Analytics;
	using GALNENIA.Values.Math.Resources;

	#region NotEqualOperator
	[Serializable]
	public class NotEqualOperator : BinaryOperator
	{
		public static readonly PluginItem PluginInfo 			= new PluginItem(typeof(NotEqualOperator), PluginType.Value, Properties.Resources.sNotEqualOperator, NotEqualOperator.ResultType);
		/// <summary>
		/// Bit mask of plugin types accepted by both the Left and Right slots.
		/// </summary>
		public const long InputTypes = 4286578703L;
		public const long ResultType = 134217728L;
		private static readonly PluginListItem[] listItems		= new PluginListItem[]	{new PluginListItem(PluginType.Value, PropertyCaption.Left, PluginListItemStyle.Normal, new TypeStyles(NotEqualOperator.InputTypes)),
																				 new PluginListItem(PluginType.Value, PropertyCaption.Right, PluginListItemStyle.Link, new TypeStyles(NotEqualOperator.InputTypes))};
		
		public override PluginItem Item
		{
			get
            {
                return NotEqualOperator.PluginInfo;
            }
		}

		public override PluginListItem[] ListItems
		{
			get
            {
                return NotEqualOperator.listItems;
            }
		}

		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sNotEqualFormat;
			}
		}

		public override int TopicId
		{
			get
			{
				return 8601;
			}
		}

		/// <summary>
		/// first comes from the Left slot and second from the Right slot, per the order of
		/// listItems and the base's child indexes 0 and 1.
		/// </summary>
		public override bool Operate(ref BoolSeries result, ISeries first, ISeries second)
        {
			return TA.NotEqual(ref result, first, second);
        }
	}
	#endregion
}
