using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using GALNENIA.Values.Math.Common;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Expressions
{
	/// <summary>
	/// Provides a plugin object holding Chart values
	/// </summary>
	[Serializable()]
	public class MultiplyValue : BinaryExpression
	{
		/// <summary>
		/// Type styles accepted by the sources of this plugin.
		/// </summary>
		public const long SourceTypeStyles = 15L;

		/// <summary>
		/// Style identifier of this plugin.
		/// </summary>
		public const long PluginStyleId = 0x2000000000000002L;

		/// <summary>
		/// Initialises a new instance of the MultiplyValue class.
		/// </summary>
		public MultiplyValue() : base()
		{
		}

		#region IPluginItem Interface

		/// <summary>
		/// Static property which returns the <see cref="PluginItem" /> object which this plugin provides.
		/// </summary>
		public static readonly PluginItem PluginItem = new PluginItem(typeof(MultiplyValue), PluginType.Value, Properties.Resources.sMultiplyValue, PluginStyleId);

        /// <summary>
        /// Slot 0 is Left with Wrap style and slot 1 is Right with Child style. InstanceStyle reads
        /// slot 0, so Left must stay first.
        /// </summary>
        private static readonly PluginListItem[] m_PluginListItems = new PluginListItem[]
        {
            new PluginListItem(PluginType.Value, CydaRo.SDK.PropertyCaption.Left, PluginListItemStyle.Wrap, new TypeStyles(SourceTypeStyles)),
            new PluginListItem(PluginType.Value, CydaRo.SDK.PropertyCaption.Right, PluginListItemStyle.Child, new TypeStyles(SourceTypeStyles))
        };

		#region Properties

		/// <summary>
		/// Gets or sets the style of this plugin instance
		/// </summary>
		[XmlIgnore()]
		public override long InstanceStyle
		{
			get
			{
				// Bit 0x2000000000000000 of the returned style always mirrors the left child. It
				// is set when child 0 is a ValuePlugin carrying it and cleared otherwise. Example:
				// a base style of 2 with such a child reads as 0x2000000000000002.
				long les = base.InstanceStyle;
				PluginList children = base.ChildPlugins;

				// With no child list, the base style is returned untouched.
				if(children != null)
				{
					ValuePlugin child = children[0] as ValuePlugin;

					if((child != null) && ((child.InstanceStyle & 0x2000000000000000L) != 0))
						les |= 0x2000000000000000L;
					else
						les &= ~0x2000000000000000L;
				}

				return les;
			}
			set
			{
				// Stored as given. Because the getter recomputes that bit, a value written with it
				// set can read back without it.
				base.InstanceStyle = value;
			}		
		}

		/// <summary>
		/// Gets the <see cref="PluginItem" /> associated with this plugin
		/// </summary>
		public override PluginItem Item
		{
			get
			{
				return PluginItem;
			}
		}

		/// <summary>
		/// Gets a boolean value which specifies whether the expression can be wrapped.
		/// </summary>
		protected override bool AllowWrap
		{
			get {return true;}
		}

		/// <summary>
		/// Gets a list of <see cref="PluginListItem" />s which describe the child plugins required by this plugin.
		/// </summary>
		public override PluginListItem[] ListItems
		{
			get
			{
				// The shared static array is returned, so its entries must not be altered per
				// instance.
				return m_PluginListItems;
			}
		}

		/// <summary>
		/// Gets a string which describes the format of this value when presented textually.
		/// </summary>
		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sMultiplyFormat;
			}
		}

		/// <summary>
		/// Gets the topic ID associated with this plugin
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8340;
			}
		}

		#endregion

        #region Methods

        /// <summary>
        /// Performs a mathematical operation on a series of data.
        /// </summary>
        public override bool Calculate(ref DoubleSeries result, ISeries first, ISeries second)
        {
            // Both series are passed on in the order received. result is by ref and may be
            // replaced.
            return TA.Multiply(ref result, first, second);
        }	

		#endregion

		#endregion
    }
}
