using System;
using System.Windows.Forms;
using GALNENIA.Values.Math.Common;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Trigonometry
{
	/// <summary>
	/// Provides a plugin object holding Chart values
	/// </summary>
	[Serializable()]
	public class DegreesToRadiansValue : UnaryExpression
	{
		/// <summary>
		/// Type styles accepted by the source of this plugin.
		/// </summary>
		public const long SourceTypeStyles = 15L;

		/// <summary>
		/// Style identifier of this plugin.
		/// </summary>
		public const long PluginStyleId = 2L;

		/// <summary>
		/// Initialises a new instance of the DegreesToRadiansValue class.
		/// </summary>
		public DegreesToRadiansValue() : base()
		{
		}

		#region IPluginItem Interface

		/// <summary>
		/// Static property which returns the <see cref="PluginItem" /> object which this plugin provides.
		/// </summary>
		public static readonly PluginItem PluginItem = new PluginItem(typeof(DegreesToRadiansValue), PluginType.Value, Properties.Resources.sDegreesToRadiansValue, PluginStyleId);

        /// <summary>
        /// The single entry makes child slot 0 the source, accepting the type styles in
        /// SourceTypeStyles.
        /// </summary>
        private static readonly PluginListItem[] m_PluginListItems = new PluginListItem[]
        {
            new PluginListItem(PluginType.Value, CydaRo.SDK.PropertyCaption.Source, PluginListItemStyle.Default, new TypeStyles(SourceTypeStyles))
        };

		#region Properties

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
		/// Gets a list of <see cref="PluginListItem" />s which describe the child plugins required by this plugin.
		/// </summary>
		public override PluginListItem[] ListItems
		{
			get
			{
				// Returns the shared static array, so every instance sees the same entries.
				// Changing an element changes it for all.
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
				return Properties.Resources.sDegreesToRadiansFormat;
			}
		}

		/// <summary>
		/// Gets the topic ID associated with this plugin
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8980;
			}
		}

		#endregion

        #region Methods

        /// <summary>
        /// Performs a mathematical operation on a series of data.
        /// </summary>
        public override bool Calculate(ref DoubleSeries result, ISeries source)
        {
            // result is passed by ref, so the call may replace the series object. Its return value
            // is passed back unchanged.
            return TA.DegreesToRadians(ref result, source);
        }	

		#endregion

		#endregion
	}
}
