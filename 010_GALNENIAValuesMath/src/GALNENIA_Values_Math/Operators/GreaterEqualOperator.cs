/*
 * Defines a two-input comparison plugin that passes Left and Right series to TA.GreaterEqual and
 * gets a boolean series back. Its own type style, 134217728, is the value AndOperator requires of
 * its inputs, so this result can be plugged into an And condition. Both of its own inputs are
 * checked against BaseTypeRequired instead.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
    /// <summary> GreaterEqualOperator plugin class.
    /// <P><PRE>XInfoData: ValueID=8531; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Operators; Groupname=GALNENIA.Values.Math.Operators; </PRE>
    /// </summary>
    [Serializable]
    public class GreaterEqualOperator : BinaryOperator
    {
		public const Int64 TypeStyles = 134217728L;
        public const Int64 BaseTypeRequired = 2977955855L;

        public GreaterEqualOperator() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(GreaterEqualOperator), PluginType.Value, Properties.Resources.sGreaterEqualOperator, TypeStyles);

        /// <summary>
        /// Left is the first input and Right the indented second; both use BaseTypeRequired.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Left, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired)),
                new PluginListItem(PluginType.Value, PropertyCaption.Right, PluginListItemStyle.Indented, new TypeStyles(BaseTypeRequired))
            };


        public override PluginItem Item
        {
            get { return GreaterEqualOperator.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return GreaterEqualOperator.theListItems; }
        }

        protected override string TextFormat { get { return Properties.Resources.sGreaterEqualFormat; } }
		/// <summary>
		/// 8531 is the same number as the ValueID above.
		/// </summary>
		public override int TopicId { get { return 8531; } }	

        //---- IBoolValue Implementation -------------------------------

        public override bool Operate(ref BoolSeries results, ISeries left, ISeries right)
        {
            // Unlike AndOperator, the inputs come in as ISeries rather than BoolSeries, and they
            // reach TA.GreaterEqual in left, right order.
            return TA.GreaterEqual(ref results, left, right);
        }
    }
}
