using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using A;
using System.Xml.Serialization;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// Plugin to evaluate two expressions and determine the result of dividing
	/// the first by the second
	/// </summary>
	[Serializable]
	public class DivideValue : BinaryExpression
	{
		/// <summary>
		/// The types of this plugin when serialized
		/// </summary>
		public const long SerializedTypes = 15L;

		/// <summary>
		/// The types handled directly by this plugin instance
		/// </summary>
		public const long HandledTypes = 2305843009213693954L;

		/// <summary>
		/// The plugin item
		/// </summary>
		static public readonly PluginItem TypeItem = new PluginItem(
			typeof(DivideValue), PluginType.Value,
			Properties.Resources.sDivideValue, HandledTypes);

		/// <summary>
		/// Plugin item properties
		/// </summary>
		static readonly PluginListItem[] PluginListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Left, 
					PluginListItemStyle.Percent, new TypeStyles(SerializedTypes)),
				new PluginListItem(PluginType.Value, PropertyCaption.Right,
					PluginListItemStyle.SameAsPrevious,
					new TypeStyles(SerializedTypes)),
			};

		/// <summary>
		/// Gets or sets the instance style of the plugin.
		/// Bit 61 represents the percent bit -- reflect the
		/// percent bit of the first plugin in our child plugin list
		/// </summary>
		[XmlIgnore]
		public override long InstanceStyle
		{
			// Bit 61 (mask 1L << 61 = 2305843009213693952) is recomputed from the left child on
			// every read, so while ChildPlugins is non-null whatever is stored for that bit is
			// overridden.
			get
			{
				long lInstanceStyle = base.InstanceStyle;
				PluginList list = ChildPlugins;
				// With no child list, the base value is returned unchanged, including any stored
				// bit 61.
				if (list != null)
				{
					ValuePlugin plugin = list[0] as ValuePlugin;
					// Only child 0 decides; the right operand's percent bit is ignored. A child 0
					// that is not a ValuePlugin clears the bit.
					if (plugin != null && (plugin.InstanceStyle & 2305843009213693952L) != 0)
					{
						lInstanceStyle |= 2305843009213693952L;
					}
					else
					{
						lInstanceStyle &= ~2305843009213693952L;
					}
				}
				return lInstanceStyle;
			}
			set
			{
				// Writes go straight to the base, so a bit 61 written here does not survive a read
				// while children exist.
				base.InstanceStyle = value;
			}
		}

		/// <summary>
		/// The plugin item
		/// </summary>
		public override PluginItem Item
		{
			get { return TypeItem; }
		}

		/// <summary>
		/// Go with the context-dependent text for a <b>DivideValue</b>, but allow
		/// wrapping if necessary
		/// </summary>
		protected override bool AllowWrap
		{
			// Returns true instead of the default so the text of this plugin may wrap.
			get { return true; }
		}

		/// <summary>
		/// Plugin item properties
		/// </summary>
		public override PluginListItem[] ListItems
		{
			get { return PluginListItems; }
		}

		/// <summary>
		/// The text format for this plugin type
		/// </summary>
		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sDivideFormat;
			}
		}

		/// <summary>
		/// The help topic for this plugin type
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8240;
			}
		}

		/// <summary>
		/// The heart of the evaluation
		/// </summary>
		/// <param name="A">Result series</param>
		/// <param name="B">First input series</param>
		/// <param name="C">Second input series</param>
		/// <returns><b>true</b> if the evaluation succeeds, <b>false</b> otherwise</returns>

		public override bool Calculate(ref DoubleSeries A,
			ISeries B, ISeries C)
		{
			// The flag from TA.Divide is returned unchanged. B is divided by C, so swapping them
			// changes the result.
			return TA.Divide(ref A, B, C);
		}

	}

}
