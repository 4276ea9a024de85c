/*
 * Draws plain, gradient and stepped polylines with GDI+, using one or two colors, a thickness and
 * a dash style. BeginDraw builds a cached Pen and Brush from Color, Thickness and DashStyle, and
 * EndDraw disposes them. The InDraw, PenValid and BrushValid bits in one flags field track that
 * state. Setters for values that go into the pen or brush end any active draw, so the next draw
 * rebuilds the tools. Each public draw call starts a draw when needed. It takes the single-pen
 * path when both colors are equal or gradients are off; otherwise it draws each segment through
 * Canvas, with Color2 at the start of the segment and Color at its end.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


using pssdks = CydaRo.SDK;
using PSOs = CydaRo.SDK.PowerScript;
using Canvas = CydaRo.SDK.Drawing.Canvas;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Charting
{
	public class LineRenderer : DisposableObject, ISettableObject
	{
		public LineRenderer()
			:base()
		{
		}

		public LineRenderer(LineRenderer other)
			:this()
		{
			Copy(other, true, true);
		}

		#region Defaults

		public const DashStyle DefaultDashStyle = DashStyle.Solid;

		public const float DefaultThickness = 1.0f;

		#endregion Defaults

		#region Fields

		/// <summary>
		/// Owned by this renderer only while BrushValid is set; otherwise it may hold the shared
		/// transparent brush, which EndDraw drops without disposing.
		/// </summary>
		private Brush m_oBrush;

		/// <summary>
		/// Primary color: it feeds the pen and brush and is the end color of gradient segments and
		/// of the end pad. Empty makes BeginDraw fall back to the transparent tools.
		/// </summary>
		private Color m_oColor1 = Color.Empty;

		/// <summary>
		/// Start color of gradient segments and of the start pad; it never feeds the pen, so only
		/// the gradient paths use it.
		/// </summary>
		private Color m_oColor2 = Color.Empty;

		private DashStyle m_oDashStyle = DashStyle.Solid;

		private Pen m_oPen;

		private float m_nThickness = 1.0f;

		private LinearGradientMode m_oGradientMode = LinearGradientMode.Vertical;

		/// <summary>
		/// Holds the AllowGradient bit together with the InDraw, BrushValid and PenValid draw-state
		/// bits, all changed through SetStateValue.
		/// </summary>
		private ObjectStyles m_oObjectState = ObjectStyles.None;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Reading starts a draw if none is active. The brush stays owned by the renderer and is
		/// disposed at the next EndDraw. It is null when Color is Empty.
		/// </summary>
		public Brush Brush
		{
			get
			{
				if(!InDraw) BeginDraw();
				if(IsBrushValid) return m_oBrush;
				return null;
			}
		}

		public Color Color
		{
			get { return m_oColor1; }
			set 
			{
				if(m_oColor1 != value)
				{
					// Ending the draw disposes the pen and brush built from the old color, so the
					// next draw picks up the new one.
					if(InDraw) EndDraw();
					m_oColor1 = value;
				}
			}
		}

		public bool AllowGradient
		{
			get { return (m_oObjectState & ObjectStyles.AllowGradient) != 0; }
			set
			{
				if(AllowGradient != value)
				{
					if(InDraw) EndDraw();
					SetStateValue(ObjectStyles.AllowGradient, value);
				}
			}
		}

		public Color Color2
		{
			get { return m_oColor2; }
			set 
			{
				if(m_oColor2 != value)
				{
					if(InDraw) EndDraw();
					m_oColor2 = value;
				}
			}
		}

		public DashStyle DashStyle
		{
			get {return m_oDashStyle; }
			set 
			{
				// Custom is refused with InvalidProperty; BeginDraw only copies the style onto the
				// pen, and the renderer keeps no dash pattern for such a style.
				if(value == DashStyle.Custom)
				{
					PSSDKException oException = new PSSDKException(PSSDKExceptionCode.InvalidProperty);
					throw (oException);
				}
				if(m_oDashStyle != value)
				{
					if(InDraw) EndDraw();
					m_oDashStyle = value;
				}
			}
		}

		public LinearGradientMode GradientMode
		{
			get{return m_oGradientMode;}
			// Unlike the other setters, this one does not end the draw. The mode is passed to each
			// gradient call and is not built into the cached pen or brush.
			set{ m_oGradientMode = value;}
		}

		public bool InDraw
		{
			get { return (m_oObjectState & ObjectStyles.InDraw) != 0; }
			private set { SetStateValue(ObjectStyles.InDraw, value); }
		}

		private bool IsBrushValid
		{
			get { return (m_oObjectState & ObjectStyles.BrushValid) != 0; }
			set { SetStateValue(ObjectStyles.BrushValid, value); }
		}

		public bool IsTransparent
		{
			// An Empty color has alpha 0, so an unset Color always counts as transparent; Color2
			// counts only when gradients are allowed.
			get { return (m_oColor1.A != 255 || (AllowGradient && m_oColor2.A != 255)); }
		}

		private bool IsPenValid
		{
			get { return (m_oObjectState & ObjectStyles.PenValid) != 0; }
			set { SetStateValue(ObjectStyles.PenValid, value); }
		}

		public Pen Pen
		{
			get
			{
				//.....................................
				if(!InDraw) BeginDraw();
				if(IsPenValid) return m_oPen;
				//.....................................
				return null;
			}
		}

		public float Thickness
		{
			get { return m_nThickness; }
			set 
			{
				if(m_nThickness != value)
				{
					if(InDraw) EndDraw();
					m_nThickness = value;
				}
			}
		}

		#endregion Properties

		#region Methods

		#region BeginDraw

		/// <summary>
		/// Always rebuilds: an active draw is ended first, so the old pen and brush are disposed
		/// before new ones replace them.
		/// </summary>
		public void BeginDraw()
		{
			//.....................................
			if(InDraw) EndDraw();
			//.....................................
			InDraw = true;
			//.....................................
			if(!m_oColor1.IsEmpty)
			{
				// Both tools are created here and owned by the renderer, so EndDraw must dispose
				// them. The pen takes Thickness at creation and DashStyle right after.
				m_oBrush = new SolidBrush(m_oColor1);
				IsBrushValid = true;
				m_oPen = new Pen(m_oColor1, m_nThickness);
				IsPenValid = true;
				m_oPen.DashStyle = m_oDashStyle;
			}
			else
			{
				// With no color, the shared system transparent brush and pen are used and the
				// valid flags stay clear. The Brush and Pen properties then return null, and
				// EndDraw does not dispose the shared objects.
				m_oBrush = Brushes.Transparent;
				IsBrushValid = false;
				m_oPen = Pens.Transparent;
				IsPenValid = false;
			}
		}

		#region DrawLineGradientedHelper
		
		/// <summary>
		/// Draws the nPts - 1 segments through Canvas, each a gradient from Color2 at the earlier
		/// point to Color at the later one, plus optional flat pads. With nPts 3 it draws pts[0] to
		/// pts[1] and pts[1] to pts[2]. It never uses the cached pen.
		/// </summary>
		private void DrawLineGradientedHelper(
			Graphics g,
			Point[] pts,
			int nPts,
			int nStartPad,
			int nEndPad)
		{
			//fix
			if(nPts <= 0) return;
			//.....................................
			if(!InDraw) BeginDraw();
			//.....................................
			Point p0, p1;
			//.....................................
			if(nStartPad > 0)
			{
				// The start pad is a horizontal stub to the right of the first point; a pad of 4
				// at (10, 20) runs to (14, 20).
				p0 = pts[0];
				p1 = new Point(p0.X + nStartPad, p0.Y);
				Canvas.DrawLine(g, m_oColor2, p0, p1, m_nThickness, m_oDashStyle);
			}
			//.....................................
			for(int i = 1; i < nPts; i++)
			{
				Canvas.DrawGradientLine(g, m_oColor2, pts[i - 1], m_oColor1, pts[i], m_oGradientMode, m_nThickness, m_oDashStyle);
			}
			//.....................................
			if(nEndPad > 0)
			{
				p0 = pts[nPts - 1];
				p1 = new Point(p0.X - nEndPad, p0.Y);
				Canvas.DrawLine(g, m_oColor1, p0, p1, m_nThickness, m_oDashStyle);
			}
		}

		#endregion DrawLineGradientedHelper

		#region DrawLineRegularHelper

		/// <summary>
		/// Draws with the cached pen. The one DrawLines call is taken only when the whole array is
		/// used and holds at least two points; otherwise segments are drawn one by one up to nPts.
		/// </summary>
		private void DrawLineRegularHelper(
			Graphics g,
			Point[] pts,
			int nPts,
			int nStartPad,
			int nEndPad)
		{
			//.....................................
			if(!InDraw) BeginDraw();
			//.....................................
			Point p0, p1;
			//.....................................
			if(nStartPad > 0)
			{
				p0 = pts[0];
				p1 = new Point(p0.X + nStartPad, p0.Y);
				g.DrawLine(m_oPen, p0, p1);
			}
			//.....................................
			if(nPts >= pts.Length && pts.Length > 1)
			{
				g.DrawLines(m_oPen, pts);
			}
			else
			{
				for(int i = 1; i < nPts; i++)
				{
					g.DrawLine(m_oPen, pts[i - 1], pts[i]);
				}
			}
			//.....................................
			if(nEndPad > 0)
			{
				// The end pad reads pts[nPts - 1] and extends to the left. The counting DrawLine
				// overload returns early on zero, so nPts is at least 1 whenever a pad is drawn.
				p0 = pts[nPts - 1];
				p1 = new Point(p0.X - nEndPad, p0.Y);
				g.DrawLine(m_oPen, p0, p1);
			}
		}

		#endregion DrawLineRegularHelper

		#endregion BeginDraw

		#region Drawing Functions

		#region DrawLine Functions

		#region DrawLine(two points)

		/// <summary>
		/// Uses the cached pen only, so Color2 and gradients play no part in a single segment.
		/// </summary>
		public void DrawLine(
			Graphics g,
			int x1,  int y1,
			int x2,  int y2)
		{
			//.....................................
			if(!InDraw) BeginDraw();
			//.....................................
			g.DrawLine(m_oPen, x1, y1, x2, y2);
		}

		#endregion

		#region DrawLine(11 point or fewer steps, no pads)

		/// <summary>
		/// Uses the whole array with no pads; the gradient path is taken only when gradients are
		/// allowed and the two colors differ.
		/// </summary>
		public void DrawLine(
			Graphics g,
			Point[] points)
		{
			if(m_oColor1 == m_oColor2 || !AllowGradient)
			{
				DrawLineRegularHelper(g, points, points.Length, 0, 0);
			}
			else
			{
				DrawLineGradientedHelper(g, points, points.Length, 0, 0);
			}
		}

		#endregion

		#region DrawLine(more than 11 point steps, no pads)

		/// <summary>
		/// Draws the first nPoints points; a zero or negative count draws nothing.
		/// </summary>
		public void DrawLine(
			Graphics g,
			Point[] points,
			int nPoints,
			int nStartPad,
			int nEndPad)
		{
			//fix
			if(nPoints <= 0) return;
			//.....................................
			if(m_oColor1 == m_oColor2 || !AllowGradient)
			{
				DrawLineRegularHelper(g, points, nPoints, nStartPad, nEndPad);
			}
			else
			{
				DrawLineGradientedHelper(g, points, nPoints, nStartPad, nEndPad);
			}
		}

		#endregion

		#endregion DrawLine Functions

		#region DrawSteppedLineXY Functions

		#region DrawSteppedLineY(more than 11 point steps, no pads)

		/// <summary>
		/// Joins points with horizontal, vertical, horizontal steps, and the vertical riser sits at
		/// the integer midpoint of the two X positions. The regular or gradient path is chosen as
		/// in DrawLine.
		/// </summary>
		public void DrawSteppedLineY(
			Graphics g,
			Point[] points,
			int nPoints,
			int nStartPad,
			int nEndPad)
		{
			//fix
			if(nPoints <= 0) return;
			//.....................................
			if(m_oColor1 == m_oColor2 || !AllowGradient)
			{
				DrawSteppedLineYRegularHelper(g, points, nPoints, nStartPad, nEndPad);
			}
			else
			{
				DrawSteppedLineYGradientedHelper(g, points, nPoints, nStartPad, nEndPad);
			}
		}

		#region DrawSteppedLineYGradientedHelper

		/// <summary>
		/// Each step gets a Color2 half from the earlier point to the midpoint and a Color half
		/// from the midpoint to the later point, joined by a gradient riser. Equal X skips the
		/// halves, and equal Y skips the riser.
		/// </summary>
		private void DrawSteppedLineYGradientedHelper(
			Graphics g,
			Point[] pts,
			int nPts,
			int nStartPad,
			int nEndPad)
		{
			//.....................................
			if(!InDraw) BeginDraw();
			//.....................................
			int x;
			Point p0, p1;
			//.....................................
			if(nStartPad > 0)
			{
				p0 = pts[0];
				p1 = new Point(p0.X + nStartPad, p0.Y);
				Canvas.DrawLine(g, m_oColor2, p0, p1, m_nThickness, m_oDashStyle);
			}
			//.....................................
			for(int i = 1; i < nPts; i++)
			{
				p0 = pts[i];
				p1 = pts[i - 1];
				//
				if(p0.X != p1.X)
				{
					// Integer midpoint: going from X 10 to X 15 puts the riser at X 12. Both
					// points then move onto that X, so the gradient below is vertical.
					x = (p0.X + p1.X) / 2;
					Canvas.DrawLine(g, m_oColor2, p1.X, p1.Y, x, p1.Y, m_nThickness, m_oDashStyle);
					Canvas.DrawLine(g, m_oColor1, x, p0.Y, p0.X, p0.Y, m_nThickness, m_oDashStyle);
					p0.X = x;
					p1.X = x;
				}
				//
				if(p0.Y != p1.Y)
				{
					Canvas.DrawGradientLine(g, m_oColor2, p1, m_oColor1, p0, m_oGradientMode, m_nThickness, m_oDashStyle);
				}
			}
			//.....................................
			if(nEndPad > 0)
			{
				p0 = pts[nPts - 1];
				p1 = new Point(p0.X - nEndPad, p0.Y);
				Canvas.DrawLine(g, m_oColor1, p0, p1, m_nThickness, m_oDashStyle);
			}
		}

		#endregion DrawSteppedLineYGradientedHelper

		#region DrawSteppedLineYRegularHelper

		/// <summary>
		/// When both X and Y change, a step becomes three pen segments. When either is equal, the
		/// straight segment is already horizontal or vertical and is drawn in one call.
		/// </summary>
		private void DrawSteppedLineYRegularHelper(
			Graphics g,
			Point[] pts,
			int nPts,
			int nStartPad,
			int nEndPad)
		{
			//.....................................
			if(!InDraw) BeginDraw();
			//.....................................
			int x;
			Point p0, p1;
			//.....................................
			if(nStartPad > 0)
			{
				p0 = pts[0];
				p1 = new Point(p0.X + nStartPad, p0.Y);
				g.DrawLine(m_oPen, p0, p1);
			}
			//.....................................
			for(int i = 1; i < nPts; i++)
			{
				p0 = pts[i];
				p1 = pts[i - 1];
				//
				if(p0.X != p1.X && p0.Y != p1.Y)
				{
					// For example, from (10, 30) to (20, 50) the midpoint X is 15, giving (10,
					// 30)-(15, 30), (15, 30)-(15, 50) and (15, 50)-(20, 50).
					x = (p0.X + p1.X) / 2;
					g.DrawLine(m_oPen, p1.X, p1.Y, x, p1.Y);
					g.DrawLine(m_oPen, x, p1.Y, x, p0.Y);
					g.DrawLine(m_oPen, x, p0.Y, p0.X, p0.Y);
				}
				else
				{
					g.DrawLine(m_oPen, p1, p0);
				}
			}
			//.....................................
			if(nEndPad > 0)
			{
				p0 = pts[nPts - 1];
				p1 = new Point(p0.X - nEndPad, p0.Y);
				g.DrawLine(m_oPen, p0, p1);
			}
		}

		#endregion DrawSteppedLineYRegularHelper

		#endregion DrawSteppedLineXY(more than 11 point steps, no pads)

		#endregion DrawSteppedLineXY Functions

		#endregion Drawing Functions

		#region EndDraw

		/// <summary>
		/// Disposes only what BeginDraw created, as the valid flags mark it. Otherwise it just
		/// drops the reference, so the shared transparent tools are never disposed. With no draw
		/// active, it only clears the references.
		/// </summary>
		public void EndDraw()
		{
			//.....................................
			if(IsBrushValid)
			{
				Canvas.DisposeBrush(ref m_oBrush);
				IsBrushValid = false;
			}
			else
			{
				m_oBrush = null;
			}
			//.....................................
			if(IsPenValid)
			{
				Canvas.DisposePen(ref m_oPen);
				IsPenValid = false;
			}
			else
			{
				m_oPen = null;
			}
			//.....................................
			InDraw = false;
		}

		#endregion EndDraw

		#region FixColor

		/// <summary>
		/// Uses the default when the given color is Empty. It then goes through the Color setter,
		/// which ends an active draw only if the value changes.
		/// </summary>
		public void FixColor(Color clr, Color clrDefault)
		{
			if(clr.IsEmpty) clr = clrDefault;
			Color = clr;
		}

		#endregion FixColor

		#region Dump

		[System.Diagnostics.Conditional ("TRACE")]
		public void Dump(string sCaption)
		{
		}

		#endregion Dump

		#region SetStateValue

		/// <summary>
		/// Sets or clears every bit of the given style at once, leaving the other bits as they
		/// were.
		/// </summary>
		private void SetStateValue(ObjectStyles style, bool bSet)
		{
			if(bSet)
			{
				m_oObjectState |= style;
				return;
			}
			m_oObjectState &= ~style;
		}

		#endregion SetStateValue

		#endregion Methods

		#region ISettableObject Members

		/// <summary>
		/// Computed once for the type and shared by all instances.
		/// </summary>
		static readonly string _sLockName = CydaRo.SDK.PowerScript.Framework.LockName(PSOs.FmLockType.LineRenderer);
		public override string LockName
		{
			get { return _sLockName; }
		}

		/// <summary>
		/// The pen and brush are released only when the base disposal reports success.
		/// </summary>
		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			if(result && InDraw)
			{
				EndDraw();
			}
			
			return result;
		}

		/// <summary>
		/// Ends any draw before resetting, so the owned pen and brush are disposed and not just
		/// dropped. Clearing the flags also turns gradients off.
		/// </summary>
		public void Clear()
		{
			//.....................................
			if(InDraw) EndDraw();
			//.....................................
			m_oColor1 = Color.Empty;
			m_oColor2 = Color.Empty;
			m_oDashStyle = DashStyle.Solid;
			m_nThickness = 1.0f;
			m_oGradientMode = LinearGradientMode.Vertical;
			m_oObjectState = ObjectStyles.None;
		}

		public object Clone(bool bSet, bool bTotal)
		{
			// Created by reflection on the runtime type, so a subclass clone keeps that subclass
			// type; Copy then takes over the values.
			LineRenderer clone = PSReflection.CreateInstance(this.GetType()) as LineRenderer;
			clone.Copy(this, bSet, bTotal);
			return clone;
		}

		public void Copy(object o, bool bSet, bool bTotal)
		{
			//.....................................
			if(InDraw) EndDraw();
			//.....................................
			LineRenderer oOther = o as LineRenderer;
			m_oColor1 = oOther.m_oColor1;
			m_oColor2 = oOther.m_oColor2;
			m_oDashStyle = oOther.m_oDashStyle;
			m_nThickness = oOther.m_nThickness;
			m_oGradientMode = oOther.m_oGradientMode;
			// The draw-state bits are masked out, so the copy has no pen or brush of its own and
			// builds them on its next draw. Only the remaining flags, such as AllowGradient, carry
			// over.
			m_oObjectState = oOther.m_oObjectState & ~(ObjectStyles.InDraw | ObjectStyles.BrushValid | ObjectStyles.PenValid);
		}

		#endregion //ISettableObject Members
	}
}
