/*
 * Defines a three-input range-test plugin that passes a Source series with Minimum and Maximum
 * series to TA.OutOfRange and returns a boolean series. All three inputs are checked against the
 * same BaseTypeRequired. Its own type style equals the one AndOperator accepts, so its output can
 * serve as an And condition.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Operators
{
    /// <summary> OutOfRangeOperator plugin class.
    /// <P><PRE>XInfoData: ValueID=8620; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Operators; Groupname=GALNENIA.Values.Math.Operators; </PRE>
    /// </summary>
    [Serializable]
    public class OutOfRangeOperator : RangeOperator
    {
		public const Int64 TypeStyles = 134217728L;
        public const Int64 BaseTypeRequired = 2977955855L;

        public OutOfRangeOperator() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =new PluginItem(typeof(OutOfRangeOperator), PluginType.Value, Properties.Resources.sOutOfRangeOperator, TypeStyles);

        /// <summary>
        /// Source comes first and is not indented; Minimum and Maximum follow, indented, in that
        /// order.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired)),
                new PluginListItem(PluginType.Value, PropertyCaption.Minimum, PluginListItemStyle.Indented, new TypeStyles(BaseTypeRequired)), 
                new PluginListItem(PluginType.Value, PropertyCaption.Maximum, PluginListItemStyle.Indented, new TypeStyles(BaseTypeRequired))
            };


        public override PluginItem Item
        {
            get { return OutOfRangeOperator.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return OutOfRangeOperator.theListItems; }
        }

        protected override string TextFormat { get { return Properties.Resources.sOutOfRangeFormat; } }
		/// <summary>
		/// 8620 is the same number as the ValueID above.
		/// </summary>
		public override int TopicId { get { return 8620; } }	

        //---- IBoolValue Implementation -------------------------------

        public override bool NH(ref BoolSeries results, ISeries input, ISeries min, ISeries max)
        {
            // The series are forwarded as input, min, max, and TA.OutOfRange's bool is returned
            // unchanged.
            return TA.OutOfRange(ref results, input, min, max);
        }
     }
}
