/*
 * Defines a one-input expression plugin that passes a source series to TA.Abs and returns what
 * that call reports. The static TheItem and theListItems are built once and shared by every
 * instance. Item and ListItems hand them to the plugin framework, and theListItems declares the
 * single Source input and the type styles it accepts.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Expressions
{
    /// <summary> AbsoluteValue plugin class.
    /// <P><PRE>XInfoData: ValueID=8210; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Expressions; Groupname=GALNENIA.Values.Math.Expressions; </PRE>
    /// </summary>
    [Serializable]
    public class AbsoluteValue : UnaryExpression
    {
		public const Int64 TypeStyles = 2L;
        public const Int64 BaseTypeRequired = 15L;

        public AbsoluteValue() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(AbsoluteValue), PluginType.Value, Properties.Resources.sAbsValue, TypeStyles);

        /// <summary>
        /// One entry, so the expression takes exactly one child, checked against BaseTypeRequired.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired))
            };


        public override PluginItem Item
        {
            get { return AbsoluteValue.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return AbsoluteValue.theListItems; }
        }
        
        protected override string TextFormat { get { return Properties.Resources.sAbsFormat; } }
		/// <summary>
		/// 8210 is the same number as the ValueID in the class summary.
		/// </summary>
		public override int TopicId { get { return 8210; } }	


        //---- IDoubleValue Implementation -----------------------------

        public override bool Calculate(ref DoubleSeries results, ISeries input)
        {
            // The bool from TA.Abs is passed back unchanged as this plugin's result.
            return TA.Abs(ref results, input);
        }
	}
}
