/*
 * Defines a two-input logical operator plugin that combines two boolean series through TA.And.
 * Both inputs require the same type style, TypeStyles, that the plugin itself is created with. An
 * AndOperator's output is therefore accepted as another AndOperator's input, so conditions can be
 * chained to any depth.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Operators
{
    /// <summary> AndOperator plugin class.
    /// <P><PRE>XInfoData: ValueID=8510; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Operators; Groupname=GALNENIA.Values.Math.Operators; </PRE>
    /// </summary>
    [Serializable]
    public class AndOperator : BinaryLogOperator
    {
		/// <summary>
		/// The same value is used for the plugin's own style and for both inputs' required style.
		/// </summary>
		public const Int64 TypeStyles = 134217728L;
		
		public AndOperator() {}

        
        //---- SourceValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(AndOperator), PluginType.Value, Properties.Resources.sAndOperator, TypeStyles);

        /// <summary>
        /// Condition is the first input and Condition2 the second, indented one; both take
        /// TypeStyles(TypeStyles).
        /// </summary>
        private static readonly PluginListItem[] theListItems = 
            {
                new PluginListItem(PluginType.Value, PropertyCaption.Condition, PluginListItemStyle.NotStatic, new TypeStyles(TypeStyles)), 
                new PluginListItem(PluginType.Value, PropertyCaption.Condition2, PluginListItemStyle.Indented, new TypeStyles(TypeStyles))
            };


        public override PluginItem Item
        {
            get { return AndOperator.TheItem; }
        }

        public override PluginListItem[] ListItems
        {
            get { return AndOperator.theListItems; }
        }

        protected override string TextFormat
        { get { return Properties.Resources.sAndFormat; } }
		/// <summary>
		/// 8510 is the same number as the ValueID above.
		/// </summary>
		public override int TopicId { get { return 8510; } }	


        //---- IBoolValue Implementation -------------------------------

        public override bool Operate(ref BoolSeries results, BoolSeries left, BoolSeries right)
        {
            // The inputs already arrive as BoolSeries, and TA.And's bool is returned unchanged.
            return TA.And(ref results, left, right);
        }
     }
}
