using System;
using System.ComponentModel;
using System.Drawing;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Messages;
using CydaRo.Client.Plugins;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// A <see cref="IChart"/> implementation that displays a box pane for its overlay.
	/// </summary>
	[Serializable]
	public class BoxChart : ChartPane, IBoxChart, IChart, IBoxChartStyle
	{
		#region Fields

		private OverlayAreaStyle m_overlayAreaStyle = new OverlayAreaStyle();
		private ChartPaneStyle m_paneStyle = new ChartPaneStyle();

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BoxChart"/> class.
		/// </summary>
		public BoxChart()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BoxChart"/> class.
		/// </summary>
		/// <param name="nodeChart">The <see cref="ChartNode"/> to create the
		///<see cref="BoxChart"/> for.</param>
		public BoxChart(ChartNode nodeChart) : base(nodeChart, ChartPaneType.Box)
		{
		}
		#endregion

		//

		#region IChart Members
		public void BeginBoxDraw(IChartDraw draw)
		{
			OverlayDraw cd = draw as OverlayDraw;
			cd.Pane = this;
			Rectangle rcBounds = cd.CellBounds;
			if (rcBounds.Size == Bounds.Size)
			{
				CalcBounds(rcBounds);
			}
			else
			{
				MinimalLayout(draw, rcBounds);
			}
		}

		/// <summary>
		/// Begins the sizing operation on this <see cref="IChart"/>.
		/// </summary>
		public void BeginSizing()
		{ }

		public void EndBoxDraw(IChartDraw draw)
		{ }

		/// <summary>
		/// Ends the sizing operation on this <see cref="IChart"/>.
		/// </summary>
		/// <returns>
		/// <b>true</b> this <see cref="IChart"/> should be re-sized, otherwise <b>false</b>.
		/// </returns>
		public bool EndSizing() { return false; }

		public int GetBarFromPoint(Point pt, Rectangle rcBounds)
		{
			return 0;
		}

		public int GetMinHeight(Graphics g)
		{
			return 0;
		}

		public int GetMinWidth(Graphics g)
		{
			return 0;
		}

		public void MoveMouse(Point pt, Rectangle rcBounds)
		{
		}

		public CydaRo.SDK.Plugins.Overlay Overlay
		{
			get
			{
				CydaRo.SDK.Plugins.OverlayCollection overlays = Overlays;
				return overlays.Count > 0 ? overlays[0] : null;
			}
			set
			{
                CydaRo.SDK.Plugins.OverlayCollection overlays = Overlays;

				if (overlays.Count > 0)
				{
					overlays[0] = value;
				}
				else
				{
					overlays.Add(value);
				}
			}
		}

		/// <summary>
		/// Called when the mouse moves over this <see cref="IChart"/>.
		/// </summary>
		/// <param name="draw">
		/// The <see cref="IChartDraw"/> for this <see cref="IChart"/>.
		/// </param>
		/// <param name="rcClip">
		/// A <see cref="Rectangle"/> representing the area where the mouse moves over.
		/// </param>
		/// <param name="pt">
		/// A <see cref="Point"/> representing the mouse point.
		/// </param>
		/// <param name="rcBounds">A <see cref="Rectangle"/> representing the total
		/// area of this <see cref="IChart"/>.</param>
		public void UpdateMouse(IChartDraw draw, Rectangle rcClip, Point pt, Rectangle rcBounds)
		{
		}

		/// <summary>
		/// Called to update sizing of all overlays.
		/// </summary>
		/// <param name="draw">
		/// The <see cref="IChartDraw"/> for this <see cref="IChart"/>.
		/// </param>
		/// <param name="bUpdateRange">
		/// <b>true</b> to update the active range of this <see cref="IChart"/>, otherwise <b>false</b>.
		/// </param>
		/// <param name="totalSize"></param>
		public void UpdateSizing(IChartDraw draw, bool bUpdateRange, CydaRo.SDK.Plugins.OverlaySize totalSize)
		{
		}
		#endregion

		#region IBoxChartStyle Members
		[DefaultValue(typeof(Color), "Black")]
		public Color BackColor
		{
			get { return m_overlayAreaStyle.BackColor; }
			set { m_overlayAreaStyle.BackColor = value; }
		}

		[DefaultValue(typeof(Color), "White")]
		public Color TextColor
		{
			get { return m_overlayAreaStyle.TextColor; }
			set { m_overlayAreaStyle.TextColor = value; }
		}

		[DefaultValue(typeof(Color), "Gray")]
		public Color TickerBackColor
		{
			get { return m_overlayAreaStyle.TickerBackColor; }
			set { m_overlayAreaStyle.TickerBackColor = value; }
		}

		[DefaultValue(typeof(Color), "Black")]
		public Color TickerTextColor
		{
			get { return m_overlayAreaStyle.TickerTextColor; }
			set { m_overlayAreaStyle.TickerTextColor = value; }
		}

		//
		#endregion

		#region ChartPane Members
		public override void EndDraw()
		{
			base.EndDraw();
			m_overlayAreaStyle.EndDraw();
			m_paneStyle.EndDraw();
		}

		//
		#endregion

		#region MessageListener Members
		/// <summary>
		/// 	<para>
		/// Called to handle all message that have been sent to this chart.
		/// </para>
		/// </summary>
		/// <param name="code">
		/// The <see cref="MessageCode"/> to be processed.
		/// </param>
		/// <param name="m">
		/// The <see cref="MessageArgs"/> that were passed along with the message.
		/// </param>
		/// <returns>
		/// The <see cref="MessageResult"/> for this message.
		/// </returns>
		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			return base.OnMessage(code, m);
		}
		#endregion

		#region Prototype Members
		/// <summary>
		/// Clears all information about this <see cref="IChart"/>.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{ base.Copy(o, bSet, bTotal); }
		//
		#endregion

		#region PSObject Members
		/// <summary>
		/// 	<para>
		/// Gets the display name for this <see cref="BoxChart"/>.
		/// </para>
		/// </summary>
		/// <value>
		/// The name that is displayed on this <see cref="BoxChart"/>.
		/// </value>
		public override string Name
		{
			get { return IH.sBoxChart; }
		}
		#endregion

		#region IChart Members
		public void Init(IChartContainerInfo containerInfo)
		{
			EndDraw();
			ContainerInfo = containerInfo as ChartContainerInfo;
            CydaRo.SDK.Plugins.OverlayPlugin op = OverlayPlugin;

			if (op != null)
			{
				TickerBackColor = op.TickerBackColor;
				TickerTextColor = op.TickerTextColor;
			}
			Style = m_paneStyle;
			m_overlayAreaStyle.CrosshairType = CrosshairType.None;
			m_overlayAreaStyle.FontType = FontType.Small;
			OverlayArea oa = OverlayArea as OverlayArea;
			oa.Show = true;
			oa.Style = m_overlayAreaStyle;
		}
		//
		#endregion

		#region Properties
		/// <summary>
		/// Retrieves the <see cref="OverlayPlugin"/> that <see cref="Overlay"/> displays.
		/// </summary>
		/// <value>The <see cref="OverlayPlugin"/> that <see cref="Overlay"/> displays.</value>
		/// <remarks>
		/// When there are no overlays, the returned value will be <b>null</b>.
		/// </remarks>
		public CydaRo.SDK.Plugins.OverlayPlugin OverlayPlugin
		{
			get
			{
                CydaRo.SDK.Plugins.Overlay o = Overlay;
				return o != null ? o.OverlayPlugin : null;
			}
		}
		#endregion
	}
}
