using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using A;

namespace GALNENIA.Values.Math.Operators
{
	/// <summary>
	/// Plugin to evaluate two expressions and determine if one is greater than
	/// the other
	/// </summary>
	[Serializable]
	public class GreaterThanOperator : BinaryOperator
	{
		/// <summary>
		/// The types of this plugin when serialized
		/// </summary>
		public const long SerializedTypes = 0xB180000F;

		/// <summary>
		/// The types handled directly by this plugin instance
		/// </summary>
		public const long HandledTypes = 134217728L;

		/// <summary>
		/// The plugin item
		/// </summary>
		static public readonly PluginItem TypeItem = new PluginItem(
			typeof(GreaterThanOperator), PluginType.Value,
			PluginNames.GreaterThanOperator, HandledTypes);

		/// <summary>
		/// The plugin type-specific list items
		/// </summary>
		static readonly PluginListItem[] PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Left, 0,
					new TypeStyles(SerializedTypes)),
				new PluginListItem(PluginType.Value, PropertyCaption.Right,
					PluginListItemStyle.SameAsPrevious,
					new TypeStyles(SerializedTypes)),
			};

		/// <summary>
		/// The plugin item
		/// </summary>
		public override PluginItem Item
		{
			get { return TypeItem; }
		}

		/// <summary>
		/// Get the plugin type specific list items
		/// </summary>
		public override PluginListItem[] ListItems
		{
			// Both items accept SerializedTypes 0xB180000F. That literal exceeds int.MaxValue, so
			// it is a uint widened to long and stays positive (2978021391). Its low bits 0xF equal
			// the 15 used by the expression plugins. HandledTypes (1L << 27) is not among its
			// bits.
			get { return PluginListItems; }
		}

		/// <summary>
		/// Get the text format for this plugin type
		/// </summary>
		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sGreaterThanFormat;
			}
		}

		/// <summary>
		/// Get the help topic for this plugin type
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8530;
			}
		}

		/// <summary>
		/// The heart of the evaluation
		/// </summary>
		/// <param name="A">Result series</param>
		/// <param name="B">First input series</param>
		/// <param name="C">Second input series</param>
		/// <returns><b>true</b> if the evaluation succeeds, <b>false</b> otherwise</returns>

		public override bool Operate(ref BoolSeries A,
			ISeries B, ISeries C)
		{
			// Fills a BoolSeries rather than a DoubleSeries. The flag from TA.GreaterThan is
			// returned unchanged. B is tested against C, so swapping them gives a less-than test.
			return TA.GreaterThan(ref A, B, C);
		}
	}
}
