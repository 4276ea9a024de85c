/*
 * Holds four independent pieces: an editor control that hosts four settings panes in tabs, a combo
 * box item that wraps an input, a helper that buffers a series' screen points and draws them as
 * line groups with markers, and a tree view that paints through an offscreen buffer. In the
 * editor, each forwarding setter and update goes to the base first and then to each pane in a
 * fixed order. The editor's desired size is the largest pane size plus the tab chrome. The draw
 * helper needs AddSeries before any drawing, and a StartGroup call after each group is drawn.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

using CydaRo;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Analytics;

#endregion

namespace CydaRo.Client.FEZAV
{
	/******************************************************************/
	public class EditControl : PluginUserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageDisplay;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TabPage tabPageScaling;
		private System.Windows.Forms.TabPage tabPageSettings;

		private BoxOverlayDisplaySettings displaySettings;
		private PluginPropertyListForm		generalSettings;
		private OverlayScalingSettings		scalingSettings;

		/// <summary>
		/// Pane placed on the Settings tab; the parameterless constructor supplies an empty
		/// PluginUserControl.
		/// </summary>
		private PluginUserControl			ctlSettings;

		public EditControl() : this(new PluginUserControl())
		{
		}

		public EditControl(PluginUserControl ctlSettings)
		{
			// Layout stays suspended while the supplied pane is added and docked, so those
			// property changes are applied together when layout resumes.
			SuspendLayout();

			InitializeComponent();

			this.ctlSettings = ctlSettings;

			// tabPageSettings
			tabPageSettings.Controls.Add(ctlSettings);
			// ctlSettings
			ctlSettings.BackColor = SystemColors.Control;
			ctlSettings.Dock = DockStyle.Fill;
			ctlSettings.Location = new Point(0, 2);
			ctlSettings.TabIndex = 0;

			// These captions replace the designer's placeholder "Tab Label" text.
			tabPageDisplay	.Text = PropertyCaption.Display;
			tabPageGeneral	.Text = PropertyCaption.General;
			tabPageScaling	.Text = PropertyCaption.Scaling;
			tabPageSettings	.Text = PropertyCaption.Settings;

			// Opens on the tab last chosen in any editor, because the backing field is static; the
			// SelectedIndexChanged this raises writes the same value back.
			ActiveTabIndex	= LastTabIndex;

			ResumeLayout(false);
		}

		/// <summary>
		/// Shared by all EditControl instances and defaults to Settings; the casts treat EditTab
		/// values as tab indexes in the order the pages were added: Display, General, Scaling,
		/// Settings.
		/// </summary>
		static private EditTab		m_tabIndex	= EditTab.Settings;
		internal EditTab ActiveTabIndex
		{
			get
			{
				return (EditTab)tabControl.SelectedIndex;
			}
			set
			{
				tabControl.SelectedIndex = (int)value;
			}
		}

		
		static internal EditTab LastTabIndex
		{
			get
			{
				return m_tabIndex;
			}
			set
			{
				m_tabIndex = value;
			}
		}
		
		/// <summary>
		/// The setter pushes one initialized state to the base and all four panes; the getter reads
		/// only the base value.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool Initialized
		{
			get
			{
				return base.Initialized;
			}
			set
			{
				base.Initialized			= value;
				displaySettings.Initialized	= value;
				generalSettings.Initialized	= value;
				scalingSettings.Initialized	= value;
				ctlSettings.Initialized		= value;
			}
		}
		
		/// <summary>
		/// Only a setter is overridden, so each assignment reaches the base and every pane.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[XmlIgnore]
		public override Plugin Plugin
		{
			set
			{
				base.Plugin				= value;
				displaySettings.Plugin	= value;
				generalSettings.Plugin	= value;
				scalingSettings.Plugin	= value;
				ctlSettings.Plugin		= value;
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[XmlIgnore]
		public override IPluginContainer PluginContainer
		{
			set
			{
				base.PluginContainer		= value;
				displaySettings.PluginContainer	= value;
				generalSettings.PluginContainer	= value;
				scalingSettings.PluginContainer	= value;
				ctlSettings.PluginContainer		= value;
			}
		}

		public override bool Sizable
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Forwards to the four panes only; the base implementation is not called.
		/// </summary>
		public override void EnableControls()
		{
			displaySettings	.EnableControls();
			generalSettings	.EnableControls();
			scalingSettings	.EnableControls();
			ctlSettings		.EnableControls();
		}

		/// <summary>
		/// Stores the user's choice in the shared static so the next editor opens on the same tab.
		/// </summary>
		private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			LastTabIndex = (EditTab)tabControl.SelectedIndex;
		}

		/// <summary>
		/// Does nothing at all, not even the base exchange, unless Plugin is an OverlayPlugin.
		/// After the data exchange in the direction bSave selects, controls are re-enabled and
		/// DesiredSize is recomputed.
		/// </summary>
		public override void UpdateData(bool bSave)
		{
			OverlayPlugin plugin = Plugin as OverlayPlugin;
			
			if (plugin != null)
			{
				base.UpdateData(bSave);
				displaySettings	.UpdateData(bSave);
				generalSettings	.UpdateData(bSave);
				scalingSettings	.UpdateData(bSave);
				ctlSettings		.UpdateData(bSave);

				EnableControls();
				AdjustSize();
			}
		}
		
		/// <summary>
		/// clientExtra is the room the control needs outside a page's display area (tab headers,
		/// borders, padding). For example, a 400×250 client with a 391×220 display area gives 9×30,
		/// so a pane wanting 300×260 needs 309×290. The maximum over all panes becomes DesiredSize.
		/// </summary>
		private void AdjustSize()
		{
			Size clientExtra = ClientSize - tabPageSettings.DisplayRectangle.Size;
			Size size = Size.Empty;
			
			AddMaxSize(ref size, displaySettings.DesiredSize	+ clientExtra);
			AddMaxSize(ref size, generalSettings.DesiredSize	+ clientExtra);
			AddMaxSize(ref size, scalingSettings.DesiredSize	+ clientExtra);
			AddMaxSize(ref size, ctlSettings	.DesiredSize	+ clientExtra);

			DesiredSize = size;
		}

		/// <summary>
		/// Grows size one component at a time, so width and height may come from different panes.
		/// </summary>
		private static void AddMaxSize(ref Size size, Size sizeOther)
		{
			size.Width = Math.Max(size.Width, sizeOther.Width);
			size.Height = Math.Max(size.Height, sizeOther.Height);
		}

		/// <summary>
		/// The components container is disposed only on explicit disposal; the child controls are
		/// left to the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Sizes here are designer defaults; the tab control and each pane are docked to fill, so
		/// the real sizes follow the parent.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageDisplay = new System.Windows.Forms.TabPage();
			this.displaySettings = new BoxOverlayDisplaySettings();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.generalSettings = new PluginPropertyListForm();
			this.tabPageScaling = new System.Windows.Forms.TabPage();
			this.scalingSettings = new OverlayScalingSettings();
			this.tabPageSettings = new System.Windows.Forms.TabPage();
			this.tabControl.SuspendLayout();
			this.tabPageDisplay.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.tabPageScaling.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageDisplay);
			this.tabControl.Controls.Add(this.tabPageGeneral);
			this.tabControl.Controls.Add(this.tabPageScaling);
			this.tabControl.Controls.Add(this.tabPageSettings);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.Padding = new System.Drawing.Point(0, 0);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(400, 250);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
			// 
			// tabPageDisplay
			// 
			this.tabPageDisplay.BackColor = System.Drawing.Color.Transparent;
			this.tabPageDisplay.Controls.Add(this.displaySettings);
			this.tabPageDisplay.Location = new System.Drawing.Point(4, 22);
			this.tabPageDisplay.Name = "tabPageDisplay";
			this.tabPageDisplay.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
			this.tabPageDisplay.Size = new System.Drawing.Size(392, 224);
			this.tabPageDisplay.TabIndex = 0;
			this.tabPageDisplay.Text = "Tab Label";
			// 
			// displaySettings
			// 
			this.displaySettings.BackColor = System.Drawing.SystemColors.Control;
			this.displaySettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.displaySettings.Location = new System.Drawing.Point(0, 2);
			this.displaySettings.Name = "displaySettings";
			this.displaySettings.Size = new System.Drawing.Size(390, 220);
			this.displaySettings.TabIndex = 0;
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.BackColor = System.Drawing.Color.Transparent;
			this.tabPageGeneral.Controls.Add(this.generalSettings);
			this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
			this.tabPageGeneral.Size = new System.Drawing.Size(392, 224);
			this.tabPageGeneral.TabIndex = 1;
			this.tabPageGeneral.Text = "Tab Label";
			// 
			// generalSettings
			// 
			this.generalSettings.BackColor = System.Drawing.SystemColors.Control;
			this.generalSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.generalSettings.Location = new System.Drawing.Point(0, 2);
			this.generalSettings.Name = "generalSettings";
			this.generalSettings.Size = new System.Drawing.Size(390, 220);
			this.generalSettings.TabIndex = 0;
			// 
			// tabPageScaling
			// 
			this.tabPageScaling.BackColor = System.Drawing.Color.Transparent;
			this.tabPageScaling.Controls.Add(this.scalingSettings);
			this.tabPageScaling.Location = new System.Drawing.Point(4, 22);
			this.tabPageScaling.Name = "tabPageScaling";
			this.tabPageScaling.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
			this.tabPageScaling.Size = new System.Drawing.Size(392, 224);
			this.tabPageScaling.TabIndex = 2;
			this.tabPageScaling.Text = "Tab Label";
			// 
			// scalingSettings
			// 
			this.scalingSettings.BackColor = System.Drawing.SystemColors.Control;
			this.scalingSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scalingSettings.Location = new System.Drawing.Point(0, 2);
			this.scalingSettings.Name = "scalingSettings";
			this.scalingSettings.Size = new System.Drawing.Size(390, 220);
			this.scalingSettings.TabIndex = 0;
			// 
			// tabPageSettings
			// 
			this.tabPageSettings.BackColor = System.Drawing.Color.Transparent;
			this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
			this.tabPageSettings.Name = "tabPageSettings";
			this.tabPageSettings.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
			this.tabPageSettings.Size = new System.Drawing.Size(392, 224);
			this.tabPageSettings.TabIndex = 3;
			this.tabPageSettings.Text = "Tab Label";
			// 
			// EditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl);
			this.Name = "EditControl";
			this.Size = new System.Drawing.Size(400, 250);
			this.tabControl.ResumeLayout(false);
			this.tabPageDisplay.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPageScaling.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

	/******************************************************************/
	public class InputComboBoxItem : ComboBoxItem, IComparable<InputComboBoxItem>
	{
		private IInput m_IInput;

		/// <summary>
		/// Uses the input's name as the item text; a null input throws before the base constructor
		/// runs.
		/// </summary>
		public InputComboBoxItem(IInput IInputIn) : base(IInputIn.InputName)
		{
			m_IInput = IInputIn;
		}

		/// <summary>
		/// Compares the displayed text without regard to case, so sorted lists are ordered by input
		/// name ignoring case.
		/// </summary>
		public int CompareTo(InputComboBoxItem other)
		{
			return String.Compare(Text, other.Text, true);
		}
		
		[PropertyFilter(Exclude=true)]
		public IInput Input
		{
			get
			{
				return m_IInput;
			}
		}
	}

	/******************************************************************/
	public class ChartLineDrawHelper : CydaRo.SDK.DisposableObject
	{
		/// <summary>
		/// Buffer capacity. When the buffer fills, AddPoint ends the group as a break, and the
		/// caller must draw it and call StartGroup before adding more.
		/// </summary>
		private const int	MaxPoints = 50;

		private bool		m_bColorSeriesInLine;
		private bool		m_bDrawLine;
		/// <summary>
		/// True when slot 0 holds the last point carried over from the previous group; Draw then
		/// applies no start offset.
		/// </summary>
		private bool		m_bFirstPointBreak;
		private bool		m_bGroupEnded;
		/// <summary>
		/// Set by BreakGroup and cleared by EndGroup; it decides whether StartGroup carries the
		/// last point over.
		/// </summary>
		private bool		m_bContinueLine;
		private bool		m_bStepped;
		private int			m_cBarPad;
		private int			m_nLineOffset;
		private int			m_nBarOffset;
		private int			m_nPointCount;
		private int			m_nMarkerInterval;
		private int			m_cBarWidth;
		/// <summary>
		/// Parallel to m_apt: marks which buffered points get a selection-handle marker.
		/// </summary>
		private bool[]		m_abOnPoint	= new bool[MaxPoints];
		private Point[]		m_apt		= new Point[MaxPoints];
		private Color		m_clrMark	= Color.Empty;
		private Color		m_clrSeries	= Color.Empty;
		private LineRenderer m_lineRenderer = new LineRenderer();

		static private readonly string	LockerName = "Line Draw Helper";

		/// <summary>
		/// Copies only the dash style and thickness from the plugin; colors come later from
		/// AddSeries.
		/// </summary>
		public ChartLineDrawHelper(ChartLinePlugin plugin)
		{
			m_lineRenderer.DashStyle	= plugin.DashStyle;
			m_lineRenderer.Thickness	= plugin.Thickness;
		}

		public void AddPoint(Point pt, bool bOnPoint)
		{
			m_apt		[m_nPointCount]	= pt;
			m_abOnPoint	[m_nPointCount]	= bOnPoint;

			m_nPointCount++;

			if (m_nPointCount == MaxPoints)
			{
				BreakGroup();
			}
		}

		/// <summary>
		/// Takes the mark color from the chart's ActiveErrorBackColor. PrepColor resolves the
		/// series color, may update cValues, and reports whether colors vary along the line; if
		/// they do and nIndex is below cValues, the color at nIndex wins. Gradients are allowed
		/// only for per-bar colors, and BeginDraw runs last.
		/// </summary>
		public void AddSeries(IChartDraw chartDraw, ColorSeries colorSeries, int nIndex, ref int cValues)
		{
			m_clrMark = chartDraw.ActiveErrorBackColor;

			if (colorSeries != null)
			{
				m_clrSeries = OverlayPlugin.PrepColor(colorSeries, ref cValues, out m_bColorSeriesInLine, m_clrMark);
				
				if (m_bColorSeriesInLine && (nIndex < cValues))
				{
					m_clrSeries	= colorSeries[nIndex];
				}
			}
			else
			{
				m_bColorSeriesInLine	= false;
				m_clrSeries				= Color.Empty;
			}

			m_lineRenderer.AllowGradient	= m_bColorSeriesInLine;
			m_lineRenderer.FixColor(m_clrSeries, m_clrMark);
			m_lineRenderer.BeginDraw();
		}
		
		/// <summary>
		/// With no buffered points nothing changes, so a run of unmappable values does not trigger
		/// an empty draw.
		/// </summary>
		public void Close()
		{
			if (m_nPointCount > 0)
			{
				EndGroup();
			}
		}

		/// <summary>
		/// Keeps the current color as Color2 before fixing the new one. A break happens only if the
		/// open group has at least two points, so the segment so far is drawn in the old color and
		/// the next group continues from its last point.
		/// </summary>
		public void ChangeColor(Color clrSeries)
		{
			m_lineRenderer.Color2	= m_lineRenderer.Color;
			m_lineRenderer.FixColor(clrSeries, m_clrMark);

			if (!m_bGroupEnded && (m_nPointCount > 1))
			{
				BreakGroup();
			}
		}

		/// <summary>
		/// When continuing, the last point moves to slot 0 and loses its marker flag, so it is not
		/// marked twice, and the group restarts with one point.
		/// </summary>
		public void StartGroup()
		{
			m_bGroupEnded = false;

			if (m_bContinueLine)
			{
				m_apt[0] = m_apt[m_nPointCount - 1];
				m_abOnPoint[0] = false;

				m_nPointCount				= 1;
				m_bFirstPointBreak			= true;
			}
			else
			{
				m_nPointCount				= 0;
				m_bFirstPointBreak			= false;
			}
		}

		/// <summary>
		/// An empty buffer draws nothing. Ends that join another group get no offset: a
		/// carried-over first point and a continued last point use 0, and other ends use
		/// LineOffset.
		/// </summary>
		public void Draw(IChartDraw chartDraw)
		{
			if (m_nPointCount <= 0)
			{
				return;
			}
			
			if (m_bDrawLine)
			{
				int nStartOffset	= m_bFirstPointBreak ? 0 : m_nLineOffset;
				int nEndOffset		= m_bContinueLine ? 0 : m_nLineOffset;

				Graphics graphics	= chartDraw.Graphics;

				if (m_bStepped)
				{
					m_lineRenderer.DrawSteppedLineY
					(
						graphics, 
						m_apt, 
						m_nPointCount, 
						nStartOffset, 
						nEndOffset
					);
				}
				else
				{
					m_lineRenderer.DrawLine(graphics, m_apt, m_nPointCount, nStartOffset, nEndOffset);
				}
			}

			// Markers are drawn only at points AddPoint flagged, and only while MarkerInterval is
			// positive.
			if (m_nMarkerInterval > 0)
			{
				IChartPane			pane	= chartDraw.Pane;
				IOverlayArea		area	= pane.OverlayArea;

				for (int nPointIndex = 0; nPointIndex < m_nPointCount; nPointIndex++)
				{
					if (m_abOnPoint[nPointIndex])
					{
						area.DrawSelectionHandle(chartDraw, m_apt[nPointIndex].X, m_apt[nPointIndex].Y);
					}
				}
			}
		}

		/// <summary>
		/// Walks bars from nFirstBar up to, but not including, nLastBar. X shrinks as the mapped
		/// time bar grows, so later bars lie further left, and the buffer is drawn whenever a group
		/// ends.
		/// </summary>
		public void Draw
		(
			IChartDraw		chartDraw,
			IBars			barsObject,
			IValueAxis		valueAxis,
			DoubleSeries	series,
			ColorSeries		colorSeries,
			int				nXBar,
			int				nFirstBar,
			int				nLastBar,
			int				nStartTimeBar,
			int				nEndTimeBar
		)
		{
			// An axis that cannot scale draws nothing.
			if (!valueAxis.CanScale)
			{
				return;
			}

			IDisplayInfo		displayInfo	= chartDraw.DisplayInfo;

			// If a bar precedes the range, step back one bar so the line enters from off-screen.
			// If it maps to another time bar, X moves right by the difference: start time bar 10
			// mapped to 9 adds one BarWidth. If it maps to the same time bar, the step back is
			// undone.
			if ((nFirstBar > 0) && (nFirstBar < nLastBar))
			{
				// Fit the first point

				nFirstBar--;

				int nNewStartTimeBar = displayInfo.MapBarToTimeBar(barsObject, nFirstBar, nStartTimeBar);

				if (nStartTimeBar != nNewStartTimeBar)
				{
					nXBar += (nStartTimeBar - nNewStartTimeBar) * m_cBarWidth;
					nStartTimeBar = nNewStartTimeBar;
				}
				else
				{
					nFirstBar++;
				}
			}

			AxisScale scale = valueAxis.Scale;
			
			while (nFirstBar < nLastBar)
			{
				int nOffset;

				// A value the axis cannot place closes the open group, which leaves a gap in the
				// line.
				if (valueAxis.OffsetFromValue(out nOffset, series[nFirstBar], scale))
				{
					AddPoint
						(
							new Point(nXBar + m_nBarOffset, nOffset), 
							m_nMarkerInterval > 0 && (nFirstBar % m_nMarkerInterval == 0)
						);

					// With per-bar colors, each placed point may change the color, which breaks
					// the group.
					if (m_bDrawLine && m_bColorSeriesInLine)
					{
						ChangeColor(colorSeries[nFirstBar]);
					}
				}
				else
				{
					Close();
				}

				nFirstBar++;

				// Moves X left by the time-bar distance to the next bar. Reaching nEndTimeBar, or
				// running out of bars, ends the group.
				if (nFirstBar < nLastBar)
				{
					int nOldEndTimeBar	= nStartTimeBar;
					nStartTimeBar		= displayInfo.MapBarToTimeBar(barsObject, nFirstBar, nOldEndTimeBar);

					if (nStartTimeBar < nEndTimeBar)
					{
						nXBar -= (nStartTimeBar - nOldEndTimeBar) * m_cBarWidth;
					}
					else
					{
						EndGroup();
					}
				}
				else
				{
					EndGroup();
				}

				// Any ending (gap, full buffer, color change, end of range) flushes the buffer;
				// StartGroup then carries the last point over only after a break.
				if (m_bGroupEnded)
				{
					Draw(chartDraw);
					StartGroup();
				}
			}
		}

		/// <summary>
		/// Ends the group, but the next group continues the line from its last point.
		/// </summary>
		public void BreakGroup()
		{
			m_bGroupEnded				= true;
			m_bContinueLine				= true;
		}

		/// <summary>
		/// Ends the group, and the next group starts fresh, with an end offset applied.
		/// </summary>
		public void EndGroup()
		{
			m_bGroupEnded				= true;
			m_bContinueLine				= false;
		}

		/// <summary>
		/// Returns the first match. A stepped segment is tested as a horizontal run at y1 to the
		/// midpoint, a horizontal run at y2 from the midpoint, then the vertical riser: x1 100 and
		/// x2 120 give a riser at x 110.
		/// </summary>
		public static HitTestMatch HitTest
		(
			IChartDraw		chartDraw, 
			Point			ptHitTest, 
			int				x1, 
			int				y1, 
			int				x2, 
			int				y2, 
			int				nTolerance, 
			bool			bStepped
		)
		{
			HitTestMatch match;

			if (bStepped)
			{
				int nx2	= (x1 + x2) / 2;

				match =
				   	chartDraw.HitTestLine(ptHitTest, x1, y1, nx2, y1, nTolerance);

				if (match == HitTestMatch.None)
				{
					match =
						chartDraw.HitTestLine(ptHitTest, nx2, y2, x2, y2, nTolerance);

					if (match == HitTestMatch.None)
					{
						match =
							chartDraw.HitTestLine(ptHitTest, nx2, y1, nx2, y2, nTolerance);
					}
				}
			}
			else
			{
				match =
					chartDraw.HitTestLine(ptHitTest, x1, y1, x2, y2, nTolerance);
			}
			return match;
		}

		/// <summary>
		/// Tests the segments touching bar nFirstBar. The previous bar lies TotalBarSize to the
		/// right and the next one to the left: nXBar 200, BarSize 8 and total 10 give X 204,
		/// previous 214, next 194. A neighbor without a value is replaced by a flat stub at the
		/// current height.
		/// </summary>
		public static HitTestMatch HitTest
		(
			IChartDraw		IChartDrawIn, 
			Point			ptHitTest, 
			IBarAxis		barAxis, 
			IValueAxis		valueAxis,
			DoubleSeries	series, 
			int				nFirstBar, 
			int				nLastBar, 
			int				nXBar, 
			int				nTolerance,
			bool			bStepped
		)
		{
			AxisScale scale = valueAxis.Scale;

			int nYCurrent;

			// Nothing to test when the range is empty or the current value cannot be placed on the
			// axis.
			if
			(
				nFirstBar >= nLastBar													||
				!valueAxis.OffsetFromValue(out nYCurrent, series[nFirstBar], scale)
			)
			{
				return HitTestMatch.None;
			}

			int cBarWidth		= barAxis.BarSize;
			int cBarWidthTotal	= barAxis.TotalBarSize;
			int nBarOffset		= cBarWidth / 2;
			
			int nXCurrent		= nXBar + nBarOffset;

			HitTestMatch match;

			if (nFirstBar > 0 && valueAxis.OffsetFromValue(out int nYPrev, series[nFirstBar - 1], scale))
			{
				int nXPrev	= nXCurrent + cBarWidthTotal;
				match = HitTest(IChartDrawIn, ptHitTest, nXCurrent, nYCurrent, nXPrev, nYPrev, nTolerance, bStepped);
				if (match != HitTestMatch.None)
				{
					return match;
				}
			}
			else
			{
				match =
					HitTest
					(
						IChartDrawIn, 
						ptHitTest, 
						nXCurrent, nYCurrent, 
						nXBar + cBarWidthTotal, nYCurrent, 
						nTolerance,
						bStepped
					);

				if (match != HitTestMatch.None)
				{
					return match;
				}
			}

			
			if (nFirstBar + 1 < nLastBar && valueAxis.OffsetFromValue(out int nYNext, series[nFirstBar + 1], scale))
			{
				int nXNext	= nXCurrent - cBarWidthTotal;
				match = HitTest(IChartDrawIn, ptHitTest, nXCurrent, nYCurrent, nXNext, nYNext, nTolerance, bStepped);
				if (match != HitTestMatch.None)
				{
					return match;
				}
			}
			else
			{
				match =
					HitTest
					(
						IChartDrawIn, 
						ptHitTest, 
						nXBar - barAxis.BarPad, nYCurrent, 
						nXCurrent, nYCurrent, 
						nTolerance,
						bStepped
					);

				if (match != HitTestMatch.None)
				{
					return match;
				}
			}

			return HitTestMatch.None;
		}
		
		public override string LockName
		{
			get
			{
				return LockerName;
			}
		}
		
		/// <summary>
		/// The renderer is released only if the base reports that disposal ran; nulling it keeps a
		/// second pass from disposing it again.
		/// </summary>
		protected override bool PerformDisposeOperation()
		{
			bool b = base.PerformDisposeOperation();

			if (b && m_lineRenderer != null)
			{
				m_lineRenderer.Dispose();
				m_lineRenderer = null;
			}

			return b;
		}
		
		public int BarPad
		{
			get
			{
				return m_cBarPad;
			}
			// Also sets the point offset to half the pad, rounded down: a pad of 7 gives 3.
			set
			{
				m_cBarPad = value;
				m_nBarOffset = m_cBarPad / 2;
			}
		}
		
		public System.Drawing.Brush Brush
		{
			get
			{
				return m_lineRenderer.Brush;
			}
		}
		
		public bool ColorSeriesInLine
		{
			get
			{
				return m_bColorSeriesInLine;
			}
		}
		
		public bool DrawLine
		{
			get
			{
				return m_bDrawLine;
			}
			set
			{
				m_bDrawLine = value;
			}
		}
		
		public int LineOffset
		{
			get
			{
				return m_nLineOffset;
			}
			set
			{
				m_nLineOffset = value;
			}
		}
		
		public bool FirstPointBreak
		{
			get
			{
				return m_bFirstPointBreak;
			}
			set
			{
				m_bFirstPointBreak = value;
			}
		}
		
		/// <summary>
		/// Exposed so callers that feed points through AddPoint can check for an ended group and
		/// then run Draw and StartGroup themselves.
		/// </summary>
		public bool GroupEnded
		{
			get
			{
				return m_bGroupEnded;
			}
			set
			{
				m_bGroupEnded = value;
			}
		}
		
		public bool ContinueLine
		{
			get
			{
				return m_bContinueLine;
			}
			set
			{
				m_bContinueLine = value;
			}
		}
		
		public int MarkerInterval
		{
			get
			{
				return m_nMarkerInterval;
			}
			set
			{
				m_nMarkerInterval = value;
			}
		}
		
		public int BarWidth
		{
			get
			{
				return m_cBarWidth;
			}
			set
			{
				m_cBarWidth = value;
			}
		}
		
		public bool Stepped
		{
			get
			{
				return m_bStepped;
			}
			set
			{
				m_bStepped = value;
			}
		}
	}
	
	/******************************************************************/
	[ToolboxItem(true)]
	public class TreeViewEx : TreeView
	{
		public TreeViewEx()
		{
		}

		/// <summary>
		/// A null parent adds the node at the root.
		/// </summary>
		public void AddTreeNode(TreeNodeEx nodeChild, TreeNodeEx nodeParent)
		{
			if (nodeParent != null)
			{
				nodeParent.Nodes.Add(nodeChild);
			}
			else
			{
				Nodes.Add(nodeChild);
			}
		}
		
		/// <summary>
		/// The node carries the control and page, and its text comes from the page title.
		/// </summary>
		public TreeNodeEx CreateChildTreeNode(Control control, BaseDialogPage dialogPage, TreeNodeEx nodeParent)
		{
			TreeNodeEx node	= new TreeNodeEx(control, dialogPage);
			node.Text		= dialogPage.Title;
			AddTreeNode(node, nodeParent);
			return node;
		}
		
		public TreeNodeEx CreateChildTreeNode(string sName, TreeNodeEx nodeParent)
		{
			TreeNodeEx node	= new TreeNodeEx();

			node.Text		= sName;

			AddTreeNode(node, nodeParent);
			return node;
		}

		/// <summary>
		/// Invalidates only the node's bounds, and child controls are not invalidated.
		/// </summary>
		public void UpdateNodeDisplay(TreeNodeEx node)
		{
			Rectangle rect	= node.Bounds;
			Invalidate(rect, false);
		}
		
		/// <summary>
		/// With bUpdate set, Update repaints the invalidated area at once instead of waiting for
		/// the next paint cycle.
		/// </summary>
		public virtual void UpdateNodeDisplay(TreeNodeEx node, bool bUpdate)
		{
			UpdateNodeDisplay(node);		

			if (bUpdate)
			{
				Update();
			}
		}

		/// <summary>
		/// Renders the whole client area offscreen: the default window procedure draws into the
		/// offscreen device context through the message CreatePrintClientMessage builds. The
		/// finally block always copies the buffer back to the screen, and rendering errors are
		/// swallowed.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics	= e.Graphics;
			Rectangle rect		= ClientRectangle;

			Graphics offscreenGraphics = PSSDK.StartOffscreenDraw(graphics, rect);

			try
			{
				try
				{
					IntPtr hdc = offscreenGraphics.GetHdc();
					Message message = CommonConstants.CreatePrintClientMessage(this, hdc);
					DefWndProc(ref message);
					
					offscreenGraphics.ReleaseHdc(hdc);
				}
				catch
				{
				}
			}
			finally
			{
				PSSDK.FinishOffscreenDraw(graphics, rect, offscreenGraphics);
			}
		}

		/// <summary>
		/// A true result means the message was consumed and base.WndProc is skipped. An owner-draw
		/// message with a non-empty rectangle is painted through OnPaint. An owner-draw message
		/// with an empty rectangle, or any message GetAlwaysDraw accepts, is consumed without
		/// painting here.
		/// </summary>
		private bool HandleOwnerDraw(ref Message message)
		{
			bool bDraw;

			if (CommonConstants.GetAlwaysDraw(message))
			{
				bDraw = true;
			}
			else if (CommonConstants.IsOwnerDraw(message))
			{
				Rectangle rectDraw = CommonConstants.GetDrawRect(message);

				if (!rectDraw.IsEmpty)
				{
					Graphics graphics = null;

					try
					{
						graphics = CommonConstants.GetGraphics(message);
						OnPaint(new PaintEventArgs(graphics, rectDraw));
					}
					catch
					{
					}
					finally
					{
						CommonConstants.ReleaseGraphics(message, graphics);
					}
				}
				bDraw = true;
			}
			else
			{
				bDraw = false;
			}

			return bDraw;
		}

		protected override void WndProc(ref Message message)
		{
			if (!HandleOwnerDraw(ref message))
			{
				base.WndProc(ref message);
			}
		}

		public Control SelectedControl
		{
			get
			{
				// Null when nothing is selected or the selected node is a plain TreeNode;
				// SelectedDialogPage follows the same rule.
				TreeNodeEx node = SelectedNode as TreeNodeEx;
				return (node != null) ? node.Control : null;
			}
		}

		public BaseDialogPage SelectedDialogPage
		{
			get
			{
				TreeNodeEx node = SelectedNode as TreeNodeEx;
				return (node != null) ? node.DialogPage : null;
			}
		}
	}
}
