/*
 * Defines a constant plugin whose number is always NaN; the one static TheItem descriptor is
 * handed out by Item for every instance, and TextFormat and TopicId supply its display format and
 * help topic.
 */
using System;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Constants
{
    /// <summary> NotDefinedConstant plugin class.
    /// <P><PRE>XInfoData: ValueID=8110; Help=""; FormatString=""; Group=GALNENIA.Values.Math.Constants; Groupname=GALNENIA.Values.Math.Constants; </PRE>
    /// </summary>
    [Serializable]
    public class NotDefinedConstant : ConstantNumberValue
    {
        public const Int64 TypeStyles = 2449958197289549826L;

        public NotDefinedConstant() {}

        //---- ConstantNumberValue Implementation -----------------------------

        public static readonly PluginItem TheItem  =
            new PluginItem(typeof(NotDefinedConstant), PluginType.Value, PluginNames.NotDefined, TypeStyles);

        public override PluginItem Item
        {
            get { return NotDefinedConstant.TheItem; }
        }
		

        protected override string TextFormat { get { return Properties.Resources.sNotDefinedFormat; } }
		/// <summary>
		/// 8110 is the same number as the ValueID in the class summary.
		/// </summary>
		public override int TopicId { get { return 8110; } }	


        //---- DoubleConstant -----------------------------

        protected override double Value
        {
            // NaN carries through arithmetic as NaN and compares false with every number, so
            // anything built on this constant stays undefined rather than becoming zero.
            get { return double.NaN; }
        }
    }
}
