using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

using A;

namespace GALNENIA.Cells.Basic.SignalItems
{
    /// <summary>
    /// Implements a SignalItemPlugin, that gets a value according
    /// to a condition.
    /// </summary>
    [Serializable]
    public class ConditionSignalItem : SignalItemPlugin, IPluginListParent
    {
        public ConditionSignalItem()
        {
        }

        private bool m_bRequired;
        private PluginList m_pluginList;

        static public readonly PluginItem ItemDefinition = new PluginItem(
            typeof(ConditionSignalItem),
            PluginType.SignalItem,
            PluginNames.ConditionSignalItem,
            0);

        static private readonly PluginListItem[] s_ListItems = new PluginListItem[] {
            new PluginListItem(PluginType.Value,  Resources.sCondition,   PluginListItemStyle.None, ValuePlugin.BoolTypes),
            new PluginListItem(PluginType.Value,  Resources.sSentiment,   PluginListItemStyle.None, new TypeStyles(15L)),
        };

        #region Method Overrides

        public override bool Evaluate(
            CydaRo.SDK.Analytics.Evaluation evaluation
            )
        {
            EvaluationPlugin condition = m_pluginList[0] as EvaluationPlugin;
            EvaluationPlugin result    = m_pluginList[1] as EvaluationPlugin;

            DoubleSeries min = evaluation.Results as DoubleSeries;
            BoolSeries conditions = null;
            int nPlaced = 0;

            try
            {
                int nLength = evaluation.SeriesLength;

                if (DoubleSeries.Fill(ref min, evaluation, ref nLength, result, 0) &&
                    BoolSeries.Fill(ref conditions, evaluation, ref nLength, condition, 0))
                {
                    for ( ; nPlaced < nLength; nPlaced++)
                    {
                        double _;

                        if (min.GetAsDouble(out _, nPlaced) &&
                            !conditions[nPlaced])
                        {
                            if (!m_bRequired)
                                min[nPlaced] = double.MinValue;
                            else
                                min[nPlaced] = double.NaN;
                        }
                    }
                }
            }
            catch {}

            finally
            {
                if (conditions != null)
                    conditions.Dispose();

                min.Filled = nPlaced;
            }

            return nPlaced > 0;
        }

        public override void GetUsage(Usage usage)
        {
            m_pluginList.GetUsage(usage);
            usage.SelfResults = 1;
            usage.MaxTotalResults = 1;
        }

        protected override void _OnDeserialized(StreamingContext ctx)
        {
            base._OnDeserialized(ctx);
            
            if (m_pluginList == null || m_pluginList.Parent != this)
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }

        #endregion

        #region Properties

        public override PluginItem Item
        {
            get { return ItemDefinition; }
        }

        public PluginList ChildPlugins
        {
            get
            {
                return m_pluginList;
            }

            set
            {
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

                m_pluginList = value;
                m_pluginList.Parent = this;
            }
        }
        
        public PluginListItem[] ListItems
        {
            get { return s_ListItems; }
        }

        #endregion

        #region Methods

        public override void Clear()
        {
            if (m_pluginList == null)
            {
                m_pluginList = new PluginList(this);
            }

            base.Clear();
            m_bRequired = false;
            
            ShortName = string.Empty;
            
            m_pluginList.SetPlugin(0, PluginItems.LessThanOperator);
            m_pluginList.SetNumericPlugin(1, 100);
        }

        public override void Copy(
            object o,
            bool bSet,
            bool bTotal
            )
        {
            ConditionSignalItem cd = o as ConditionSignalItem;
            
            base.Copy(o, bSet, bTotal);
            m_bRequired = cd.m_bRequired;
            ShortName = cd.ShortName;

            if (bTotal)
                ChildPlugins = cd.m_pluginList.Clone(bSet, true) as PluginList;
        }

        /// <summary>
        /// Get or sets whether the condition value is required.
        /// </summary>
        public bool Required
        {
            get { return m_bRequired; }
            set { m_bRequired = value;}
        }
        #endregion
        #region PluginItem Overrides
        public override int TopicId
        {
            get { return 2510; }
        }
        #endregion
        #region Plugin Overrides
        public override IPluginForm CreateForm()
        {
            return new ValueSignalItemForm(m_pluginList);
        }

        public override string GetText(
            int nLevel,
            int nTotalLevels,
            bool bAllowWrap
            )
        {
            string S = string.Empty;

            if (nLevel < nTotalLevels)
            {
                string sCondition = string.Format(Resources.sConditionFormat, m_pluginList.GetText(0, nLevel, nTotalLevels, false));
                string sResult = string.Format(Resources.sSentimentFormat, m_pluginList.GetText(1, nLevel, nTotalLevels, false));
                string sShort = ShortName;

                if (!string.IsNullOrEmpty(sShort))
                    sShort += PSString.SpaceMinus;

                string sRequired = (m_bRequired ? Resources.sRequiredPrefix : string.Empty);
                string sText = PSString.JoinSpace(sCondition, sResult);

                S = sShort + sRequired + sText;
            }
            else
                S = PSSDK.Condensed;

            return S;
        }
        #endregion
    }
}
