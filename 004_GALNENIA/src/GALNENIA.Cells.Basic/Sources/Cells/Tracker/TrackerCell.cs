using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

using A;
using Cells.Basic;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Cells.Basic.Tracker
{
	/// <summary>
	/// Tracker cell: shows the values at the bar that the nearest tracking chart tracks.
	/// </summary>
	[Serializable]
	public class TrackerCell : CellPlugin, ITrackerOwner
	{
		public static readonly PluginItem b = new PluginItem(typeof(TrackerCell), PluginType.Cell, Resources.sTrackerCell, (long)CellPluginStyle.Tracker);

		private Color m_clrLabelBack;
		private Color m_clrLabelText;
		private Color m_clrValueBack;
		private Color m_clrValueText;
		private TrackerCellStyle m_trackerStyle;
		[NonSerialized]
		private CydaRo.SDK.Plugins.Tracker m_tracker;

		public override PluginItem Item
		{
			get { return b; }
		}

		public override CellPluginStyle DefaultStyle
		{
			get { return CellPluginStyle.Tracker; }
		}

		public override int TopicId
		{
			get { return (int)HelpContext.TrackerCell; }
		}

		public override void Clear()
		{
			base.Clear();
			m_clrLabelBack = SystemColors.Control;
			m_clrLabelText = SystemColors.ControlText;
			m_clrValueBack = SystemColors.Window;
			m_clrValueText = SystemColors.WindowText;
			m_trackerStyle = TrackerCellStyle.SizeToFit;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			TrackerCell cell = o as TrackerCell;
			base.Copy(o, bSet, bTotal);
			m_clrLabelBack = cell.m_clrLabelBack;
			m_clrLabelText = cell.m_clrLabelText;
			m_clrValueBack = cell.m_clrValueBack;
			m_clrValueText = cell.m_clrValueText;
			m_trackerStyle = cell.m_trackerStyle;
		}

		public override IPluginForm CreateForm()
		{
			return new ColorPropertyForm();
		}

		protected override ICellUserControl CreateNewControl()
		{
			TrackerView view = new TrackerView(this);
			view.Tracker = m_tracker;
			return view;
		}

		public Color LabelBackColor
		{
			get { return m_clrLabelBack; }
			set { m_clrLabelBack = value; }
		}

		public Color LabelTextColor
		{
			get { return m_clrLabelText; }
			set { m_clrLabelText = value; }
		}

		public Color ValueBackColor
		{
			get { return m_clrValueBack; }
			set { m_clrValueBack = value; }
		}

		public Color ValueTextColor
		{
			get { return m_clrValueText; }
			set { m_clrValueText = value; }
		}

		[DefaultValue(true)]
		public bool SizeToFit
		{
			get { return (m_trackerStyle & TrackerCellStyle.SizeToFit) != 0; }
			set { m_trackerStyle = value ? m_trackerStyle | TrackerCellStyle.SizeToFit : m_trackerStyle & ~TrackerCellStyle.SizeToFit; }
		}

		private TrackerView View
		{
			get { return Control as TrackerView; }
		}

		#region ITrackerOwner Members

		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Bar
		{
			get { return (m_tracker != null) ? m_tracker.Bar : 0; }
		}

		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime BarTime
		{
			get { return (m_tracker != null) ? m_tracker.BarTime : DateTime.MinValue; }
		}

		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CydaRo.SDK.Plugins.Tracker Tracker
		{
			get { return m_tracker; }
			set
			{
				m_tracker = value;
				if (View != null)
					View.Tracker = value;
			}
		}

		public bool CanScroll(ScrollType scrollType)
		{
			return View != null && View.CanScroll(scrollType);
		}

		public void DoScroll(ScrollType scrollType)
		{
			if (View != null)
				View.DoScroll(scrollType);
		}

		public void SetBar(int nBar, DateTime timBar)
		{
			if (View != null)
				View.SetBar(nBar, timBar);
		}

		#endregion
	}
}
