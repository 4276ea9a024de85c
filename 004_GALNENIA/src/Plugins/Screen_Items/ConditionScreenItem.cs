using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using CydaRo.SDK;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Cells.Basic.ScreenItems
{
    [Serializable]
    public class ConditionScreenItem : ScreenItemPlugin, IPluginListParent
    {
        public static readonly PluginItem PluginItem
            = new PluginItem(typeof(ConditionScreenItem),
                             PluginType.ScreenItem,
                             PluginNames.ConditionScreenItem, 0);

        //
        // IPluginListParent Members
        //

        public PluginList ChildPlugins
        {
            get 
            { 
                return m_pluginList; 
            }
            set
            {
                if (value == null) throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                m_pluginList = value;
                m_pluginList.Parent = this;
            }
        }

        static readonly PluginListItem[] pluginListItems = new PluginListItem[]
        {
              new PluginListItem(PluginType.Value, A.Resources.sCondition, 
                    PluginListItemStyle.Default
                    , ValuePlugin.BoolTypes),              // It must result in TRUE or FALSE

              new PluginListItem(PluginType.Value, A.Resources.sWeight, 
                    PluginListItemStyle.Default,            // It does not have to be built
                    new TypeStyles(15L)),
        };
        //
        // IPluginListParent Static Members
        //

        public PluginListItem[] ListItems
        {
            get { return pluginListItems; }
        }

        //
        // Plugin Member Overrides
        //

        public override PluginItem Item
        {
            get { return PluginItem; }
        }

        public override void Clear()
        {
            if (m_pluginList == null)
            {
                m_pluginList = new PluginList(this);
            }

            base.Clear();

            // defaults
            m_bRequired    = false;
            ShortName = string.Empty;

            m_pluginList.SetPlugin(                          0, PluginItems.LessThanOperator);
            m_pluginList.SetNumericPlugin(                   1, 100);
        }

        public override void Copy(object o, bool bSet, bool bTotal)
        {
            ConditionScreenItem ce = o as ConditionScreenItem;

            base.Copy(o, bSet, bTotal);

            // copy the members of the object
            m_bRequired        = ce.m_bRequired;
            ShortName = ce.ShortName;

            if (bTotal)
            {
                ChildPlugins = ce.m_pluginList.Clone(bSet, true) as PluginList;
            }
        }

        public bool Required
        {
            get { return m_bRequired; }
            set { m_bRequired = value; }
        }

        //
        // ScreenItemPlugin Overrides of functional members
        //
        public override bool Evaluate(Evaluation evaluation)
        {
            // Get the plugins (which are known to be evaluation plugins, or nulls)
            EvaluationPlugin valuePlugin0 = m_pluginList[0] as EvaluationPlugin;
            EvaluationPlugin valuePlugin1 = m_pluginList[1] as EvaluationPlugin;

            DoubleSeries valueResults = evaluation.Results as DoubleSeries;
            BoolSeries  conditionResults = null;

            int nFilled = 0;
            try
            {
                int  nLength = evaluation.SeriesLength;
                if (DoubleSeries.Fill(ref valueResults, evaluation, ref nLength, valuePlugin1, 0) &&
                     BoolSeries.Fill(ref conditionResults, evaluation, ref nLength, valuePlugin0, 0))
                {
                    for (; nFilled < nLength; nFilled++)
                    {
                        double value;
                        if (valueResults.GetAsDouble(out value, nFilled))
                        {
                            if (!conditionResults[nFilled])
                            {
                                if (!m_bRequired)
                                {
                                    // not required, just make it 0
                                    valueResults[nFilled] = 0;
                                }
                                else
                                {
                                    // cannot have any weight unless all plugins provide a proper value
                                    valueResults[nFilled] = double.NaN;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                //
                // Ignore inference error, leave just what is filled
                //
            }
            finally
            {
                if (conditionResults != null)
                {
                    conditionResults.Dispose();
                }

                valueResults.Filled = nFilled;
            }

            return nFilled > 0;
        }

        public override void GetUsage(Usage usage)
        {
            m_pluginList.GetUsage(usage);

            usage.SelfResults = 1;
            usage.MaxTotalResults = 1;
        }

        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            if (m_pluginList == null || m_pluginList.Parent != this)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        //
        // Member Variables
        //

        bool m_bRequired                  = false;
        
        PluginList m_pluginList           = null;
        
        //
        // ScreenItemPlugin Overrides of UI members
        //
        public override int TopicId
        {
            get { return 2310; }
        }

        public override IPluginForm CreateForm()
        {
            return new A.OP(m_pluginList);
        }

        public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
            string s = string.Empty;
            if (nLevel < nTotalLevels)
            {
                // First
                string sCond   = string.Format(A.Resources.sConditionFormat, m_pluginList.GetText(0, nLevel, nTotalLevels, false));
                string sWeight = string.Format(A.Resources.sWeightFormat,    m_pluginList.GetText(1, nLevel, nTotalLevels, false));
                
                // Second : Prepend short name, if specified
                string sShortName = ShortName;
                if (!System.String.IsNullOrEmpty(sShortName))
                    sShortName += PSString.SpaceMinus;

                // Third, prepend prefix if (Required = true)
                string sPrefix = m_bRequired? A.Resources.sRequiredPrefix : String.Empty;

                //
                // Last Phase
                //

                string sBody = PSString.JoinSpace(sCond, sWeight);
                s = sShortName + sPrefix + sBody;
            }
            else
            {
                s = PSSDK.Condensed;
            }
            return s;
        }
    }
}
