using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A
{
	/// <summary>
	/// Settings of an overlay in a chart pane: its own settings and its scaling, one tab each.
	/// </summary>
	internal class ChartOverlaySettings : PluginUserControl
	{
		private TabControl m_tabs = new TabControl();
		private OverlayScalingSettings m_scaling = new OverlayScalingSettings();
		private PluginUserControl m_settings;

		public ChartOverlaySettings(PluginUserControl settings)
		{
			SuspendLayout();
			m_settings = settings;
			AddPage(PropertyCaption.Settings, settings);
			AddPage(PropertyCaption.Scaling, m_scaling);
			m_tabs.Dock = DockStyle.Fill;
			Controls.Add(m_tabs);
			Size = new Size(400, 250);
			ResumeLayout(false);
		}

		private void AddPage(string sText, PluginUserControl control)
		{
			TabPage page = new TabPage(sText);
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
			m_tabs.TabPages.Add(page);
		}

		public override bool Initialized
		{
			get { return base.Initialized; }
			set
			{
				base.Initialized = value;
				m_settings.Initialized = value;
				m_scaling.Initialized = value;
			}
		}

		public override Plugin Plugin
		{
			set
			{
				base.Plugin = value;
				m_settings.Plugin = value;
				m_scaling.Plugin = value;
			}
		}

		public override IPluginContainer PluginContainer
		{
			set
			{
				base.PluginContainer = value;
				m_settings.PluginContainer = value;
				m_scaling.PluginContainer = value;
			}
		}

		public override bool Sizable
		{
			get { return true; }
		}

		public override void EnableControls()
		{
			m_settings.EnableControls();
			m_scaling.EnableControls();
		}

		public override void UpdateData(bool bSave)
		{
			base.UpdateData(bSave);
			m_settings.UpdateData(bSave);
			m_scaling.UpdateData(bSave);
			EnableControls();
			Size extra = ClientSize - m_tabs.DisplayRectangle.Size;
			DesiredSize = new Size(Math.Max(m_settings.DesiredSize.Width, m_scaling.DesiredSize.Width),
				Math.Max(m_settings.DesiredSize.Height, m_scaling.DesiredSize.Height)) + extra;
		}
	}
}
