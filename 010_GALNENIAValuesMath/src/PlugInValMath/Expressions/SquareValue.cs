using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// Valueplugin which produces an output series of Square values
	/// </summary>
	[System.Serializable]
	public class SquareValue : UnaryExpression
	{
		// Class variables
		public static readonly PluginItem m_ThisPlugin = new PluginItem(typeof(SquareValue), PluginType.Value, Properties.Resources.sSquareValue, CurrentAbilityId);
		/// <summary>
		/// One slot, read as index 0 by UnaryExpression.Evaluate and defaulted to the close value.
		/// </summary>
		private static readonly PluginListItem[] m_PluginListItems =
			new PluginListItem[]
				{
	                new PluginListItem(PluginType.Value, PropertyCaption.Source, new TypeStyles(SourceTypeStyles)),
	            };

		/// <summary>
		/// Type styles accepted from the source plugin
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
			// Formatted with a single argument, the child text; any placeholder above {0} throws
			// FormatException.
			get { return Properties.Resources.sSquareFormat; }
		}

		/// <summary>
		/// Topic Id
		/// </summary>
		public override int TopicId
		{
			get { return 8400; }
		}

		/// <summary>
		/// Evaluate the derived function for this source data
		/// </summary>
		/// <param name="output">Series to hold the evaluation results</param>
		/// <param name="source">the underlying Source series</param>
		/// <returns>Evaluation result</returns>
		public override bool Calculate(ref DoubleSeries output, ISeries source)
		{
			// This runs only after a successful source fill. Output is passed by ref and may be
			// replaced, and the returned flag becomes the Evaluate result.
			return TA.Square(ref output, source);
		}
	}
}
