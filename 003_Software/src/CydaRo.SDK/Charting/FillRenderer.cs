using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Charting
{
    /// <summary>
    /// Wrap the code that handles fill objects required by scatter charts and similar.
    /// </summary>
	public class FillRenderer : DisposableObject, ISettableObject
	{
        #region Construction
        /// <summary>
        /// Construct the specified instance
        /// </summary>
        public FillRenderer()
        {}
        #endregion

        #region Members
		/// <summary>
		/// Default: HatchStyle.Cross
		/// </summary>
		public const HatchStyle DefaultHatchStyle = HatchStyle.Cross;
		/// <summary>
		/// Default: FillType.Gradient
		/// </summary>
		public const FillType DefaultFillType = FillType.Gradient;
		#endregion

        #region Fields
		//	Note the range only applies to the LinearGradientBrush.

		Brush           brush = null;
		/// <summary>
		/// While InDraw is set, changing a field through its property ends the draw so that the
		/// next BeginDraw rebuilds the brush. Setting the fields directly skips this.
		/// </summary>
		Color           color = Color.Empty;
		Color           color2 = Color.Empty;
		AxisDimension   dimension = AxisDimension.Y;
		int             nRangeMax = 0;
		int             nRangeMin = 0;
		LinearGradientMode mode = LinearGradientMode.Vertical;
		HatchStyle      hatchStyle = DefaultHatchStyle;
		FillType        type = DefaultFillType;
		//	Flags
		FillFlags		m_flags = FillFlags.None;
        #endregion

        #region Methods

		/// <summary>
		/// Prepares the brush for rendering.
		/// </summary>
		public void BeginDraw()
		{
			// Calling again while in draw first releases the current brush so the new one does not
			// simply overwrite it.
			if (InDraw)
				EndDraw();
			InDraw = true;
			switch (type)
			{
				case FillType.Gradient:
				{
					// An empty color becomes transparent rather than being passed to the brush.
					Color gradientStart = (!color.IsEmpty) ? color : Color.Transparent;
					Color gradientFinish = (!color2.IsEmpty) ? color2 : Color.Transparent;
					int nRangeMaxLocal = nRangeMax;
					int nRangeMinLocal = nRangeMin;
					// LinearGradientBrush rejects a rectangle of zero height. When min and max are
					// equal, e.g. both 50, the range becomes 50..51.
					if (nRangeMinLocal <= nRangeMaxLocal)
					{
						if (nRangeMinLocal == nRangeMaxLocal)
							++nRangeMaxLocal;
					}
					else
					{
						// A reversed range is swapped together with the colors, so Color still
						// sits at the RangeMin coordinate. For example, min 200 and max 100 give a
						// range of 100..200 with Color2 at 100.
						PSMath.Swap<Color>(ref gradientStart, ref gradientFinish);
						PSMath.Swap<int>(ref nRangeMinLocal, ref nRangeMaxLocal);
					}
					// Only the vertical extent carries the range. The rectangle is one unit wide
					// and is tiled sideways by the wrap mode.
					Rectangle rm = Rectangle.FromLTRB(0, nRangeMinLocal, 1, nRangeMaxLocal);
					LinearGradientBrush gb = new LinearGradientBrush(rm, gradientStart, gradientFinish, mode);
					gb.WrapMode = WrapMode.TileFlipX;
					brush = gb;
					DisposeBrush = true;
					break;
				}
				case FillType.Hatched:
				{
					Color clr = (!color.IsEmpty) ? color : Color.Transparent;
					Color clr2 = (!color2.IsEmpty) ? color2 : Color.Transparent;
					// HatchBrush takes the fore color first, so Color2 draws the hatch lines and
					// Color is the background.
					brush = new HatchBrush(hatchStyle, clr2, clr);
					DisposeBrush = true;
					break;
				}
				case FillType.Solid:
					if (!color.IsEmpty)
					{
						brush = new SolidBrush(color);
						DisposeBrush = true;
					}
					else
					{
						// Brushes.Transparent is a shared system brush, so EndDraw must drop the
						// reference and not dispose it.
						brush = Brushes.Transparent;
						DisposeBrush = false;
					}
					break;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// <summary>
		/// Ends a drawing pass.
		/// </summary>
		public void EndDraw()
		{
			// Disposes only a brush that BeginDraw created.
			if (DisposeBrush)
			{
				Canvas.DisposeBrush(ref brush);
				DisposeBrush = false;
			}
			else
				brush = null;
			InDraw = false;
		}

		/// <summary>
		/// This method fills the area between the given arrays of points which 
		/// represent the upper and lower boundaries using this set of fill data. 
		/// The fill is performed along the dimension of the cartesian axis 
		/// matching the given array. 
		/// Care must be taken to ensure the points are given in the correct order.
		/// If a start or end pad is provided a rectangle is filled from the end 
		/// of the respective boundary towards the start or end of the chart. 
		/// The length of the rectangle depends on the pad value provided.
		/// if this set of fill data does not relate to a Y axis the result is undefined.
		/// </summary>
		/// <param name="g">The Graphics object to draw to</param>
		/// <param name="points">The upper boundary.</param>
		/// <param name="points2">The lower boundary.</param>
		/// <param name="nPoints">The number of points to draw</param>
		/// <param name="nStartPad">Pad at the start (usually left) in 1/72s of an inch.</param>
		/// <param name="nEndPad">Pad at the end (usually right) in 1/72s of an inch.</param>
		public void FillAreaY(Graphics g, Point[] points, Point[] points2, int nPoints, int nStartPad, int nEndPad)
        {
            //obviously cant do anything
            if (nPoints <= 0)
                return;

            //make sure fill objects exist
            if (!InDraw)
                BeginDraw();

            // Both arrays must hold at least nPoints entries. Each pair of neighbouring points
            // becomes one quadrilateral.
            Point[] polygon = new Point[4];
            int nBias = 0;
            int nX;
            int nLastX;
            Point pt;
            Point ptLast;
            Point pt2;
            Point ptLast2;

            //pad the start?
            if (nStartPad > 0)
            {
                pt = points[0];
                pt2 = points2[0];
                //left pad
                Rectangle rc = Rectangle.FromLTRB(pt.X, pt.Y, pt.X + nStartPad +1, pt2.Y);
                g.FillRectangle(brush, rc);
            }

            //do all inbetween points.
            for (int n = 1; n < nPoints; n++)
            {
                pt = points[n];
                ptLast = points[n - 1];
                pt2 = points2[n];
                ptLast2 = points2[n - 1];
                    
                nX = pt.X;
                nLastX = ptLast.X;
                //Note: With the current scheme the user has to flip the arrays to get the prefered 
                //      offservation direction.

                polygon[0].X = nLastX;
                polygon[0].Y = ptLast.Y;
                polygon[1].X = nLastX;
                polygon[1].Y = ptLast2.Y + nBias;
                polygon[2].X = nX;
                polygon[2].Y = pt2.Y + nBias;
                polygon[3].X = nX;
                polygon[3].Y = pt.Y;

                g.FillPolygon(brush, polygon);
            }

            //pad the end
            if (nEndPad > 0)
            {
                pt = points[nPoints - 1];
                pt2 = points2[nPoints - 1];
                //right pad
                Rectangle rc = Rectangle.FromLTRB(pt.X - nEndPad, pt.Y, pt2.X, pt2.Y);
                g.FillRectangle(brush, rc);
            }
        }
		/// <summary>
		/// Fills the specified rectangle.
		/// </summary>
		/// <param name="g">The graphics context to draw to</param>
		/// <param name="rc">The rectangle to fill</param>
		public void FillRectangle(Graphics g, Rectangle rc)
		{
			//make sure fill objects exist
			if (!InDraw)
				BeginDraw();

            g.FillRectangle(brush, rc);
		}
		/// <summary>
		/// Fills a stepped bounded area between two Y-dimension axes where 
		/// the step occurs midway through two axes values.
		/// </summary>
		/// <param name="g">The graphics context to draw to</param>
		/// <param name="points">the first set of points</param>
		/// <param name="points2">the second set of points</param>
		/// <param name="nPoints">the number of points</param>
		/// <param name="nStartPad">the start pad</param>
		/// <param name="nEndPad">The end pad</param>
		public void FillSteppedAreaY(Graphics g, Point[] points, Point[] points2, int nPoints, int nStartPad, int nEndPad)
        {
            //obviously cant do anything
            if (nPoints <= 0)
                return;

			//make sure fill objects exist
			if (!InDraw)
				BeginDraw();
			int nBias = 0;
			Point[] pts = new Point[8];
			int nLeft;
			int nRight;
			int nMid;
			Point pt;
			Point ptLast;
			Point pt2;
			Point ptLast2;

            //pad the start?
            if (nStartPad > 0)
            {
                pt = points[0];
                pt2 = points2[0];
                //left pad as if main loop is run with n = 1
                Rectangle rc = Rectangle.FromLTRB(pt.X, pt.Y, pt.X + nStartPad +1, pt2.Y);
                g.FillRectangle(brush, rc);
            }

            //do all inbetween points.
            for (int n = 1; n < nPoints; n++)
            {
                pt = points[n];
                ptLast = points[n - 1];
                pt2 = points2[n];
                ptLast2 = points2[n - 1];
                    
                nRight = pt.X;
                nLeft = ptLast.X;
                // Integer midpoint. The previous Y values hold up to nMid and the current ones
                // from nMid on, which gives the step.
                nMid = (nRight + nLeft) / 2;

                //fill the points.
                pts[0].X = nRight;
                pts[0].Y = pt.Y;
                pts[1].X = nMid;
                pts[1].Y = pt.Y;
                pts[2].X = nMid;
                pts[2].Y = ptLast.Y;
                pts[3].X = nLeft;
                pts[3].Y = ptLast.Y;

                pts[4].X = nLeft;
                pts[4].Y = ptLast2.Y + nBias;
                pts[5].X = nMid;
                pts[5].Y = ptLast2.Y + nBias;
                pts[6].X = nMid;
                pts[6].Y = pt2.Y + nBias;
                pts[7].X = nRight;
                pts[7].Y = pt2.Y + nBias;

                g.FillPolygon(brush, pts);
            }

            //pad the end
            if (nEndPad > 0)
            {
                pt = points[nPoints - 1];
                pt2 = points2[nPoints - 1];
                //right pad
                Rectangle rc = Rectangle.FromLTRB(pt.X - nEndPad, pt.Y, pt2.X, pt2.Y);
                g.FillRectangle(brush, rc);
            }
        }

        /// <summary>
        /// Fixes the first color
        /// </summary>
        /// <param name="clr">The first color</param>
        /// <param name="clrDefault">The default color</param>
        public void FixColor(Color clr, Color clrDefault)
        {
            // Goes through the property setter so that a change of color ends any draw in
            // progress.
            if (clr.IsEmpty)
                clr = clrDefault;
            Color = clr;
        }
        /// <summary>
        /// Fixes the second color
        /// </summary>
        /// <param name="clr">The second color</param>
        /// <param name="clrDefault">The default color</param>
        public void FixColor2(Color clr, Color clrDefault)
        {
            if (clr.IsEmpty)
                clr = clrDefault;
            Color2 = clr;
        }
        /// <summary>
        /// Debug method
        /// </summary>
        /// <param name="sCaption">The caption</param>
        [System.Diagnostics.Conditional( "TRACE" )]
        public void Dump(string sCaption)
        {
        }
        #endregion

        #region Properties
		/// <summary>Gets the type of locking this class supports.</summary>
		public override string LockName
		{
			get {return LockTypes.Value;}
		}
        /// <summary>
        /// Override to call End() if needed
        /// </summary>
        protected override bool PerformDisposeOperation()
        {
            // Ends the draw only when the base class reports that disposal went ahead.
            bool bRet = base.PerformDisposeOperation ();
            if (bRet)
            {
			    if (InDraw)
				    EndDraw();
            }
            return bRet;
        }

        #region ISettableObject Members

		///<summary>Clears the instance to its default state</summary>
		public void Clear()
		{
			// Ends the draw first so the current brush is released before the settings reset.
			if (InDraw)
				EndDraw();
			color = Color.Empty;
			color2 = Color.Empty;
			dimension = AxisDimension.Y;
			mode = LinearGradientMode.Vertical;
			hatchStyle = HatchStyle.Cross;
			nRangeMax = 0;
			nRangeMin = 0;
			m_flags = FillFlags.None;
			type = DefaultFillType;
		}
		///<summary>Clone the instance</summary>
		public object Clone(bool bSet, bool bTotal)
		{
			// Creates the runtime type so that a subclass clones as itself. The fields come from
			// Copy.
			FillRenderer copyMe = PSReflection.CreateInstance(GetType()) as FillRenderer;
			copyMe.Copy(this, bSet, bTotal);	
			return copyMe;
		}
		///<summary>Copy the settings of another object</summary>
		public void Copy(object o, bool bSet, bool bTotal)
		{
			// The brush is never copied. Ending the draw first means the next use builds a brush
			// from the copied settings.
			if (InDraw)
				EndDraw();
			FillRenderer copyMe = o as FillRenderer;
			color = copyMe.color;
			color2 = copyMe.color2;
			dimension = copyMe.dimension;
			mode = copyMe.mode;
			hatchStyle = copyMe.hatchStyle;
			nRangeMax = copyMe.nRangeMax;
			nRangeMin = copyMe.nRangeMin;
			//Copy the flags excluding the lock flag.
			m_flags = copyMe.m_flags & ~FillFlags.PropertyLock;
			type = copyMe.type;
		}

        #endregion

		/// <summary>The brush for rendering the fill.</summary>
		/// <remarks>Must call BeginDraw() before use.</remarks>
		public Brush Brush
		{
            get
            {
                // Builds the brush on first access. Returns null when the shared transparent brush
                // is in use, since that one is not owned here.
                if (!InDraw)
                    BeginDraw();
                if (DisposeBrush)
                    return brush;
                return null;
            }
		}
		/// <summary>The color of the fill.</summary>
		public Color Color
		{
			get{return color;}
			set
			{
                if (color != value)
                {
				    if (InDraw)
					    EndDraw();
                    color = value;
                }
			}
		}
		/// <summary>The second color for the fill.</summary>
		/// <remarks>Note: This is not always applicable.</remarks>
		public Color Color2
		{
			get{return color2;}
			set
			{
				if (!color2.Equals(value))
				{
					// Solid fills ignore Color2, so the brush is kept.
					if (type != FillType.Solid)
					{
						if (InDraw)
							EndDraw();
					}
					color2 = value;
				}
			}
		}
		/// <summary>Determines along which dimension to render.</summary>
		public AxisDimension Dimension
		{
			get {return dimension;}
			set
			{
                if (dimension != value)
                {
				    // Only a gradient fill ends the draw here.
				    if (type == FillType.Gradient)
				    {
					    if (InDraw)
						    EndDraw();
				    }
				    dimension = value;
                }
			}
		}
		/// <summary>
		/// Determines how to draw a gradient brush. This is not a simple property of the gradient brush.
		/// </summary>
		public LinearGradientMode GradientMode
		{
			get {return mode;}
			set
			{
				if (mode != value)
				{
					if (type == FillType.Gradient)
					{
						if (InDraw)
							EndDraw();
					}
					mode = value;
				}
			}
		}
		/// <summary>Hatch style to use for hatched fills.</summary>
		public HatchStyle HatchStyle
		{
			get {return hatchStyle;}
			set
			{
				if (hatchStyle != value)
				{
					if (type == FillType.Hatched)
					{
						if (InDraw)
							EndDraw();
					}
					hatchStyle = value;
				}
			}
		}
		/// <summary>Indicates if the brush will render a transparent fill. This affects the hit testing.</summary>
		public bool IsTransparent
		{
			get
			{
				// Empty colors have an alpha of 0, so they count as transparent. Color2 matters
				// only for non-solid fills.
				return ((color.A != 255) || ((type != FillType.Solid) && (color2.A != 255)));
			}
		}
		/// <summary> 
		/// The maximum range for gradient fills made in the Y dimension. 
		/// Ignored in solid or hatched fills and in fills made in the X dimension.
		/// </summary>
		public int RangeMax
		{
			get {return nRangeMax;}
			set
			{
				if (nRangeMax != value)
				{
					if (type == FillType.Gradient)
					{
						if (InDraw)
							EndDraw();
					}
					nRangeMax = value;
				}
			}
		}
		/// <summary>Only meaningful for filled fills made in the Y dimension. Ignored otherwise.
		/// </summary>
		public int RangeMin
		{
			get {return nRangeMin;}
			set
			{
				if (nRangeMin != value)
				{
					if (type == FillType.Gradient)
					{
						if (InDraw)
							EndDraw();
					}
					nRangeMin = value;
				}
			}
		}
		/// <summary>Fill type to use.</summary>
		public FillType Type
		{
			get {return type;}
			set
			{
				// Every change of fill type ends the draw, because the brush class depends on the
				// type.
				if (type != value)
				{
					//Changing fill type requires a rebuild of the render objects
					if (InDraw)
						EndDraw();
					type = value;
				}
			}
		}

		/// <summary>Indicates if this set of fill data is in draw and hence has valid render objects.</summary>
		public bool InDraw
        {
            get {return (m_flags & FillFlags.InDraw) != 0;}
            // Only BeginDraw and EndDraw set this.
            private set {Modify(FillFlags.InDraw, value);}
        }
		/// <summary>Indicates if the brush was created here and must be disposed.</summary>
		bool DisposeBrush
        {
            get {return (m_flags & FillFlags.DisposeBrush) != 0;}
            set {Modify(FillFlags.DisposeBrush, value);}
        }
		/// <summary>Indicates if the nullified flag is set.</summary>
		bool IsNullified
        {
            get {return (m_flags & FillFlags.IsNullified) != 0;}
            set {Modify(FillFlags.IsNullified, value);}
        }

        /// <summary>
        /// Changes only the given bits of m_flags.
        /// </summary>
        void Modify(FillFlags flags, bool bOn)
        {
            if (bOn)
                m_flags |= flags;
            else
                m_flags &= ~flags;
        }
        #endregion
	}//End Class
}
