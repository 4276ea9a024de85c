using System;

using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Values.Math.Trigonometry
{
	/// <summary>
	/// The Arccosine value is a unary operator that converts a floating-point value into
	/// the angle, expressed in radians, whose cosine is the floating-point source value.
	/// </summary>
	[Serializable]
	public class ArccosineValue : UnaryExpression
	{
		public const long NumericStyleMask = 0x0F;
		public const long Options = 0x02;
	
		public static readonly PluginItem ItemInit = new PluginItem(typeof(ArccosineValue), PluginType.Value, Properties.Resources.sArccosineValue, Options);
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required, new TypeStyles(NumericStyleMask))
			};

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sArccosineFormat; } }
		public override int TopicId { get { return 8960; } }

		/// <summary>
		/// All element work is done by TA.ArcCos. This override only selects that function, and its
		/// return value is the success flag.
		/// </summary>
		public override bool Calculate(ref DoubleSeries dsResult, ISeries sourceSeries)
		{
			return TA.ArcCos(ref dsResult, sourceSeries);
		}
	}
}
