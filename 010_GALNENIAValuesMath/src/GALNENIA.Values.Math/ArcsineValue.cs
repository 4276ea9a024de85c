/*
 * Registers an arcsine value plugin with a single source slot and computes its output by passing
 * the filled source series to TA.ArcSin; fetching and filling that source is left to the
 * UnaryExpression base.
 */
namespace GALNENIA.Values.Math.Trigonometry
{
	using System;
	using CydaRo.SDK;
	using CydaRo.SDK.Plugins;
	using CydaRo.SDK.Analytics;
	using GALNENIA.Values.Math.Resources;

	#region ArcSineValue

	[Serializable]
	public class ArcsineValue : UnaryExpression
	{
		#region Declaration

		/// <summary>
		/// Registration record built from the type, the localized display name and ResultType; Item
		/// returns this same instance for every object.
		/// </summary>
		public static readonly PluginItem PluginInfo = new PluginItem (typeof (ArcsineValue), PluginType.Value, Properties.Resources.sArcsineValue, ArcsineValue.ResultType);
		public const long InputTypes = 15L;
		public const long ResultType = 2L;
		/// <summary>
		/// One slot, captioned Source, that accepts only the plugin types whose bits are set in
		/// InputTypes.
		/// </summary>
		private static readonly PluginListItem[] listItems			= new PluginListItem[]	{new PluginListItem (PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Normal, new TypeStyles(ArcsineValue.InputTypes))};

		#endregion

		#region PluginFormat

		public override PluginItem Item
		{
			get
            {
                return ArcsineValue.PluginInfo;
            }
		}

		public override PluginListItem[] ListItems
		{
			get
            {
                return ArcsineValue.listItems;
            }
		}

		protected override string TextFormat
		{
			get
            {
                return Properties.Resources.sArcsineFormat;
            }
		}

		public override int TopicId
		{
			get
			{
                return 8962;
			}
		}
        
		#endregion

		#region EvaluationPlugin

		public override bool Calculate(ref DoubleSeries result, ISeries source)
        {
			return TA.ArcSin(ref result, source);
        }
        
        #endregion
	}
	#endregion
}
