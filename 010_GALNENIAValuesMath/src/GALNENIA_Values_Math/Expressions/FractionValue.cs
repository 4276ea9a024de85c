/*
 * Defines a one-input expression plugin whose result series comes from TA.Fraction applied to its
 * single source. TheItem and theListItems are static and shared by all instances. The framework
 * reads them through Item and ListItems, and the one Source entry limits which values may be
 * plugged in by the BaseTypeRequired styles.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Expressions
{
    /// <summary> FractionValue plugin class.
    /// <P><PRE>XInfoData: ValueID=8270; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Expressions; Groupname=GALNENIA.Values.Math.Expressions; </PRE>
    /// </summary>
    [Serializable]
    public class FractionValue : UnaryExpression
    {
        public const Int64 TypeStyles = 2L;
        public const Int64 BaseTypeRequired = 15L;

        public FractionValue() {}
        
        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(FractionValue), PluginType.Value, Properties.Resources.sFractionValue, TypeStyles);

        /// <summary>
        /// The single Source input uses the same BaseTypeRequired value as the other one-input
        /// expressions here.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired))
            };


        public override PluginItem Item
        {
            get { return FractionValue.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return FractionValue.theListItems; }
        }
		
        protected override string TextFormat { get { return Properties.Resources.sFractionFormat; } }
		/// <summary>
		/// 8270 is the same number as the ValueID above.
		/// </summary>
		public override int TopicId { get { return 8270; } }	


        //---- IDoubleValue Implementation -----------------------------

        public override bool Calculate(ref DoubleSeries results, ISeries input)
        {
            // Whatever TA.Fraction returns is returned as is; no other work happens here.
            return TA.Fraction(ref results, input);
        }
    }
}
