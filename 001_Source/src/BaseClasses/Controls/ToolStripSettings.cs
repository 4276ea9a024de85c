/*
 * Holds the saved layout of a tool strip: whether it is visible, which edge it docks to, its
 * docking order and its location. Each DefaultValue attribute matches its field's initial value,
 * so serializers and designers can skip settings that were never changed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CydaRo.Controls
{
	[Serializable]
	public class ToolStripSettings
	{
		/// <summary>
		/// This value marks that no docking order has been set, and it is also DockingOrder's
		/// default.
		/// </summary>
		public const int DefaultDockingOrder = -1;
		public ToolStripSettings()
		{
		}
		bool m_bVisible = true;
		[DefaultValue(true)]
		public bool Visible
		{
			set
			{
				m_bVisible = value;
			}
			get
			{
				return m_bVisible;
			}
		}
		DockStyle m_dockStyle = DockStyle.Top;
		[DefaultValue(typeof(DockStyle), "Top")]
		public DockStyle DockStyle
		{
			set
			{
				m_dockStyle = value;
			}
			get
			{
				return m_dockStyle;
			}
		}
		int m_nDockingOrder = DefaultDockingOrder;
		[DefaultValue(DefaultDockingOrder)]
		public int DockingOrder
		{
			set
			{
				m_nDockingOrder = value;
			}
			get
			{
				return m_nDockingOrder;
			}
		}
		Point m_ptLocation = Point.Empty;
		[DefaultValue(typeof(Point), "0,0")]
		public Point Location
		{
			set
			{
				m_ptLocation = value;
			}
			get
			{
				return m_ptLocation;
			}
		}
	}
}
