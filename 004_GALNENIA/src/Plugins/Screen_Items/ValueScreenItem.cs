using System;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Objects;
using System.Xml.Serialization;
using System.Windows.Forms;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Analytics;
using System.Runtime.Serialization;
using GALNENIA.Cells.Basic.Forms;
using A;


namespace GALNENIA.Cells.Basic.ScreenItems
{
	[Serializable]
	public class ValueScreenItem : ScreenItemPlugin, IPluginListParent
	{
		private PluginList m_pluginList;

		// Default constructor
		public ValueScreenItem() { }
		// Plugin definition
		public static readonly PluginItem PluginItem = new PluginItem(typeof(ValueScreenItem), PluginType.ScreenItem,
			Resources.sValueScreenItem, 0);

		// ListItems
		private static readonly PluginListItem[] sListItems = new PluginListItem[] { 
			new PluginListItem(PluginType.Value, Resources.sWeight, 
				PluginListItemStyle.None, new TypeStyles(15L))
		};

		public override bool Evaluate(Evaluation evaluation)
		{
			EvaluationPlugin eval = m_pluginList[0] as EvaluationPlugin;
			DoubleSeries series = evaluation.Results as DoubleSeries;
			int nFilled = 0;

			try
			{
				int nLength = evaluation.SeriesLength;
				if (DoubleSeries.Fill(ref series, evaluation, ref nLength, eval, 0))
					nFilled = nLength;
			}
			catch { }
			series.Filled = nFilled;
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
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}

		// PluginItem
		public override PluginItem Item { get { return PluginItem; } }

		// Child plugins
		public PluginList ChildPlugins
		{
			get { return m_pluginList; }
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				m_pluginList = value;
				m_pluginList.Parent = this;
			}
		}

		// ListItems
		public PluginListItem[] ListItems
		{
			get { return sListItems; }
		}
		#region Clear
		public override void Clear()
		{
			if (m_pluginList == null)
				m_pluginList = new PluginList(this);
			base.Clear();
			ShortName = string.Empty;

			m_pluginList.SetNumericPlugin(0, 100);
		}
		#endregion
		#region Copy
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ValueScreenItem copy = o as ValueScreenItem;

			base.Copy(o, bSet, bTotal);
			this.ShortName = copy.ShortName;
			if (bTotal)
				this.ChildPlugins = copy.m_pluginList.Clone(bSet, true) as PluginList;
		}
		#endregion
		
		// Read/Write
		[System.ComponentModel.DefaultValue("")]
		public override string ShortName
		{
			get
			{
				string sName = base.ShortName;
				if (string.IsNullOrEmpty(sName))
					sName = m_pluginList.GetShortName(0);
				return sName; 
			}
			set { base.ShortName = value; }
		}
		// Help index
		public override int TopicId { get { return 2320; } }

		// CreateForm
		public override IPluginForm CreateForm()
		{
			return new JP(m_pluginList);
		}
		#region GetText
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			string sText = string.Empty;

			if (nLevel < nTotalLevels)
			{
				string sName = ShortName;
				string sFunc = string.Format(Resources.sWeightFormat,
					m_pluginList.GetText(0, nLevel, nTotalLevels, false));
				
				sText = PSString.JoinSpaceMinus(sName, sFunc);
			}
			else
				sText = PSSDK.Condensed;
			return sText;
		}
		#endregion
	}
}
