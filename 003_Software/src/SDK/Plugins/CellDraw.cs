using System;
using System.Collections.Generic;
using System.Drawing;

using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Drawing state, colors and brushes shared by the cells of a grid or chart while it paints.
	/// </summary>
	public class CellDraw : DisposableObject
	{
		public static readonly Color ErrorColor = Color.FromArgb(255, 192, 192);

		private CellDrawAction m_action = CellDrawAction.Paint;
		private CellDrawState m_state = CellDrawState.Enabled;
		private Graphics m_graphics;
		private Font m_font;
		private Rectangle m_cellBounds = Rectangle.Empty;
		private Rectangle m_clipBounds = Rectangle.Empty;
		private int m_startColumn;
		private int m_gridGap = 1;
		private Color m_gridLinesColor = SystemColors.ControlLight;
		private Pen m_gridLinesPen;
		private int m_updateTicks = 2000;
		private int m_nextUpdate = int.MaxValue;
		private bool m_alternateRows;

		private Color m_backColor = SystemColors.Window;
		private Color m_textColor = SystemColors.WindowText;
		private Color m_alternateBackColor = Color.Empty;
		private Color m_alternateTextColor = Color.Empty;
		private Color m_selectedBackColor = SystemColors.Highlight;
		private Color m_selectedTextColor = SystemColors.HighlightText;
		private Color m_errorBackColor = ErrorColor;
		private Color m_errorTextColor = SystemColors.WindowText;
		private Color m_updateBackColor = Color.Yellow;
		private Color m_updateTextColor = Color.Black;
		private Color m_labelBackColor = SystemColors.Control;
		private Color m_labelTextColor = SystemColors.ControlText;

		private readonly Dictionary<Color, SolidBrush> m_brushes = new Dictionary<Color, SolidBrush>();

		public CellDraw()
		{
		}

		protected override bool PerformDisposeOperation()
		{
			foreach (SolidBrush brush in m_brushes.Values)
				brush.Dispose();
			m_brushes.Clear();
			if (m_gridLinesPen != null)
			{
				m_gridLinesPen.Dispose();
				m_gridLinesPen = null;
			}
			return base.PerformDisposeOperation();
		}

		#region Brushes

		private Brush GetBrush(Color color)
		{
			SolidBrush brush;
			if (!m_brushes.TryGetValue(color, out brush))
			{
				brush = new SolidBrush(color);
				m_brushes.Add(color, brush);
			}
			return brush;
		}

		public void GetBrushes(out Brush backBrush, out bool disposeBack, out Brush textBrush, out bool disposeText,
			bool error, bool showErrors, bool showUpdates, Color backColor, Color textColor)
		{
			disposeBack = false;
			disposeText = false;
			if (error && showErrors)
			{
				backBrush = ActiveErrorBackBrush;
				textBrush = ActiveErrorTextBrush;
			}
			else if (showUpdates)
			{
				backBrush = UpdateBackBrush;
				textBrush = UpdateTextBrush;
			}
			else
			{
				bool useOwn = Enabled && !Selected;
				if (useOwn && !backColor.IsEmpty)
				{
					backBrush = new SolidBrush(backColor);
					disposeBack = true;
				}
				else
					backBrush = ActiveBackBrush;
				if (useOwn && !textColor.IsEmpty)
				{
					textBrush = new SolidBrush(textColor);
					disposeText = true;
				}
				else
					textBrush = ActiveTextBrush;
			}
		}

		#endregion

		#region Clipping

		public ClipState BeginClip(Rectangle rcBounds)
		{
			ClipState saved = new ClipState(m_clipBounds, m_graphics.Clip);
			Rectangle rc = Rectangle.Intersect(rcBounds, m_clipBounds.IsEmpty ? rcBounds : m_clipBounds);
			m_graphics.SetClip(rc, System.Drawing.Drawing2D.CombineMode.Intersect);
			m_clipBounds = rc;
			return saved;
		}

		public void EndClip(ClipState clipState)
		{
			Region region = clipState.Region;
			if (region != null)
			{
				m_graphics.Clip = region;
				region.Dispose();
			}
			else
				m_graphics.ResetClip();
			m_clipBounds = clipState.Bounds;
		}

		#endregion

		#region Rows and updates

		public void BumpAlternatingRow()
		{
			if (m_alternateRows)
				SetState(CellDrawState.Alternate, !Alternate);
		}

		public void ResetAlternatingRow()
		{
			SetState(CellDrawState.Alternate, false);
		}

		public bool CheckUpdate(int lastUpdate)
		{
			if (lastUpdate == 0)
				return false;
			int expires = lastUpdate + m_updateTicks;
			int now = Environment.TickCount & int.MaxValue;
			if (expires <= now)
				return false;
			if (expires < m_nextUpdate)
				m_nextUpdate = expires;
			return true;
		}

		public void ClearUpdates()
		{
			m_nextUpdate = int.MaxValue;
		}

		public int NextUpdate
		{
			get { return m_nextUpdate; }
		}

		public int UpdateTicks
		{
			get { return m_updateTicks; }
			set { m_updateTicks = value; }
		}

		#endregion

		#region State

		private void SetState(CellDrawState flag, bool set)
		{
			if (set)
				m_state |= flag;
			else
				m_state &= ~flag;
		}

		public CellDrawAction Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public bool DrawAll
		{
			get { return (m_action & CellDrawAction.DrawAll) != 0; }
			set { m_action = value ? (m_action | CellDrawAction.DrawAll) : (m_action & ~CellDrawAction.DrawAll); }
		}

		public bool DrawSelection
		{
			get { return (m_action & CellDrawAction.DrawSelection) != 0; }
			set { m_action = value ? (m_action | CellDrawAction.DrawSelection) : (m_action & ~CellDrawAction.DrawSelection); }
		}

		public CellDrawState State
		{
			get { return m_state; }
			set { m_state = value; }
		}

		public bool Alternate
		{
			get { return (m_state & CellDrawState.Alternate) != 0; }
		}

		public bool AlternateRows
		{
			get { return m_alternateRows; }
			set { m_alternateRows = value; }
		}

		public bool Enabled
		{
			get { return (m_state & CellDrawState.Enabled) != 0; }
			set { SetState(CellDrawState.Enabled, value); }
		}

		public bool Focused
		{
			get { return (m_state & CellDrawState.Focused) != 0; }
			set { SetState(CellDrawState.Focused, value); }
		}

		public bool Selected
		{
			get { return (m_state & CellDrawState.Selected) != 0; }
			set { SetState(CellDrawState.Selected, value); }
		}

		public bool ShowErrors
		{
			get { return (m_state & CellDrawState.ShowErrors) != 0; }
			set { SetState(CellDrawState.ShowErrors, value); }
		}

		public bool ShowUpdates
		{
			get { return (m_state & CellDrawState.ShowUpdates) != 0; }
			set { SetState(CellDrawState.ShowUpdates, value); }
		}

		public Graphics Graphics
		{
			get { return m_graphics; }
			set { m_graphics = value; }
		}

		public Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}

		public int FontHeight
		{
			get { return (m_font != null) ? m_font.Height : 0; }
		}

		public Rectangle CellBounds
		{
			get { return m_cellBounds; }
			set { m_cellBounds = value; }
		}

		public Rectangle ClipBounds
		{
			get { return m_clipBounds; }
			set { m_clipBounds = value; }
		}

		public int StartColumn
		{
			get { return m_startColumn; }
			set { m_startColumn = value; }
		}

		public int GridGap
		{
			get { return m_gridGap; }
			set { m_gridGap = value; }
		}

		public Color GridLinesColor
		{
			get { return m_gridLinesColor; }
			set
			{
				if (m_gridLinesColor != value)
				{
					m_gridLinesColor = value;
					if (m_gridLinesPen != null)
					{
						m_gridLinesPen.Dispose();
						m_gridLinesPen = null;
					}
				}
			}
		}

		public Pen GridLinesPen
		{
			get
			{
				if (m_gridLinesPen == null)
					m_gridLinesPen = new Pen(m_gridLinesColor);
				return m_gridLinesPen;
			}
		}

		#endregion

		#region Colors

		public Color BackColor { get { return m_backColor; } set { m_backColor = value; } }
		public Color TextColor { get { return m_textColor; } set { m_textColor = value; } }
		public Color AlternateBackColor { get { return m_alternateBackColor; } set { m_alternateBackColor = value; } }
		public Color AlternateTextColor { get { return m_alternateTextColor; } set { m_alternateTextColor = value; } }
		public Color SelectedBackColor { get { return m_selectedBackColor; } set { m_selectedBackColor = value; } }
		public Color SelectedTextColor { get { return m_selectedTextColor; } set { m_selectedTextColor = value; } }
		public Color ErrorBackColor { get { return m_errorBackColor; } set { m_errorBackColor = value; } }
		public Color ErrorTextColor { get { return m_errorTextColor; } set { m_errorTextColor = value; } }
		public Color UpdateBackColor { get { return m_updateBackColor; } set { m_updateBackColor = value; } }
		public Color UpdateTextColor { get { return m_updateTextColor; } set { m_updateTextColor = value; } }
		public Color LabelBackColor { get { return m_labelBackColor; } set { m_labelBackColor = value; } }
		public Color LabelTextColor { get { return m_labelTextColor; } set { m_labelTextColor = value; } }

		public Color ActiveBackColor
		{
			get
			{
				if (!Enabled)
					return SystemColors.Control;
				if (Selected)
					return m_selectedBackColor;
				if (Alternate && !m_alternateBackColor.IsEmpty)
					return m_alternateBackColor;
				return m_backColor;
			}
		}

		public Color ActiveTextColor
		{
			get
			{
				if (!Enabled)
					return SystemColors.GrayText;
				if (Selected)
					return m_selectedTextColor;
				if (Alternate && !m_alternateTextColor.IsEmpty)
					return m_alternateTextColor;
				return m_textColor;
			}
		}

		public Color ActiveErrorBackColor
		{
			get { return (Selected && Enabled) ? m_selectedBackColor : m_errorBackColor; }
		}

		public Color ActiveErrorTextColor
		{
			get { return (Selected && Enabled) ? m_selectedTextColor : m_errorTextColor; }
		}

		public Color ActiveLabelBackColor
		{
			get { return (Selected && Enabled) ? m_selectedBackColor : m_labelBackColor; }
		}

		public Color ActiveLabelTextColor
		{
			get
			{
				if (!Enabled)
					return SystemColors.GrayText;
				return Selected ? m_selectedTextColor : m_labelTextColor;
			}
		}

		public Brush ActiveBackBrush { get { return GetBrush(ActiveBackColor); } }
		public Brush ActiveTextBrush { get { return GetBrush(ActiveTextColor); } }
		public Brush ActiveErrorBackBrush { get { return GetBrush(ActiveErrorBackColor); } }
		public Brush ActiveErrorTextBrush { get { return GetBrush(ActiveErrorTextColor); } }
		public Brush ActiveLabelBackBrush { get { return GetBrush(ActiveLabelBackColor); } }
		public Brush ActiveLabelTextBrush { get { return GetBrush(ActiveLabelTextColor); } }
		public Brush UpdateBackBrush { get { return GetBrush(m_updateBackColor); } }
		public Brush UpdateTextBrush { get { return GetBrush(m_updateTextColor); } }

		#endregion
	}
}
