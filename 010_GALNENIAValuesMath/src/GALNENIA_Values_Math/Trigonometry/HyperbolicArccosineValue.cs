/*
 * Defines a one-input expression plugin that passes its source series to TA.ArcCosH and returns
 * that call's bool. TheItem and theListItems are static, built once and shared by every instance.
 * Item and ListItems hand them to the plugin framework, which sees one Source input limited to the
 * BaseTypeRequired styles.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Trigonometry
{
    /// <summary> HyperbolicArccosineValue plugin class.
    /// <P><PRE>XInfoData: ValueID=8961; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Expressions; Groupname=GALNENIA.Values.Math.Expressions; </PRE>
    /// </summary>
    [Serializable]
    public class HyperbolicArccosineValue : UnaryExpression
    {
		public const Int64 TypeStyles = 2L;
        public const Int64 BaseTypeRequired = 15L;

        public HyperbolicArccosineValue() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(HyperbolicArccosineValue), PluginType.Value, Properties.Resources.sHyperbolicArccosineValue, TypeStyles);

        /// <summary>
        /// One NotStatic Source input, the same as in the other one-input expressions.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired))
            };

        public override PluginItem Item
        {
            get { return HyperbolicArccosineValue.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return HyperbolicArccosineValue.theListItems; }
        }
	
        protected override string TextFormat { get { return Properties.Resources.sHyperbolicArccosineFormat; } }
		/// <summary>
		/// 8961 is the same number as the ValueID in the summary.
		/// </summary>
		public override int TopicId { get { return 8961; } }	


        //---- IDoubleValue Implementation -----------------------------

        public override bool Calculate(ref DoubleSeries results, ISeries input)
        {
            // results is passed by ref and TA.ArcCosH's bool is returned unchanged; no checks on
            // input values happen here.
            return TA.ArcCosH(ref results, input);
        }
    }
}
