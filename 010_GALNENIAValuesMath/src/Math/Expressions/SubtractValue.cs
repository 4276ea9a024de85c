/*
 * Declares three value plugins for math expressions: SubtractValue, which takes two operands, and
 * NegateValue and ExponentValue, which take one source each. Each class exposes a static
 * PluginItem that registers the type with its resource caption and InstanceRequires flags. A
 * static slot list describes its child inputs, and a Calculate override hands the input series to
 * the TA routine of the same name, returning its result. Only SubtractValue changes its style: it
 * copies one high bit from its left child into its own InstanceStyle.
 */
using System;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using GALNENIA.Values.Math.Properties;

namespace GALNENIA.Values.Math.Expressions
{
	#region SubtractValue
	/// <summary>
	/// Binary expression with a Left and a Right slot; Calculate passes both operand series to
	/// TA.Subtract in that order.
	/// </summary>
	[Serializable]
	public class SubtractValue : BinaryExpression
	{
		/// <summary>
		/// Mask 15 (bits 0 to 3) passed through TypeStyles to both operand slots.
		/// </summary>
		public const long GlobalStyle = 15L;
		/// <summary>
		/// Equals 2305843009213693952, the bit InstanceStyle copies from the left child, plus 2,
		/// the value the single-source classes use on its own.
		/// </summary>
		public const long InstanceRequires = 2305843009213693954L;

		public SubtractValue()
		{
		}

		/// <summary>
		/// Built once during type initialization, so the sSubtractValue caption uses whatever
		/// Resources.Culture holds at that moment and ignores later culture changes; Item returns
		/// this one object for every instance.
		/// </summary>
		public static readonly PluginItem Instance = new PluginItem(typeof(SubtractValue),PluginType.Value,Properties.Resources.sSubtractValue,InstanceRequires);

		/// <summary>
		/// Shared by all instances and returned as the same array by ListItems, so writing into it
		/// would change every SubtractValue. Left is marked TypeIsDefault and Right
		/// SecondaryPlugin.
		/// </summary>
		private static readonly PluginListItem[] ListPluginItems = new PluginListItem[] 
		{
			new PluginListItem(PluginType.Value,PropertyCaption.Left,PluginListItemStyle.TypeIsDefault,new TypeStyles(GlobalStyle)),
			new PluginListItem(PluginType.Value,PropertyCaption.Right,PluginListItemStyle.SecondaryPlugin,new TypeStyles(GlobalStyle))
		};

		#region Public Properties
		/// <summary>
		/// Kept out of XmlSerializer output because the getter derives part of its value from the
		/// children rather than only from what was stored.
		/// </summary>
		[XmlIgnore]
		public override long InstanceStyle
		{
			get 
			{
				long instanceStyle = base.InstanceStyle;
				PluginList childPlugins = base.ChildPlugins;
				// With no child list the base style is returned as is. Otherwise bit 61 is forced
				// to match child 0. Example: base 15 with a left child whose style has that bit
				// gives 15 | 2305843009213693952. The same base with a left child lacking it, or
				// with a child 0 that is not a ValuePlugin, gives 15 even if the base already
				// carried the bit.
				if (childPlugins != null)
				{
					ValuePlugin leftItem = childPlugins[0] as ValuePlugin;
					if (leftItem != null && (leftItem.InstanceStyle & 2305843009213693952L) != 0L)
						instanceStyle |= 2305843009213693952L;
					else
						instanceStyle &= ~2305843009213693952L;
				}
				return instanceStyle;
			}
			// Stores the value unchanged; since the getter overrides bit 61, reading back may not
			// return the number that was set.
			set
			{
				base.InstanceStyle = value;
			}
		}
		public override PluginItem Item{get{return Instance;}}

		/// <summary>
		/// Among these classes only SubtractValue overrides AllowWrap; the single-source ones keep
		/// the base behaviour.
		/// </summary>
		protected override bool AllowWrap{get{return true;}}
		public override PluginListItem[] ListItems{get{return ListPluginItems;}}
		/// <summary>
		/// Looked up on every read, so unlike the caption in Instance it follows later changes to
		/// Resources.Culture.
		/// </summary>
		protected override string TextFormat{get{return Properties.Resources.sSubtractFormat;}}
		public override int TopicId{get{return 8420;}}
		#endregion Public Properties
		#region Public Procedures
		/// <summary>
		/// Target is passed by ref, so the callee may replace the caller's series object; there are
		/// no checks on the sources here, and TA.Subtract's return value is the result.
		/// </summary>
		public override bool Calculate(ref DoubleSeries target,ISeries source1,ISeries source2)
		{
			return TA.Subtract(ref target,source1,source2);
		}
		#endregion Public Procedures
	}
	#endregion  SubtractValue
	#region  NegateValue
	/// <summary>
	/// Single-source expression whose only slot, Source, is marked TypeRequired; it keeps the
	/// inherited InstanceStyle and forwards the source to TA.Negate.
	/// </summary>
	[Serializable]
	public class NegateValue : UnaryExpression
	{
		public const long GlobalStyle = 15L;
		public const long InstanceRequires = 2L;

		public NegateValue()
		{
		}

		public static readonly PluginItem Instance = new PluginItem(typeof(NegateValue),PluginType.Value,Properties.Resources.sNegateValue,InstanceRequires);

		private static readonly PluginListItem[] ListPluginItems = new PluginListItem[] 
		{
			new PluginListItem(PluginType.Value,PropertyCaption.Source,PluginListItemStyle.TypeRequired,new TypeStyles(GlobalStyle))
		};

		#region Public Properties
		public override PluginItem Item{get{return Instance;}}
		public override PluginListItem[] ListItems{get{return ListPluginItems;}}
		protected override string TextFormat{get{return Properties.Resources.sNegateFormat;}}
		public override int TopicId{get{return 8350;}}
		#endregion Public Properties
		#region Public Procedures
		public override bool Calculate(ref DoubleSeries target,ISeries source)
		{ 
			return TA.Negate(ref target,source);
		}
		#endregion Public Procedures
	}
	#endregion  NegateValue
	#region  Exponent
	/// <summary>
	/// Same layout as NegateValue; it differs only in its caption and format resources, its topic
	/// id and the call to TA.Exponent.
	/// </summary>
	[Serializable]
	public class ExponentValue : UnaryExpression
	{
		public const long GlobalStyle = 15L;
		public const long InstanceRequires = 2L;

		public ExponentValue()
		{
		}

		public static readonly PluginItem Instance = new PluginItem(typeof(ExponentValue),PluginType.Value,Properties.Resources.sExponentValue,InstanceRequires);

		private static readonly PluginListItem[] ListPluginItems = new PluginListItem[] 
		{
			new PluginListItem(PluginType.Value,PropertyCaption.Source,PluginListItemStyle.TypeRequired,new TypeStyles(GlobalStyle))
		};

		#region Public Properties
		public override PluginItem Item{get{return Instance;}}
		public override PluginListItem[] ListItems{get{return ListPluginItems;}}
		protected override string TextFormat{get{return Properties.Resources.sExponentFormat;}}
		public override int TopicId{get{return 8250;}}
		#endregion Public Properties
		#region Public Procedures
		public override bool Calculate(ref DoubleSeries target,ISeries source)
		{ 
			return TA.Exponent(ref target,source);
		}
		#endregion Public Procedures
	}
	#endregion
}
