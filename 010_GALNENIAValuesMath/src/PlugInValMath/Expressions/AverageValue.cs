using A;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// Value plugin which produces an output series of Average values
	/// </summary>
	[System.Serializable]
	public class AverageValue : BinaryExpression
	{
		// Class variables
		public static readonly PluginItem m_ThisPlugin = new PluginItem(typeof(AverageValue), PluginType.Value, Properties.Resources.sAverageValue, CurrentAbilityId);
        /// <summary>
        /// There are two slots to match the two series that BinaryExpression.Evaluate reads by
        /// index; both accept SourceTypeStyles.
        /// </summary>
        private static readonly PluginListItem[] m_PluginListItems =
            new PluginListItem[]
                {
                    new PluginListItem(PluginType.Value, PropertyCaption.Source, new TypeStyles(SourceTypeStyles)),
                    new PluginListItem(PluginType.Value, PropertyCaption.Source2, PluginListItemStyle.Additional, new TypeStyles(SourceTypeStyles))
                };

		/// <summary>
		/// Type styles accepted from the source plugins
		/// </summary>
		public const long SourceTypeStyles = 15L;

		/// <summary>
		/// This must be kept here
		/// </summary>
		public const long CurrentAbilityId = 2L;

		/// <summary>
		/// Plugin item which describes this plugin
		/// </summary>
		public override PluginItem Item { get { return m_ThisPlugin; } }

		/// <summary>
		/// Enumeration containing the plugins which can be plugged into this one as child plugins,
		/// along with the item strings which describe each hole, together with the kind of plugin expected
		/// to be plugged in.
		/// </summary>
		public override PluginListItem[] ListItems { get { return m_PluginListItems; } }

		/// <summary>
		/// Text format string
		/// </summary>
		protected override string TextFormat
		{
			// Formatted with the two child texts as {0} and {1}; a third placeholder would throw.
			get { return Properties.Resources.sAverageFormat; }
		}

		/// <summary>
		/// Topic Id
		/// </summary>
		public override int TopicId
		{
			get { return 8230; }
		}

		/// <summary>
		/// Evaluate the derived function for this source data
		/// </summary>
		/// <param name="output">Series to hold the evaluation results</param>
		/// <param name="source1">first source input series</param>
		/// <param name="source2">second source input series</param>
		/// <returns>Evaluation result</returns>
		public override bool Calculate(ref DoubleSeries output, ISeries source1, ISeries source2)
		{
			// This is reached only after both sources filled successfully, and its return value
			// becomes the result of Evaluate. Output is passed by ref, so the call may replace the
			// series.
			return TA.Average(ref output, source1, source2);
		}

	}
}
