using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.Charting
{
	/// <summary>
	/// Chart point markers.
	/// </summary>
	[Serializable]
	public class ChartPoint : ChartPointPlugin, IPluginListParent
	{
		PluginList m_pluginList;
		PointFill	m_fill = PointFill.Framed;
		PointType	m_type = PointType.Dot;

		#region IChartPoint implementation

		/// <summary>
		/// Standard plugin item.
		/// </summary>
		public static readonly PluginItem StandardItem = new PluginItem(typeof(ChartPoint), PluginType.ChartPoint, PluginNames.ChartPoint, 0);
		static readonly PluginListItem[] s_aListItems = new PluginListItem[]
			{
				new PluginListItem(PluginType.Value, Strings.sFillColor, PluginListItemStyle.Required, new TypeStyles(
					288230377225453568L, 0L, 1073741824L)),
				new PluginListItem(PluginType.Value, Strings.sFrameColor, PluginListItemStyle.Required, new TypeStyles(
					288230377225453568L, 0L, 1073741824L)),
			};

		/// <inheritdoc />
		public bool Evaluate(Evaluation evl)
		{
			return false;
		}

		/// <inheritdoc />
		public void GetUsage(Usage usage)
		{
			m_pluginList.GetUsage(usage);
		}

		/// <inheritdoc />
		protected override void _OnDeserialized(StreamingContext ctx)
		{
			base._OnDeserialized(ctx);
			if (m_pluginList == null || m_pluginList.Parent != this)
				throw new PSSDKException(PSSDKExceptionCode.InternalError);
		}
		
		/// <inheritdoc />
		public override PluginItem Item
		{
			get
			{
				return StandardItem;
			}
		}

		/// <inheritdoc />
		public PluginList ChildPlugins
		{
			get
			{
				return m_pluginList;
			}
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InternalError);
				m_pluginList = value;
				m_pluginList.Parent = this;
			}
		}

		/// <inheritdoc />
		public PluginListItem[] ListItems
		{
			get
			{
				return s_aListItems;
			}
		}	
		/// <inheritdoc />
		public override void Clear()
		{
			if (m_pluginList == null)
				m_pluginList = new PluginList(this);
			base.Clear();
			m_fill = PointFill.Framed;
			m_type = PointType.Dot;
			FillColor = Color.LightBlue;
			FrameColor = Color.DarkBlue;
		}

		/// <inheritdoc />
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ChartPoint cp = o as ChartPoint;
			base.Copy(o, bSet, bTotal);
			m_fill = cp.m_fill;
			m_type = cp.m_type;
			if (bTotal)
			{
				// We always have a plugin list.
				ChildPlugins = cp.m_pluginList.Clone(bSet, true) as PluginList;
			}
		}
			
		/// <inheritdoc />
		[
		XmlIgnore,
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override Color FillColor
		{
			get
			{
				IColorValuePlugin ipc = FillColorValue as IColorValuePlugin;
				if (ipc != null)
					return ipc.Color;
				return Color.Empty;
			}
			set
			{
				m_pluginList.SetColorPlugin(0, value);
			}
		}

		/// <inheritdoc />
		[
		XmlIgnore,
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override ValuePlugin FillColorValue
		{
			get
			{
				return GetPlugin(0) as ValuePlugin;
			}
			set
			{
				SetPlugin(0, value);
			}
		}
			
		/// <inheritdoc />
		[
		XmlIgnore,
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override Color FrameColor
		{
			get
			{
				IColorValuePlugin ipc = FrameColorValue as IColorValuePlugin;
				if (ipc != null)
					return ipc.Color;
				return Color.Empty;
			}
			set
			{
				m_pluginList.SetColorPlugin(1, value);
			}
		}
			
		/// <inheritdoc />
		[
		XmlIgnore,
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override ValuePlugin FrameColorValue
		{
			get
			{
				return GetPlugin(1) as ValuePlugin;
			}
			set
			{
				SetPlugin(1, value);
			}
		}
			
		/// <inheritdoc />
		public override PointFill PointFill
		{
			get
			{
				return m_fill;
			}
			set
			{
				m_fill = value;
			}
		}

		/// <inheritdoc />
		public override PointType PointType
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

		/// <inheritdoc />
		public override int TopicId
		{
			get
			{
				return 1605;
			}
		}

		/// <inheritdoc />
		public override IPluginForm CreateForm()
		{
			return new PointPropertyForm(m_pluginList);
		}

		/// <inheritdoc />
		public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
		{
			string r = string.Empty;
			if (nLevel < nTotalLevels)
			{
				r = m_pluginList.GetText(0, nLevel, nTotalLevels, false);
			}
			else
			{
				r = PSSDK.Condensed;
			}
			return r;
		}
		#endregion
	}
}
