/*
 * Registers a percent-change value plugin comparing a source series against a base series through
 * TA.PercentChange, with filling left to the BinaryExpression base; new instances default to close
 * as the source and open as the base.
 */
namespace GALNENIA.Values.Math.Expressions
{
    using System;
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using CydaRo.SDK.Analytics;
    using GALNENIA.Values.Math.Resources;

	#region PercentChangeValue

	[Serializable]
	public class PercentChangeValue : BinaryExpression
	{
		#region Declaration

		/// <summary>
		/// Unlike the sibling plugins, the display name comes from PluginNames rather than this
		/// assembly's resources.
		/// </summary>
		public static readonly PluginItem PluginInfo = new PluginItem (typeof (PercentChangeValue), PluginType.Value, PluginNames.PercentChange, PercentChangeValue.ResultType);
		public const long InputTypes = 15L;
		public const long ResultType = 2L;
		/// <summary>
		/// Slot 0 is the source and slot 1, captioned from resources, is the base; Calculate
		/// receives them in that order.
		/// </summary>
		private static readonly PluginListItem[] listItems			= new PluginListItem[]	{new PluginListItem (PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Normal, new TypeStyles(PercentChangeValue.InputTypes)),
																					 new PluginListItem (PluginType.Value, Properties.Resources.sBase, PluginListItemStyle.Link, new TypeStyles(PercentChangeValue.InputTypes))};

		#endregion

		#region PluginFormat

		public override PluginItem Item
		{
			get
            {
                return PercentChangeValue.PluginInfo;
            }
		}

		public override PluginListItem[] ListItems
		{
			get
            {
                return PercentChangeValue.listItems;
            }
		}

		protected override string TextFormat
		{
			get
            {
                return Properties.Resources.sPercentChangeFormat;
            }
		}

		public override int TopicId
		{
			get
            {
                return 8360;
            }
		}

        #endregion

		#region EvaluationPlugin

		public override bool Calculate(ref DoubleSeries result, ISeries source, ISeries baseSeries)
        {
			// Argument order matters: source first, base second.
			return TA.PercentChange(ref result, source, baseSeries);
        }

        #endregion

        #region PluginPropertyItem
		
		/// <summary>
		/// Slot indexes match listItems: 0 is the source, 1 is the base.
		/// </summary>
		public override void SetDefaultSources()
		{
			PluginList evaluationPlugins = this.ChildPlugins;
			evaluationPlugins.SetPlugin(0, PluginItems.CloseValue);
			evaluationPlugins.SetPlugin(1, PluginItems.OpenValue);
		}

		#endregion

	}
	#endregion
}
