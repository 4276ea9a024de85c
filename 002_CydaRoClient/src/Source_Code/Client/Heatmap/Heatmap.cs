using System;
using System.Drawing;
using CydaRo.SDK.Analytics;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;

namespace A
{
	public class AreaFillHelper : DisposableObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AreaFillHelper"/> class.
		/// </summary>
		public AreaFillHelper(ChartFillPlugin fill)
		{
			m_fill.Type = fill.FillType;
			m_fill.HatchStyle = fill.HatchStyle;
		}
		//

		#region Constants
		private const int C_POINTS = 50;
		private static readonly string m_strLockName = DK.A(8640);
		#endregion
		//

		#region Drawing
		public void AddPoint(Point pt1, Point pt3, bool selected)
		{
			m_vPoints[m_nPoints] = pt1;
			m_vPoints2[m_nPoints] = pt3;
			m_vSelected[m_nPoints] = selected;
			m_nPoints++;
			if (m_nPoints == C_POINTS)
			{
				SplitGroup();
			}
		}

		public void BeginDraw(IChartDraw draw, ColorSeries fillColors, ColorSeries fillColors2, int barLength, ref int nIndex)
		{
			m_clrError = draw.ActiveErrorBackColor;
			if (fillColors != null)
			{
				Color fillColor = OverlayPlugin.PrepColor(fillColors, ref nIndex, out m_bFillColorValid, m_clrError);
				m_fill.FixColor(fillColor, m_clrError);
				if (m_fill.Type != FillType.Solid)
				{
					fillColor = OverlayPlugin.PrepColor(fillColors2, ref nIndex, out m_bFillColor2Valid, m_clrError);
					m_fill.FixColor2(fillColor, m_clrError);
				}
			}
			else
			{
				m_bFillColorValid = m_bFillColor2Valid = false;
				m_fill.Color = m_fill.Color2 = Color.Empty;
			}
			m_fill.BeginDraw();
		}
		#endregion
		//

		#region Functions
		public void Finish()
		{
			if (m_nPoints > 0)
			{
				CloseGroup();
			}
		}

		public void SetColor(Color color)
		{
			m_fill.FixColor(color, m_clrError);
			if (!m_bGroupOpen)
			{
				if (m_nPoints > 1) SplitGroup();
			}
		}

		public void SetColor2(Color color)
		{
			m_fill.FixColor2(color, m_clrError);
			if (!m_bGroupOpen)
			{
				if (m_nPoints > 1) SplitGroup();
			}
		}

		public void ResetPoints()
		{
			m_bGroupOpen = false;
			if (m_bTransparentGroup)
			{
				m_vPoints[0] = m_vPoints[m_nPoints - 1];
				m_vPoints2[0] = m_vPoints2[m_nPoints - 1];
				m_vSelected[0] = false;
				m_nPoints = 1;
				m_bContiguous = true;
			}
			else
			{
				m_nPoints = 0;
				m_bContiguous = false;
			}
		}

		public void DrawPoints(IChartDraw draw)
		{
			if (m_nPoints <= 0)
			{ return; }
			if (m_bDrawChart)
			{
				int nPointStart = m_bContiguous ? 0 : m_nFlatTopStep;
				int nPointEnd = m_bTransparentGroup ? 0 : m_nFlatTopStep;
				Graphics g = draw.Graphics;
				if (m_bStepDrawMode)
				{
					m_fill.FillSteppedAreaY(g, m_vPoints, m_vPoints2, m_nPoints, nPointStart, nPointEnd);
				}
				else
				{
					m_fill.FillAreaY(g, m_vPoints, m_vPoints2, m_nPoints, nPointStart, nPointEnd);
				}
			}

			if (m_nBackSelection > 0)
			{
				IChartPane p = draw.Pane;
				IOverlayArea oa = p.OverlayArea;
				for (int i = 0; i < m_nPoints; i++)
				{
					if (m_vSelected[i])
					{
						oa.DrawSelectionHandle(draw, m_vPoints[i].X, m_vPoints[i].Y);
					}
				}
			}
		}

		public void FlushPoints(IChartDraw draw)
		{
			SplitGroup();
			DrawPoints(draw);
			TransparentGroup = false;
			ResetPoints();
			Contiguous = true;
		}

		public void SplitGroup()
		{
			m_bGroupOpen = true;
			m_bTransparentGroup = true;
		}

		public void CloseGroup()
		{
			m_bGroupOpen = true;
			m_bTransparentGroup = false;
		}

		public static HitTestMatch HitTestArea(Point pt, int left, int up1, int up2, int right,
			int down1, int down2)
		{
			// Performance improvement: if the mouse is outside the range of the "X" axis there is
			// no point in computing the rest of the polygon.
			if (pt.X >= left && pt.X <= right)
             {
                 int nMin1;
                 int nMin2;
                 int nLeft;
                 int nMax1;
                 int nMax2;
                 int nRight;
                 if (up1 <= down1)
                 {
                     nMax1 = down1;
                     nMin1 = up1;
                     nLeft = left;
                 }
                 else
                 {
                     nMax1 = up1;
                     nMin1 = down1;
                     nLeft = right;
                 }
                 if (up2 >= down2)
                 {
                     nMin2 = down2;
                     nMax2 = up2;
                     nRight = left;
                 }
                 else
                 {
                     nMin2 = up2;
                     nMax2 = down2;
                     nRight = right;
                 }
                 if (pt.Y >= nMin1 && pt.Y <= nMax2)
                 {
                     if (pt.Y >= nMax1 && pt.Y <= nMin2)
                     {
                         return HitTestMatch.Exact;
                     }
                     if ((pt.Y < nMax1) && PSMath.PointInTriangle(pt, new Point(left, nMax1), new Point(right, nMax1), new Point(nLeft, nMin1)))
                     {
                         return HitTestMatch.Exact;
                     }
                     if ((pt.Y > nMin2) && PSMath.PointInTriangle(pt, new Point(left, nMin2), new Point(right, nMin2), new Point(nRight, nMax2)))
                     {
                         return HitTestMatch.Exact;
                     }
                 }
             }
             return HitTestMatch.None;
		}


		public static HitTestMatch HitTestArea(IChartDraw draw, Point pt, int left, int up1,
			int up2, int right, int down1, int down2, bool proximity)
		{
			HitTestMatch nResult;

			if (left > right)
            {
            	int n = left;
                int n1 = up1;
                int n2 = down1;
                left = right;
                right = n;
                up1 = up2;
                down1 = down2;
                up2 = n1;
                down2 = n2;
            }
            if (up1 > up2)
            {
            	int n = up1;
                up1 = up2 - 1;
                up2 = n + 1;
            }
            if (down1 > down2)
            {
                int n = down1;
                down1 = down2 - 1;
                down2 = n + 1;
            }

			if (proximity)
			{
				int nMiddle = (left + right) / 2;
				Rectangle rc1 = Rectangle.FromLTRB(left, up1, nMiddle + 1, up2 + 1);
				nResult = draw.HitTestRect(pt, rc1);
				if (nResult == HitTestMatch.None)
				{
					rc1 = Rectangle.FromLTRB(nMiddle, down1, right + 1, down2 + 1);
					nResult = draw.HitTestRect(pt, rc1);
				}
			}
			else
			{
				nResult = HitTestArea(pt, left, up1, up2, right, down1, down2);
			}
			return nResult;
		}

		#endregion
		//

		#region Properties
		public override string LockName
		{
			get { return m_strLockName; }
		}
		#endregion

		#region DisposableObject Members

		protected override bool PerformDisposeOperation()
		{
			bool bDispose = base.PerformDisposeOperation();
			if (bDispose)
			{
				if (m_fill != null)
				{
					((DisposableObject)m_fill).Dispose();
					m_fill = null;
				}
			}
			return bDispose;
		}
		#endregion
		#region Properties

		#region Internal Properties
		public int BarWidth
		{
			get { return m_nBarWidth; }
			set { m_nBarWidth = value; }
		}

		public Brush Brush
		{
			get { return m_fill.Brush; }
		}

		public bool FillColorValid
		{
			get { return m_bFillColorValid; }
		}

		public bool FillColor2Valid
		{
			get { return m_bFillColor2Valid; }
		}

		public bool DrawChart
		{
			get { return m_bDrawChart; }
			set { m_bDrawChart = value; }
		}

		public int FlatTopStep
		{
			get { return m_nFlatTopStep; }
			set { m_nFlatTopStep = value; }
		}

		public FillType FillType
		{
			get { return m_fill.Type; }
		}

		public bool Contiguous
		{
			get { return m_bContiguous; }
			set { m_bContiguous = value; }
		}

		public bool GroupOpen
		{
			get { return m_bGroupOpen; }
			set { m_bGroupOpen = value; }
		}

		public bool TransparentGroup
		{
			get { return m_bTransparentGroup; }
			set { m_bTransparentGroup = value; }
		}

		public int RangeMax
		{
			get { return m_fill.RangeMax; }
			set { m_fill.RangeMax = value; }
		}

		public int RangeMin
		{
			get { return m_fill.RangeMin; }
			set { m_fill.RangeMin = value; }
		}

		public int BackSelection
		{
			get { return m_nBackSelection; }
			set { m_nBackSelection = value; }
		}

		public int FlatTopSelection
		{
			get { return m_nFlatTopSelection; }
			set { m_nFlatTopSelection = value; }
		}

		public bool StepDrawMode
		{
			get { return m_bStepDrawMode; }
			set { m_bStepDrawMode = value; }
		}
		#endregion
		#endregion

		#region Fields

		private bool m_bFillColorValid, m_bFillColor2Valid, m_bDrawChart, m_bContiguous, m_bGroupOpen,
			m_bTransparentGroup, m_bStepDrawMode;
		private int m_nBarWidth, m_nFlatTopStep, m_nBackSelection, m_nFlatTopSelection, m_nPoints;
		

		private bool[] m_vSelected = new bool[C_POINTS];
		private Point[] m_vPoints = new Point[C_POINTS];
		private Point[] m_vPoints2 = new Point[C_POINTS];

		private Color m_clrError = Color.Empty;
		private FillRenderer m_fill = new FillRenderer();
		#endregion
	}
}
