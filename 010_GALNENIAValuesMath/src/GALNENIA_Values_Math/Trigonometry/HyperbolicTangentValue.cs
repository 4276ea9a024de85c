/*
 * Defines a one-input expression plugin that forwards its source series to TA.TanH and returns
 * what that call reports. Its descriptor and single-entry input list are static fields shared by
 * all instances. Item and ListItems return them, so each HyperbolicTangentValue reports one Source
 * input checked against BaseTypeRequired.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Trigonometry
{
    /// <summary> HyperbolicTangentValue plugin class.
    /// <P><PRE>XInfoData: ValueID=8995; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Expressions; Groupname=GALNENIA.Values.Math.Expressions; </PRE>
    /// </summary>
    [Serializable]
    public class HyperbolicTangentValue : UnaryExpression
    {
		public const Int64 TypeStyles = 2L;
        public const Int64 BaseTypeRequired = 15L;

        public HyperbolicTangentValue() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(HyperbolicTangentValue), PluginType.Value, Properties.Resources.sHyperbolicTangentValue, TypeStyles);

        /// <summary>
        /// A single Source input, using the same style value as the other expressions.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired))
            };

        public override PluginItem Item
        {
            get { return HyperbolicTangentValue.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return HyperbolicTangentValue.theListItems; }
        }
	
        protected override string TextFormat { get { return Properties.Resources.sHyperbolicTangentFormat; } }
		/// <summary>
		/// 8995 is the same number as the ValueID in the summary.
		/// </summary>
		public override int TopicId { get { return 8995; } }	


        //---- IDoubleValue Implementation -----------------------------

        public override bool Calculate(ref DoubleSeries results, ISeries input)
        {
            // The bool from TA.TanH goes straight back to the caller; results may be replaced
            // through the ref.
            return TA.TanH(ref results, input);
        }
   }
}
