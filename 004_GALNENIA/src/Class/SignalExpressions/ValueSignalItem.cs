using System;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Cells.Basic.SignalItems
{
	[Serializable]
	public class ValueSignalItem : SignalItemPlugin, IPluginListParent
	{
		/*************************************************************************************
		 * Constructors
		 */
		public ValueSignalItem() : base()
		{
		}
		#region Serialization
		protected override void _OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_pluginList == null || m_pluginList.Parent != this)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
			}
		}
		#endregion Serialization

		/*************************************************************************************
		 * Plugin Implementation
		 */
		public static readonly PluginItem ItemDescriptor = new PluginItem(typeof(ValueSignalItem), PluginType.SignalItem, Resources.sValueSignalItem, 0);

		//************************************************************************************
		// SignalItemPlugin Overrides
		public override bool Evaluate(Evaluation evaluation)
		{
			EvaluationPlugin eval = m_pluginList[0] as EvaluationPlugin;
			DoubleSeries results = evaluation.Results as DoubleSeries;
			int nIndex = 0;

			try
			{
				int nLength = evaluation.SeriesLength;
				if (DoubleSeries.Fill(ref results,
										evaluation, ref nLength, eval, 0))
				{
					nIndex = nLength;
				}
			}
			catch
			{
			}

			results.Filled = nIndex;
			return (nIndex > 0);
		}
		public override void GetUsage(Usage usage)
		{
			m_pluginList.GetUsage(usage);
			usage.SelfResults = 1;
			usage.MaxTotalResults = 1;
		}

		private PluginList m_pluginList;

		public override PluginItem Item
		{
			get { return ItemDescriptor; }
		}

		//************************************************************************************
		// IPluginListParent Implementation
		public PluginList ChildPlugins
		{
			get
			{
				return m_pluginList;
			}
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				}
				m_pluginList = value;
				m_pluginList.Parent = this;
			}
		}

		private static readonly PluginListItem[] _listItems = new PluginListItem[]
		{
			new PluginListItem( PluginType.Value, Resources.sSentiment, PluginListItemStyle.Single, new TypeStyles( 15L)),
		};
		public PluginListItem[] ListItems
		{
			get { return _listItems; }
		}

		//************************************************************************************
		// Plugin Overrides
		public override void Clear()
		{
			if (m_pluginList == null)
			{
				m_pluginList = new PluginList(this);
			}
			base.Clear();
			ShortName = string.Empty;

			m_pluginList.SetNumericPlugin(0, 100);
		}
		[System.ComponentModel.DefaultValue("")]
		public override string ShortName
		{
			get
			{
				string sShortName = base.ShortName;
				if (string.IsNullOrEmpty(sShortName))
				{
					sShortName = m_pluginList.GetShortName(0);
				}
				return sShortName;
			}
			set
			{
				base.ShortName = value;
			}
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ValueSignalItem that = o as ValueSignalItem;
			base.Copy(o, bSet, bTotal);

			ShortName = that.ShortName;
			if (bTotal)
			{
				ChildPlugins = that.m_pluginList.Clone(bSet, true) as PluginList;
			}
		}
		public override IPluginForm CreateForm()
		{
			return new GP(m_pluginList);
		}

		//************************************************************************************
		// Documentation Overrides

		public override int TopicId
		{
			get { return 2520; }
		}

		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			string sName = string.Empty;
			if (nLevel < nTotalLevels)
			{
				string sShortName = ShortName;
				string sFunctionName = string.Format(Resources.sSentimentFormat, m_pluginList.GetText(0, nLevel, nTotalLevels, false));
				sName = PSString.JoinSpaceMinus(sShortName, sFunctionName);
			}
			else
			{
				sName = PSSDK.Condensed;
			}
			return sName;
		}
	}
}
