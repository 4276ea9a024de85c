using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using A;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// Plugin to evaluate the remainder of dividing two expressions
	/// </summary>
	[Serializable]
	public class ModValue : BinaryExpression
	{
		/// <summary>
		/// The types of this plugin when serialized
		/// </summary>
		public const long SerializedTypes = 15L;

		/// <summary>
		/// The types handled directly by this plugin instance
		/// </summary>
		public const long HandledTypes = 2L;

		/// <summary>
		/// The plugin item
		/// </summary>
		static public readonly PluginItem TypeItem = new PluginItem(
			typeof(ModValue), PluginType.Value,
			Properties.Resources.sModValue, HandledTypes);

		/// <summary>
		/// The plugin type-specific list items
		/// </summary>
		static readonly PluginListItem[] PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, 0,
					new TypeStyles(SerializedTypes)),
				new PluginListItem(PluginType.Value, PropertyCaption.Source2,
					PluginListItemStyle.SameAsPrevious,
					new TypeStyles(SerializedTypes)),
			};

		/// <summary>
		/// The plugin item
		/// </summary>
		public override PluginItem Item { get { return TypeItem; } }

		/// <summary>
		/// The plugin type-specific list items
		/// </summary>
		public override PluginListItem[] ListItems
		{
			// Unlike DivideValue, the first item has style 0 rather than Percent, and this class
			// does not override InstanceStyle. The array is shared by all instances.
			get { return PluginListItems; }
		}

		/// <summary>
		/// The text format for this plugin type
		/// </summary>
		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sModFormat;
			}
		}

		/// <summary>
		/// The help topic for this plugin type
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8330;
			}
		}

		/// <summary>
		/// The heart of the evaluation
		/// </summary>
		/// <param name="A">Result series</param>
		/// <param name="B">First input series</param>
		/// <param name="C">Second input series</param>
		/// <returns><b>true</b> if the evaluation succeeds, <b>false</b> otherwise</returns>
		public override bool Calculate(ref DoubleSeries A, ISeries B, ISeries C)
		{
			// B and C are passed in the order received. A remainder is not symmetric, so swapping
			// them changes the result. The flag from TA.Mod is returned unchanged, and there is no
			// zero-divisor check here.
			return TA.Mod(ref A, B, C);
		}

	}

}
