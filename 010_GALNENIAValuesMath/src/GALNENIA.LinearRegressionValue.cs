using System;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using GALNENIA.Values.Math.Common;
using A;

namespace GALNENIA.Values.Math.Statistics
{
	/// <summary>
	/// Provides a plugin object holding Chart values
	/// </summary>
	[Serializable()]
	public class LinearRegressionValue : SourceOffsetLengthValue
	{
		/// <summary>
		/// Style identifier of this plugin.
		/// </summary>
		public const long PluginStyleId = 2L;

		/// <summary>
		/// Initialises a new instance of the LinearRegressionValue class.
		/// </summary>
		public LinearRegressionValue()
		{
		}

        #region Data

        /// <summary>
        /// Defaults to Value. Clear and LinearRegressionTypePropertyItem.default_value use the same
        /// value, so change all three together.
        /// </summary>
        private LinearRegressionType m_type = LinearRegressionType.Value;

        #endregion
        
        #region IPluginItem Interface

		/// <summary>
		/// Static property which returns the <see cref="PluginItem" /> object which this plugin provides.
		/// </summary>
		public static readonly PluginItem PluginItem = new PluginItem(typeof(LinearRegressionValue), PluginType.Value, Properties.Resources.sLinearRegressionValue, PluginStyleId);

        /// <summary>
        /// The order fixes the child indices: slot 0 is Length and slot 1 is Source. Evaluate reads
        /// the source from index 1, so keep Source second.
        /// </summary>
        private static readonly PluginListItem[] m_PluginListItems = new PluginListItem[]
        {
            new PluginListItem(PluginType.Value, CydaRo.SDK.PropertyCaption.Length, PluginListItemStyle.Default, ValuePlugin.LengthTypes),
            new PluginListItem(PluginType.Value, CydaRo.SDK.PropertyCaption.Source, PluginListItemStyle.Default, new TypeStyles(15L))
        };

        #region Methods

        /// <summary>
        /// Executes a series formula.
        /// </summary>
        public override bool Evaluate(Evaluation evaluation)
        {
            PluginList cplg = ChildPlugins;
            // Index 1 is the Source slot from m_PluginListItems. The as cast yields null for a
            // child of any other type.
            EvaluationPlugin epl = cplg[1] as EvaluationPlugin;
            DoubleSeries trg = evaluation.Results as DoubleSeries;
            // Stays false on every path except the regression call, so an emptied result also
            // reports false.
            bool dk = false;
            DoubleSeries buf = null;

            try
            {
                // A length of zero or less skips filling entirely and leaves the result empty.
                int n = GetLength(evaluation);

                if (n > 0)
                {
                    // Example: a usage length of 14 and 100 series points give 14 - 1 + 100 = 113
                    // points to fill.
                    int len = GetUsageLength(n) - 1 + evaluation.SeriesLength;

                    // buf and len are both passed by ref, so Fill can allocate the buffer and
                    // adjust the length. Offset comes from the base class.
                    if (DoubleSeries.Fill(ref buf, evaluation, ref len, epl, Offset))
                    {
                        dk = TA.LinearRegression(ref trg, m_type, buf, n);
                    }
                    else
                    {
                        // Setting Filled to 0 here and on the other failure paths empties the
                        // result instead of leaving earlier values in it.
                        trg.Filled = 0;
                    }
                }
                else
                {
                    trg.Filled = 0;
                }
            }
            catch
            {
                // Any exception is absorbed here. The caller sees an empty result and a false
                // return.
                trg.Filled = 0;
            }
            finally
            {
                // Runs on every path, including exceptions. buf is still null when Fill was never
                // reached.
                if (buf != null)
                    buf.Dispose();
            }

            return dk;
        }

        /// <summary>
        /// Returns a form which allows a user to edit this plugin.
        /// </summary>
        public override IPluginForm CreateForm()
        {
            // A new form bound to this instance is created on every call.
            return new LFB(this);
        }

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
        /// Clears the contents of this plugin.
        /// </summary>
        public override void Clear()
        {
            // Base state is cleared first, then the type returns to its default.
            base.Clear();
            m_type = LinearRegressionType.Value;
        }

        /// <summary>
        /// Method which allows this object to copy another plugin.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="bSet"></param>
        /// <param name="bTotal"></param>
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            LinearRegressionValue pl = o as LinearRegressionValue;

            // The base copy runs before the type is taken from the source plugin.
            base.Copy(o, bSet, bTotal);
            m_type = pl.m_type;
        }

		/// <summary>
		/// Gets or sets the linear regression symmetry type
		/// </summary>
		public LinearRegressionType LinearRegressionType
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

		/// <summary>
		/// Gets a list of <see cref="PluginListItem" />s which describe the child plugins required by this plugin.
		/// </summary>
		public override PluginListItem [] ListItems
		{
			get
			{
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
				// The current type's display string sits between the header and footer resources,
				// so changing the type changes the text.
				return Properties.Resources.sLinearRegressionHeaderFormat + LinearRegressionTypeCell.ToDisplayString(m_type) + Properties.Resources.sLinearRegressionFooterFormat;
			}
		}

		/// <summary>
		/// Gets the topic ID associated with this plugin
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 8870;
			}
		}

		#endregion

        #endregion

        #endregion
	}
}

namespace GALNENIA.Values.Math.Common
{
    /// <summary>
    /// Property item for editing LinearRegressionType. The shorter constructors pass empty strings
    /// for category and description.
    /// </summary>
    public class LinearRegressionTypePropertyItem : EnumPropertyItem<LinearRegressionType>
    {
        public LinearRegressionTypePropertyItem(string caption)
            : this(caption, string.Empty, string.Empty)
        {
        }

        public LinearRegressionTypePropertyItem(string caption, string category)
            : this(caption, category, string.Empty)
        {
        }

        public LinearRegressionTypePropertyItem(string caption, string category, string description)
            : base(caption, category, description)
        {
            base.Cell = new LinearRegressionTypeCell();
        }

        /// <summary>
        /// Must match the field default in LinearRegressionValue and the value restored by Clear.
        /// </summary>
        protected override LinearRegressionType default_value
        {
            get
            {
                return LinearRegressionType.Value;
            }
        }
    }
}
