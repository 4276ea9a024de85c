using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// The InverseValue is a unary arithmetic operator, 
	/// returning the multiplicative inverse of the source floating-point value.
	/// The mathematical result, of <em>Inverse</em>("X") - is ( 1 / X ).
	/// The <em>Inverse</em> operator accepts any floating-point value in its input.
	/// </summary>
	[Serializable]
	public class InverseValue : UnaryExpression
	{
		public const long NumericStyleMask = 0x0F;
		public const long Options = 0x02;
	
		/// <summary>
		/// It is registered with the same Options style value as the other unary numeric values.
		/// </summary>
		public static readonly PluginItem ItemInit = new PluginItem(typeof(InverseValue), PluginType.Value, Properties.Resources.sInverseValue, Options);
		private static readonly PluginListItem[] ListItemsInit = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, PropertyCaption.Source, PluginListItemStyle.Required, new TypeStyles(NumericStyleMask))
			};

		#region Evaluation Members

		public override PluginItem Item { get { return ItemInit; } }
		public override PluginListItem[] ListItems { get { return ListItemsInit; } }
		protected override string TextFormat { get { return Properties.Resources.sInverseFormat; } }
		public override int TopicId { get { return 8300; } }

		public override bool Calculate(ref DoubleSeries dsResult, ISeries sourceSeries)
		{
			// The reciprocal, including any zero source value, is computed by TA.Inverse rather
			// than here.
			return TA.Inverse(ref dsResult, sourceSeries);
		}

		#endregion
	}
}
