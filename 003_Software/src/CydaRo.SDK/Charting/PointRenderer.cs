/*
 * Draws point markers centered on a point: blocks, dots, down and up arrows, plus signs and X
 * shapes. Each marker is filled with one brush and outlined with one pen. BeginDraw builds the
 * brush and pen from Fill, FillColor and FrameColor and binds the shape routine chosen by Type to
 * a delegate. DrawPoint forces odd sizes and calls that delegate, or draws a minimum block when
 * the size is too small. Setters end any active draw so the cached objects are rebuilt, and
 * EndDraw disposes only what the valid flags mark as owned.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;


using pssdks = CydaRo.SDK;
using PSOs = CydaRo.SDK.PowerScript;
using Canvas = CydaRo.SDK.Drawing.Canvas;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Charting
{
	public class PointRenderer : DisposableObject, ISettableObject
	{
		public PointRenderer ()
		{
		}

		#region Defaults

		public const PointFill DefaultFill = PointFill.Filled;

		public const PointType DefaultType = PointType.Dot;

		#endregion Defaults

		#region Constants

		/// <summary>
		/// Smallest marker size in pixels. A size still below this after being made odd is drawn as
		/// a 3 by 3 block instead of the chosen shape.
		/// </summary>
		private const int nMinWidth = 3;

		private const int nMinHeight = 3;

		#endregion Constants

		#region Fields

		private Brush m_oBrush;
		/// <summary>
		/// Shape routine chosen by Type in BeginDraw. EndDraw clears it, so it exists only while a
		/// draw is active.
		/// </summary>
		private PointPainter m_oPaint;
		private Pen m_oPen;

		/// <summary>
		/// The fill color feeds the brush, and in Solid mode the pen as well; the frame color feeds
		/// the outline pen in Filled and Framed modes.
		/// </summary>
		private Color m_oFillClr = Color.Empty;
		private Color m_oFrameClr = Color.Empty;
		private PointFill m_oFill = PointFill.Filled;

		private ObjectStyles m_oObjectState = ObjectStyles.None;
		private PointType m_oPointType = PointType.Dot;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Starts a draw if needed; it is null in Framed mode, where the shared transparent brush
		/// is used and not owned.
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

		public PointFill Fill
		{
			get { return m_oFill; }
			set
			{
				if(m_oFill != value)
				{
					if(InDraw) EndDraw();
					m_oFill = value;
				}
			}
		}

		public Color FillColor
		{
			get { return m_oFillClr; }
			set
			{
				if(m_oFillClr != value)
				{
					if(InDraw) EndDraw();
					m_oFillClr = value;
				}
			}
		}

		public Color FrameColor
		{
			get { return m_oFrameClr; }
			set
			{
				if(m_oFrameClr != value)
				{
					if(InDraw) EndDraw();
					m_oFrameClr = value;
				}
			}
		}

		public Pen Pen
		{
			get
			{
				if(!InDraw) BeginDraw();
				if(IsPenValid) return m_oPen;
				return null;
			}
		}

		public PointType Type
		{
			get { return m_oPointType; }
			set
			{
				if(m_oPointType != value)
				{
					if(InDraw) EndDraw();
					m_oPointType = value;
				}
			}
		}

		public bool InDraw
		{
			get { return (m_oObjectState & (ObjectStyles.InDraw)) != ObjectStyles.None; }
			private set { SetStateValue(ObjectStyles.InDraw, value); }
		}

		private bool IsBrushValid
		{
			get { return (m_oObjectState & ObjectStyles.BrushValid) != ObjectStyles.None; }
			set { SetStateValue(ObjectStyles.BrushValid, value); }
		}

		private bool IsPenValid
		{
			get { return (m_oObjectState & ObjectStyles.PenValid) != ObjectStyles.None; }
			set { SetStateValue(ObjectStyles.PenValid, value); }
		}

		#endregion Properties

		#region Methods

		#region BeginDraw

		public void BeginDraw()
		{
			if(InDraw) EndDraw();
			InDraw = true;

			// Brush
			switch(m_oFill)
			{
				// Solid outlines in the fill color, so the frame color has no effect in this mode.
				case PointFill.Solid:
					m_oBrush = new SolidBrush(m_oFillClr);
					IsBrushValid = true;
					m_oPen = new Pen(m_oFillClr);
					IsPenValid = true;
					break;
				case PointFill.Filled:
					m_oBrush = new SolidBrush(m_oFillClr);
					IsBrushValid = true;
					m_oPen = new Pen(m_oFrameClr);
					IsPenValid = true;
					break;
				// Framed fills with the shared transparent brush. That brush is left unowned so
				// EndDraw does not dispose it, and the outline uses the frame color.
				case PointFill.Framed:
					m_oBrush = Brushes.Transparent;
					IsBrushValid = false;
					m_oPen = new Pen(m_oFrameClr);
					IsPenValid = true;
					break;
				default:
					throw (new PSSDKException(PSSDKExceptionCode.InvalidType));
			}

			// Paint
			switch(m_oPointType)
			{
				case PointType.Block:
					m_oPaint = new PointPainter(DrawBlock);
					break;
				case PointType.Dot:
					m_oPaint = new PointPainter(DrawEllipse);
					break;
				case PointType.DownArrow:
					m_oPaint = new PointPainter(DrawDownArrow);
					break;
				case PointType.Plus:
					m_oPaint = new PointPainter(DrawPlus);
					break;
				case PointType.UpArrow:
					m_oPaint = new PointPainter(DrawUpArrow);
					break;
				case PointType.X:
					m_oPaint = new PointPainter(DrawX);
					break;
				default:
					throw (new PSSDKException(PSSDKExceptionCode.InvalidType));
			}
		}

		#region DrawBlock

		/// <summary>
		/// Fills and then outlines the rectangle reaching half the size on each side of the center;
		/// with width 5 and center X 10 it spans X 8 to 12. FromLTRB gives a width of 4, and the
		/// GDI+ outline covers both edge pixels, so five pixels are covered.
		/// </summary>
		private void DrawBlock(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
			//.....................................
			Rectangle rect = Rectangle.FromLTRB(ptCenter.X - nWidth / 2, ptCenter.Y - nHeight / 2, ptCenter.X + nWidth / 2, ptCenter.Y + nHeight / 2);
			//.....................................
			g.FillRectangle(m_oBrush, rect);
			g.DrawRectangle(m_oPen, rect);
		}

		#endregion DrawBlock

		#region DrawEllipse

		/// <summary>
		/// Uses the same bounding rectangle as DrawBlock, filled and then outlined as an ellipse.
		/// </summary>
		private void DrawEllipse(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
			//.....................................
			Rectangle rect = Rectangle.FromLTRB(
				ptCenter.X - nWidth / 2, 
				ptCenter.Y - nHeight / 2, 
				ptCenter.X + nWidth / 2, 
				ptCenter.Y + nHeight / 2);
			//.....................................
			g.FillEllipse(m_oBrush, rect);
			g.DrawEllipse(m_oPen, rect);
		}

		#endregion DrawEllipse

		#region DrawDownArrow

		/// <summary>
		/// Builds a seven-point arrow pointing down. The head spans the full width over the lower
		/// half, and the shaft spans the upper half, inset one third of the width from each side.
		/// </summary>
		private void DrawDownArrow(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
			//.....................................
			int nPtcX = ptCenter.X, nPtcY = ptCenter.Y;
			int nBaseL = nPtcX - nWidth / 2, nBaseR = nPtcX + nWidth / 2; 
			int nBaseT = nPtcY - nHeight / 2, nBaseB = nPtcY + nHeight / 2;
			// For example, width 9 at center X 20 gives edges at X 16 and 24 and a shaft from X 19
			// to 21.
			int nFoldL = nBaseL + nWidth / 3, nFoldR = nBaseR - nWidth / 3;
			//.....................................
			Point[] pts = new Point[7];
			pts[0].X = nPtcX; pts[0].Y = nBaseB;	//bottom
			pts[1].X = nBaseL; pts[1].Y = nPtcY;	//left
			pts[2].X = nFoldL; pts[2].Y = nPtcY;	//left-side of fold
			pts[3].X = nFoldL; pts[3].Y = nBaseT;	//left-side of top
			pts[4].X = nFoldR; pts[4].Y = nBaseT;	//right-side of top
			pts[5].X = nFoldR; pts[5].Y = nPtcY;	//right-side of fold
			pts[6].X = nBaseR; pts[6].Y = nPtcY;	//right
			//.....................................
			g.FillPolygon(m_oBrush, pts);
			g.DrawPolygon(m_oPen, pts);
		}

		#endregion DrawDownArrow

		#region DrawHoriz

		private void DrawHoriz(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
		}

		#endregion DrawHoriz

		#region DrawPlus

		/// <summary>
		/// Traces the twelve outer corners of a plus sign, with each arm inset by one third of the
		/// size. With width 9 and center X 20, the vertical bar spans X 19 to 21 and the horizontal
		/// arms reach X 16 and 24.
		/// </summary>
		private void DrawPlus(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
			//.....................................
			int nPtcX = ptCenter.X, nPtcY = ptCenter.Y;
			int nBaseL = nPtcX - nWidth / 2, nBaseR = nPtcX + nWidth / 2; 
			int nBaseT = nPtcY - nHeight / 2, nBaseB = nPtcY + nHeight / 2;
			int nThickH = nWidth / 3, nThickV = nHeight / 3;
			int nThickL = nBaseL + nThickH, nThickR = nBaseR - nThickH;
			int nThickT = nBaseT + nThickV, nThickB = nBaseB - nThickV;
			//.....................................
			Point[] pts = new Point[12];
			pts[0].X = nThickR; pts[0].Y = nBaseB;
			pts[1].X = nThickL; pts[1].Y = nBaseB;
			pts[2].X = nThickL; pts[2].Y = nThickB;
			pts[3].X = nBaseL; pts[3].Y = nThickB;
			pts[4].X = nBaseL; pts[4].Y = nThickT;
			pts[5].X = nThickL; pts[5].Y = nThickT;
			pts[6].X = nThickL; pts[6].Y = nBaseT;
			pts[7].X = nThickR; pts[7].Y = nBaseT;
			pts[8].X = nThickR; pts[8].Y = nThickT;
			pts[9].X = nBaseR; pts[9].Y = nThickT;
			pts[10].X = nBaseR; pts[10].Y = nThickB;
			pts[11].X = nThickR; pts[11].Y = nThickB;
			//.....................................
			g.FillPolygon(m_oBrush, pts);
			g.DrawPolygon(m_oPen, pts);
		}

		#endregion DrawPlus

		#region DrawUpArrow

		/// <summary>
		/// Mirrors DrawDownArrow vertically: the head spans the upper half and points up, and the
		/// shaft runs down to the bottom edge.
		/// </summary>
		private void DrawUpArrow(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
			//.....................................
			int nPtcX = ptCenter.X, nPtcY = ptCenter.Y;
			int nBaseL = nPtcX - nWidth / 2, nBaseR = nPtcX + nWidth / 2; 
			int nBaseT = nPtcY - nHeight / 2, nBaseB = nPtcY + nHeight / 2;
			int nFoldL = nBaseL + nWidth / 3, nFoldR = nBaseR - nWidth / 3;
			//.....................................
			Point[] pts = new Point[7];
			pts[0].X = nPtcX; pts[0].Y = nBaseT;	//top
			pts[1].X = nBaseR; pts[1].Y = nPtcY;	//right
			pts[2].X = nFoldR; pts[2].Y = nPtcY;	//right-side of fold
			pts[3].X = nFoldR; pts[3].Y = nBaseB;	//right-side of bottom
			pts[4].X = nFoldL; pts[4].Y = nBaseB;	//left-side of bottom
			pts[5].X = nFoldL; pts[5].Y = nPtcY;	//left-side of fold
			pts[6].X = nBaseL; pts[6].Y = nPtcY;	//left
			//.....................................
			g.FillPolygon(m_oBrush, pts);
			g.DrawPolygon(m_oPen, pts);
		}

		#endregion DrawUpArrow

		#region DrawX

		/// <summary>
		/// Traces sixteen corners of an X whose strokes cross at the center. The notches are inset
		/// by a quarter of the size, and adding 2 rounds that quarter to the nearest pixel. Width 9
		/// gives an inset of 2; with center X 20 the corners sit at X 16 and 24 and the side
		/// notches reach X 18 and 22.
		/// </summary>
		private void DrawX(Graphics g, Point ptCenter, int nWidth, int nHeight)
		{
			//.....................................
			int nPtcX = ptCenter.X, nPtcY = ptCenter.Y;
			int nBaseL = nPtcX - nWidth / 2, nBaseR = nPtcX + nWidth / 2; 
			int nBaseT = nPtcY - nHeight / 2, nBaseB = nPtcY + nHeight / 2;
			int nThickH = (nWidth + 2) / 4, nThickV = (nHeight + 2) / 4;
			int nThickL = nBaseL + nThickH, nThickR = nBaseR - nThickH;
			int nThickT = nBaseT + nThickV, nThickB = nBaseB - nThickV;
			//.....................................
			Point[] pts = new Point[16];
			pts[0].X = nBaseR; pts[0].Y = nBaseB;
			pts[1].X = nThickR; pts[1].Y = nBaseB;
			pts[2].X = nPtcX; pts[2].Y = nThickB;
			pts[3].X = nThickL; pts[3].Y = nBaseB;
			pts[4].X = nBaseL; pts[4].Y = nBaseB;
			pts[5].X = nBaseL; pts[5].Y = nThickB;
			pts[6].X = nThickL; pts[6].Y = nPtcY;
			pts[7].X = nBaseL; pts[7].Y = nThickT;
			pts[8].X = nBaseL; pts[8].Y = nBaseT;
			pts[9].X = nThickL; pts[9].Y = nBaseT;
			pts[10].X = nPtcX; pts[10].Y = nThickT;
			pts[11].X = nThickR; pts[11].Y = nBaseT;
			pts[12].X = nBaseR; pts[12].Y = nBaseT;
			pts[13].X = nBaseR; pts[13].Y = nThickT;
			pts[14].X = nThickR; pts[14].Y = nPtcY;
			pts[15].X = nBaseR; pts[15].Y = nThickB;
			//.....................................
			g.FillPolygon(m_oBrush, pts);
			g.DrawPolygon(m_oPen, pts);
		}

		#endregion DrawX

		#endregion BeginDraw

		#region DrawPoint

		private delegate void PointPainter(Graphics g,  Point ptCenter, int nWidth, int nHeight);

		/// <summary>
		/// Starts a draw if needed, so the shape delegate, brush and pen exist before painting.
		/// </summary>
		public void DrawPoint(Graphics g,  Point ptCenter, int nWidth, int nHeight)
		{
			if(!InDraw) BeginDraw();
			//adjust to odd dims so tiny pens will always be centered correctly
			nWidth = PSMath.MakeOdd(nWidth);
			nHeight = PSMath.MakeOdd(nHeight);
			//call appropriate form
			if(nWidth >= nMinWidth && nHeight >= nMinHeight)
			{
				m_oPaint(g, ptCenter, nWidth, nHeight);
			}
			else
			{
				DrawBlock(g, ptCenter, nMinWidth, nMinHeight);
			}
		}

		#endregion DrawPoint

		#region EndDraw

		/// <summary>
		/// Also drops the shape delegate, so the next DrawPoint has to rebuild it through
		/// BeginDraw.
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
			m_oPaint = null;
			InDraw = false;
		}

		#endregion EndDraw

		#region FixFillColor

		/// <summary>
		/// Falls back to the default when the color is Empty; the FillColor setter ends an active
		/// draw only if the value changes.
		/// </summary>
		public void FixFillColor(Color clr, Color clrDefault)
		{
			if(clr.IsEmpty) clr = clrDefault;
			FillColor = clr;
		}

		#endregion FixFillColor

		#region FixFrameColor

		/// <summary>
		/// Same fallback as FixFillColor, applied through the FrameColor setter.
		/// </summary>
		public void FixFrameColor(Color clr, Color clrDefault)
		{
			if(clr.IsEmpty) clr = clrDefault;
			FrameColor = clr;
		}

		#endregion FixFrameColor

		#region Dump

		[System.Diagnostics.Conditional ("TRACE")]
		public void Dump(string sCaption)
		{
		}

		#endregion Dump

		#region SetStateValue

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
		static readonly string _sLockName = CydaRo.SDK.PowerScript.Framework.LockName(PSOs.FmLockType.PointRenderer);
		public override string LockName
		{
			get { return _sLockName; }
		}

		/// <summary>
		/// The owned pen and brush are released only when the base disposal reports success.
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
		/// Ends the draw first so owned tools are disposed, then restores values equal to
		/// DefaultFill and DefaultType and clears all flags.
		/// </summary>
		public void Clear()
		{
			//.....................................
			if(InDraw) EndDraw();
			//.....................................
			m_oFillClr = Color.Empty;
			m_oFrameClr = Color.Empty;
			m_oFill = PointFill.Filled;
			m_oObjectState = ObjectStyles.None;
			m_oPointType = PointType.Dot;
		}

		public object Clone(bool bSet, bool bTotal)
		{
			// Created by reflection on the runtime type, so a subclass clone keeps that subclass
			// type before Copy fills it.
			PointRenderer clone = PSReflection.CreateInstance(this.GetType()) as PointRenderer;
			clone.Copy(this, bSet, bTotal);
			return clone;
		}

		/// <summary>
		/// Virtual, so a subclass can add its own fields to the copy. The draw-state bits are
		/// masked off, so the target builds its own pen, brush and shape delegate on its next draw.
		/// </summary>
		public virtual void Copy(object o, bool bSet, bool bTotal)
		{
			//.....................................
			if(InDraw) EndDraw();
			//.....................................
			PointRenderer oOther = o as PointRenderer;
			m_oFillClr = oOther.m_oFillClr;
			m_oFrameClr = oOther.m_oFrameClr;
			m_oFill = oOther.m_oFill;
			m_oObjectState = oOther.m_oObjectState & ~(ObjectStyles.InDraw | ObjectStyles.BrushValid | ObjectStyles.PenValid);
			m_oPointType = oOther.m_oPointType;
		}

		#endregion //ISettableObject Members
	}
}
