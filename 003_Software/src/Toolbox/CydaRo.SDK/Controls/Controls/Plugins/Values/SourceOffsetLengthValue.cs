using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Plugins
{
	/// 
	/// A form to bring up to edit source, length and offset values.
	/// 
	[ToolboxItem(false)]
	public class SourceOffsetLengthValueForm : PluginPropertyListForm
	{
		/// 
		/// Default constructor.
		/// 
		public SourceOffsetLengthValueForm()
		{
		}

		/// 
		/// Constructor.
		/// 
		/// The parent.
		public SourceOffsetLengthValueForm(SourceOffsetLengthValue parent)
		{
			SuspendLayout();

			PluginList plugins = parent.ChildPlugins;
			int nCount = plugins.Count;
			// One row per slot plus an Offset row. The source slots 1 to Count-1 come first, then
			// slot 0, then Offset. For Count 3 the rows are slot 1, slot 2, slot 0, Offset.
			PropertyItem[] items = new PropertyItem[nCount + 1];
			int nIndex;
			for (nIndex = 0; nIndex < nCount - 1; ++nIndex)
				items[nIndex] = new PluginPropertyItem(plugins, nIndex + 1);
			items[nIndex++] = new PluginPropertyItem(plugins, 0);
			// The 0 to 9999 range matches the Offset setter.
			items[nIndex] = new IntPropertyItem(PropertyName.Offset, PropertyCaption.Offset, string.Empty, 0, 9999);

			PluginList = new FormPluginList(plugins, this, items);
			PropertyList list = PropertyList;
			list.PluginList = PluginList;
			list.AddPropertyItems(items);

			ResumeLayout(true);
		}
	}

	/// 
	/// The base plugin for the source length offset style plugins.
	/// 
	[Serializable]
	public abstract class SourceOffsetLengthValue : ValuePlugin, IPluginListParent
	{
		/// 
		/// The source plugin style list.
		/// 
		public const long SourceStyle = 15L;

		private int m_nOffset;
		private PluginList m_pluginList;

		/// 
		/// When overriden in a derived class returns a list of subscribed, nested, styles for the plugin list, and the text format.
		/// 
		/// The list item array will always have a count of one higher than the .
		public abstract PluginListItem[] ListItems
		{
			get;
		}

		/// 
		/// Gets the text format.
		/// 
		/// The text format.
		protected abstract string TextFormat
		{
			get;
		}

		/// 
		/// Default constructor.
		/// 
		public SourceOffsetLengthValue()
		{
			PluginListItem[] listItems = ListItems;
		}

		/// 
		/// The evaluation call.
		/// 
		/// The evaluation.
		/// True if a value was returned; false if there is no value.
		/// 
		public override bool Evaluate(Evaluation evaluation)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// 
		/// Gets the usage of this evaluator and all of its children evaluators.
		/// 
		/// The usage.
		public override void GetUsage(Usage usage)
		{
			// The evaluation lock is held only while the length is read and is always released.
			usage.SetUsage(-1, UsageStyle, 1, 1, 1);
			m_pluginList.GetUsage(usage);
			Evaluation evaluation = usage.Evaluation;
			try
			{
				evaluation.EnterLock();
				int nLength = GetLength(evaluation);
				usage.AddOverlapMaxBars(-1, GetUsageLength(nLength));
			}
			finally
			{
				evaluation.ExitLock();
			}
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		/// 
		/// Handles the UI object after deserialization.
		/// 
		/// The streaming context.
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			// The restored list must point back to this exact instance.
			if ((m_pluginList == null) || (m_pluginList.Parent != (object)this))
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}

		/// 
		/// Sets the default source plugins.
		/// 
		public virtual void SetDefaultSources()
		{
			PluginList plugins = ChildPlugins;
			// Slot 0 always defaults to 10. The source slots are chosen by the list size; counts 7
			// to 9 throw NotSupported, and any other unlisted count throws InvalidType.
			m_pluginList.SetNumericPlugin(0, 10.0);
			switch (m_pluginList.Count)
			{
				case 2:
					m_pluginList.SetPlugin(1, PluginItems.CloseValue);
					break;
				case 3:
					m_pluginList.SetPlugin(1, PluginItems.OpenValue);
					m_pluginList.SetPlugin(2, PluginItems.CloseValue);
					break;
				case 4:
					m_pluginList.SetPlugin(1, PluginItems.CloseValue);
					m_pluginList.SetPlugin(2, PluginItems.HighValue);
					m_pluginList.SetPlugin(3, PluginItems.LowValue);
					break;
				case 5:
					m_pluginList.SetPlugin(1, PluginItems.OpenValue);
					m_pluginList.SetPlugin(2, PluginItems.HighValue);
					m_pluginList.SetPlugin(3, PluginItems.LowValue);
					m_pluginList.SetPlugin(4, PluginItems.CloseValue);
					break;
				case 6:
					m_pluginList.SetPlugin(1, PluginItems.OpenValue);
					m_pluginList.SetPlugin(2, PluginItems.HighValue);
					m_pluginList.SetPlugin(3, PluginItems.LowValue);
					m_pluginList.SetPlugin(4, PluginItems.CloseValue);
					m_pluginList.SetPlugin(5, PluginItems.VolumeValue);
					break;
				case 7:
				case 8:
				case 9:
					throw new PSSDKException(PSSDKExceptionCode.NotSupported);
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// 
		/// Gets the child plugin.
		/// 
		/// The child plugin list.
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
				// Reparenting reloads the list items from this plugin's ListItems.
				m_pluginList.Parent = this;
			}
		}

		/// 
		/// Clears the this instance.
		/// 
		public override void Clear()
		{
			// The list is created on the first Clear, before SetDefaultSources writes into it.
			if (m_pluginList == null)
				m_pluginList = new PluginList(this);

			base.Clear();

			m_nOffset = 0;
			SetDefaultSources();
		}

		/// 
		/// Copies the specified .
		/// 
		/// The .
		/// if set to true  must be copied.
		/// if set to true  total must be copied.
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			SourceOffsetLengthValue source = o as SourceOffsetLengthValue;
			base.Copy(o, bSet, bTotal);

			m_nOffset = source.m_nOffset;
			// The child list is cloned only on a total copy; otherwise the current list is kept.
			if (bTotal)
				ChildPlugins =
					source.m_pluginList.Clone(bSet, true) as PluginList;
		}

		/// 
		/// Gets the length of the usage.
		/// 
		/// The evaluation.
		/// 
		/// The number of items to look back in the data.
		/// 
		public int GetLength(Evaluation evaluation)
		{
			// Slot 0 supplies the look-back length.
			EvaluationPlugin plugin = m_pluginList[0] as EvaluationPlugin;
			int length = 0;
			evaluation.EvaluateInt(out length, (IEvaluator)plugin, 0, 1, 10000);
			return length;
		}

		/// 
		/// Gets the length of the usage. Due to the fact we can look back with offsets, we need to
		/// use different lengths.
		/// 
		/// Length of the n.
		/// 
		public virtual int GetUsageLength(int nLength)
		{
			// For example, offset 5 and length 10 give 15 bars.
			return Math.Abs(m_nOffset) + nLength;
		}

		#region ValuePlugin Members

		#region Serializable Properties
		/// 
		/// Gets or sets the offset.
		/// 
		/// The offset.
		public int Offset
		{
			get
			{
				return m_nOffset;
			}
			set
			{
				if ((value < 0) || (value > 9999))
					throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
				m_nOffset = value;
			}
		}
		#endregion

		#region Analytic Properties
		/// 
		/// Gets or sets the  at the specified index..
		/// 
		/// The index within collection.
		[XmlIgnore]
		public Plugin this[int nIndex]
		{
			get
			{
				return m_pluginList[nIndex];
			}
			set
			{
				m_pluginList[nIndex] = value;
			}
		}

		/// 
		/// Gets the usage style.
		/// 
		/// The usage style.
		public virtual UsageStyle UsageStyle
		{
			get
			{
				return UsageStyle.None;
			}
		}
		#endregion

		#region IPropertyPlugin Implementations
		/// 
		/// Creates the form.
		/// 
		/// The form to edit in.
		public override IPluginForm CreateForm()
		{
			return new SourceOffsetLengthValueForm(this);
		}

		/// 
		/// The text for the plugin.
		/// 
		/// The level to display.
		/// The number of levels to display.
		/// if set to true [B]  allow wrap.
		/// System.String.
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			PluginList list = ChildPlugins;
			string sText = string.Empty;
			// At or beyond the last level, only the condensed marker is shown.
			if (nLevel < nTotalLevels)
			{
				int nCount = m_pluginList.Count;
				string sPlugin0 = list.GetText(0, nLevel + 1, nTotalLevels, false);
				string sPlugin1 = list.GetText(1, nLevel + 1, nTotalLevels, false);
				string sPlugin2 = string.Empty;
				string sPlugin3 = string.Empty;
				string sPlugin4 = string.Empty;
				string sPlugin5 = string.Empty;
				string sPlugin6 = string.Empty;
				string sPlugin7 = string.Empty;
				string sPlugin8 = string.Empty;

				if (nCount > 2)
				{
					sPlugin2 = list.GetText(2, nLevel + 1, nTotalLevels, false);
					if (nCount > 3)
					{
						sPlugin3 = list.GetText(3, nLevel + 1, nTotalLevels, false);
						if (nCount > 4)
						{
							sPlugin4 = list.GetText(4, nLevel + 1, nTotalLevels, false);
							if (nCount > 5)
							{
								sPlugin5 = list.GetText(5, nLevel + 1, nTotalLevels, false);
								if (nCount > 6)
								{
									sPlugin6 = list.GetText(6, nLevel + 1, nTotalLevels, false);
									if (nCount > 7)
									{
										sPlugin7 = list.GetText(7, nLevel + 1, nTotalLevels, false);
										if (nCount > 8)
											sPlugin8 = list.GetText(8, nLevel + 1, nTotalLevels, false);
									}
								}
							}
						}
					}
				}
				string sFormat = TextFormat;
				string sOffset = GetOffsetText(m_nOffset);
				// Sources come first, then slot 0, then the offset text. A format for Count n
				// therefore uses placeholders {0} to {n}; for Count 3, {2} is slot 0 and {3} is
				// the offset.
				switch (nCount)
				{
					case 2:
						sText = string.Format(sFormat, sPlugin1, sPlugin0, sOffset);
						break;
					case 3:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin0, sOffset);
						break;
					case 4:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin3, sPlugin0, sOffset);
						break;
					case 5:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin3, sPlugin4, sPlugin0, sOffset);
						break;
					case 6:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin3, sPlugin4, sPlugin5, sPlugin0, sOffset);
						break;
					case 7:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin3, sPlugin4, sPlugin5, sPlugin6, sPlugin0, sOffset);
						break;
					case 8:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin3, sPlugin4, sPlugin5, sPlugin6, sPlugin7, sPlugin0, sOffset);
						break;
					case 9:
						sText = string.Format(sFormat, sPlugin1, sPlugin2, sPlugin3, sPlugin4, sPlugin5, sPlugin6, sPlugin7, sPlugin8, sPlugin0, sOffset);
						break;
					default:
						throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				}
			}
			else
				sText = PSSDK.Condensed;
			return sText;
		}
		#endregion

		#endregion
	}
}
