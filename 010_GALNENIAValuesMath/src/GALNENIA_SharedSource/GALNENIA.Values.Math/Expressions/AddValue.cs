/*
 * Adds two input series as a plugin value expression: Calculate hands both series to TA.Add, while
 * the static et item and listItems array register the type and describe its Left and Right inputs.
 * The InstanceStyle getter recomputes the R flag from the first child plugin on every read, so the
 * flag follows that child rather than the value last stored.
 */
namespace GALNENIA.Values.Math.Expressions
{
	using System;
	using System.Xml.Serialization;
	using CydaRo.SDK;
	using CydaRo.SDK.Analytics;
	using CydaRo.SDK.Plugins;

	/// <summary>
	/// Represents the sum of two values.
	/// </summary>
	[Serializable]
	public class AddValue : BinaryExpression
	{
		public const long A = 15L;
		public const long B = 2305843009213693954L;

		public AddValue()
			: base()
		{
		}

		public static readonly PluginItem et = new PluginItem(typeof(AddValue), PluginType.Value, Properties.Resources.sAddValue, B);
		private static readonly PluginListItem[] listItems = new PluginListItem[] {
			new PluginListItem(PluginType.Value, PropertyCaption.Left, PluginListItemStyle.D, new TypeStyles(A)),
			new PluginListItem(PluginType.Value, PropertyCaption.Right, PluginListItemStyle.A, new TypeStyles(A)),
		};

		[XmlIgnore()]
		public override long InstanceStyle
		{
			get
			{
				long inst = base.InstanceStyle;
				PluginList sub = this.ChildPlugins;
				if (sub != null)
				{
					// Only child 0 is checked. If it is not a ValuePlugin or lacks R, R is
					// cleared, so a stored R reads back unset. With no child list, the base value
					// is returned unchanged.
					CydaRo.SDK.Plugins.ValuePlugin vp = sub[0] as CydaRo.SDK.Plugins.ValuePlugin;
					if (vp != null && (vp.InstanceStyle & TypeStyles.R) != 0)
					{
						inst |= TypeStyles.R;
					}
					else
					{
						inst &= ~TypeStyles.R;
					}
				}
				return inst;
			}

			set { base.InstanceStyle = value; }
		}

		public override PluginItem Item
		{
			get { return et; }
		}

		protected override bool AllowWrap
		{
			get { return true; }
		}

		public override PluginListItem[] ListItems
		{
			get { return listItems; }
		}

		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sAddFormat;
			}
		}

		public override int TopicId
		{
			get { return 8220; }
		}

		public override bool Calculate(ref DoubleSeries result, ISeries left, ISeries right)
		{
			return CydaRo.SDK.Analytics.TA.Add(ref result, left, right);
		}
	}
}
