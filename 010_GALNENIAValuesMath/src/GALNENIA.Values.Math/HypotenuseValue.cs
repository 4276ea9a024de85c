/*
 * Registers a hypotenuse value plugin with two numeric slots, side A and side B, and produces its
 * output by passing both filled series to TA.Hypotenuse; filling the inputs is left to the
 * BinaryExpression base.
 */
namespace GALNENIA.Values.Math.Expressions
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Plugins;
	using CydaRo.SDK.Analytics;
	using GALNENIA.Values.Math.Resources;

	#region HypotenuseValue

	[Serializable]
	public class HypotenuseValue : BinaryExpression
	{
		#region Declaration

		/// <summary>
		/// Display name comes from resources and the declared result type from ResultType.
		/// </summary>
		public static readonly PluginItem PluginInfo = new PluginItem (typeof (HypotenuseValue), PluginType.Value, Properties.Resources.sHypotenuseValue, HypotenuseValue.ResultType);
		public const long InputTypes = 15L;
        public const long ResultType = 2L;
		/// <summary>
		/// Both slots accept the types set in InputTypes; the second, side B, uses the Link style.
		/// </summary>
		private static readonly PluginListItem[] listItems			= new PluginListItem[]	{new PluginListItem (PluginType.Value, Properties.Resources.sSideA, PluginListItemStyle.Normal, new TypeStyles(HypotenuseValue.InputTypes)),
																					 new PluginListItem (PluginType.Value, Properties.Resources.sSideB, PluginListItemStyle.Link, new TypeStyles(HypotenuseValue.InputTypes))};

		#endregion

		#region PluginFormat

		public override PluginItem Item
		{
			get
            {
                return HypotenuseValue.PluginInfo;
            }
		}

		public override PluginListItem[] ListItems
		{
			get
            {
                return HypotenuseValue.listItems;
            }
		}

		protected override string TextFormat
		{
			get
            {
                return Properties.Resources.sHypotenuseFormat;
            }
		}

		public override int TopicId
		{
			get
            {
                return 8280;
            }
		}

		#endregion

		#region EvaluationPlugin

		/// <summary>
		/// first is side A and second is side B, in slot order.
		/// </summary>
		public override bool Calculate(ref DoubleSeries result, ISeries first, ISeries second)
        {
			return TA.Hypotenuse(ref result, first, second);
        }

		#endregion

	}
	#endregion
}
