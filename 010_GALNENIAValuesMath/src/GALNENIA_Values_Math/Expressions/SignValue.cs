/*
 * Defines a one-input expression plugin that forwards its source series to TA.Sign and writes into
 * the shared results series it is given. Its descriptor and input list are static fields built
 * once. Item and ListItems expose them, so every SignValue reports the same single Source input
 * with the BaseTypeRequired type styles.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Expressions
{
    /// <summary> SignValue plugin class.
    /// <P><PRE>XInfoData: ValueID=8390; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Expressions; Groupname=GALNENIA.Values.Math.Expressions; </PRE>
    /// </summary>
    [Serializable]
    public class SignValue : UnaryExpression
    {
        public const Int64 TypeStyles = 2L;
        public const Int64 BaseTypeRequired = 15L;

        public SignValue() {}

        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(SignValue), PluginType.Value, Properties.Resources.sSignValue, TypeStyles);

        /// <summary>
        /// A single NotStatic Source input, the same layout the other one-input expressions use.
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.NotStatic, new TypeStyles(BaseTypeRequired)) 
            };

        public override PluginItem Item
        {
            get { return SignValue.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return SignValue.theListItems; }
        }
	
        protected override string TextFormat { get { return Properties.Resources.sSignFormat; } }
		/// <summary>
		/// 8390 is the same number as the ValueID above.
		/// </summary>
		public override int TopicId { get { return 8390; } }	


        //---- IDoubleValue Implementation -----------------------------

        public override bool Calculate(ref DoubleSeries results, ISeries input)
        {
            // results is passed by ref, so TA.Sign may replace the series the caller holds; its
            // bool is returned unchanged.
            return TA.Sign(ref results, input);
        }
    }
}
