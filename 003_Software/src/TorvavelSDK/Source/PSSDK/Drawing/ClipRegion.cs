using System;
using System.Drawing;

namespace CydaRo.SDK.Drawing
{
	/// <summary>
	/// ClipRegion provides an IDisposable implementation for a
	/// system graphic clipping region. When the object is created,
	/// the new clipping bounds are applied. When deleted, the old
	/// clipping region is restored.
	/// </summary>
	public class ClipRegion : DisposableObject
	{
		#region Constructors
		/// <summary>
		/// Default constructor. Initializes a new instance of the 
		/// ClipRegion class with no parameters.
		/// </summary>
		public ClipRegion()
		{
		}

		/// <summary>
		/// Initializes a new ClipRegion with a specified graphics context.
		/// The new clipping region will be the existing one.
		/// </summary>
		/// <param name="graphics">System Graphics object</param>
		public ClipRegion(Graphics graphics)
		{
			// Nothing is saved here, so Restore does nothing until Bounds is set.
			m_graphics = graphics;
		}

		/// <summary>
		/// Initializes a new ClipRegion with a specified graphics context
		/// and specified clipping boundary. When created, the clipping
		/// boundary becomes the clipping region; when destroyed, the
		/// previous region is restored.
		/// </summary>
		/// <param name="graphics">System Graphics object</param>
		/// <param name="rcBounds">New clipping boundary</param>
		public ClipRegion(Graphics graphics, Rectangle rcBounds)
		{
			m_graphics = graphics;
			// Going through Bounds saves the current clip first, so disposing restores it.
			Bounds = rcBounds;
		}
		#endregion

		#region Clipping Functions
		/// <summary>
		/// Trims a line of two fixed points by a fixed rectangle.
		/// </summary>
		/// <param name="fX1">Line vertex 1 X coordinate</param>
		/// <param name="fY1">Line vertex 1 Y coordinate</param>
		/// <param name="fX2">Line vertex 2 X coordinate</param>
		/// <param name="fY2">Line vertex 2 Y coordinate</param>
		/// <param name="fLeft">Left edge of the clipping boundary</param>
		/// <param name="fTop">Top edge of the clipping boundary</param>
		/// <param name="fRight">Right edge of the clipping boundary</param>
		/// <param name="fBottom">Bottom edge of the clipping boundary</param>
		/// <returns>Clipping flags for both line segments</returns>
		public static ClippingFlags ClipLine(
			ref float fX1, ref float fY1, 
			ref float fX2, ref float fY2,
			float fLeft, float fTop, float fRight, float fBottom)
		{
			float fT;
			// These are Cohen-Sutherland outcodes; zero means inside. A point exactly on an edge
			// counts as inside.
			ClippingFlags cl1 = GetClippingFlags(fX1, fY1, fLeft, fTop, fRight, fBottom);
			ClippingFlags cl2 = GetClippingFlags(fX2, fY2, fLeft, fTop, fRight, fBottom);
			// Each pass moves point 2 onto one edge and recomputes its flags. The loop ends when
			// both ends are inside (returns Inside) or both share an outside side (returns that
			// side). On rejection, the coordinates may already be partly moved.
			while (true)
			{
				// Make sure both points aren't on the inside
				if ((cl1 | cl2) == 0)
					return ClippingFlags.Inside; // both inside;

				// Make sure both points aren't on the outside
				if ((cl1 & cl2) != 0)
					return (cl1 & cl2); // both outside

				// Make clipping flags in point 1 higher precedence
				if (cl2 == 0)
				{
					// Swap coordinates
					PSMath.Swap<float>(ref fX1, ref fX2);
					// After the swap, point 2 is always the outside point being moved. The
					// endpoints can therefore come back in reversed order.
					PSMath.Swap<float>(ref fY1, ref fY2);
					PSMath.Swap<ClippingFlags>(ref cl1, ref cl2);
				}

				// Check for segment crossing left or right
				if ((cl2 & (ClippingFlags.Left | ClippingFlags.Right)) != 0)
				{
					// Note: this routine is exact for crossing left/right
					// so there is no chance for "near infinite" slope

					// If bit is marked left, get left coordinate
					fT = ((cl2 & ClippingFlags.Left) != 0) ? fLeft : fRight;
					// fX2 - fX1 cannot be zero here: point 2 is past this edge and point 1 is not,
					// or the shared-side test would already have returned.
					float fSlope = (fY2 - fY1) / (fX2 - fX1);
					fY2 = fY1 + fSlope * (fT - fX1);

					// Values within FuzzyEQ of zero are snapped to exactly 0.
					if (PSMath.FuzzyEQ(fY2, 0f))
						fY2 = 0f;
					fX2 = fT; // Copy coordinate
				}
				else 
				{
					// Check for segment crossing top or bottom
					// Get Y coordinate
					fT = ((cl2 & ClippingFlags.Top) != 0) ? fTop : fBottom;
					// fY2 - fY1 is nonzero for the same reason as the left/right case.
					float fSlope = (fX2 - fX1) / (fY2 - fY1);
					fX2 = fX1 + fSlope * (fT - fY1);
					if (PSMath.FuzzyEQ(fX2, 0f))
						fX2 = 0f;
					fY2 = fT;
				}

				// The moved point may still lie past another side, for example above the top after
				// landing on the left edge, so the loop runs again.
				cl2 = GetClippingFlags(fX2, fY2, fLeft, fTop, fRight, fBottom);
			}
		}

		/// <summary>
		/// Trims a line of two fixed points by a fixed rectangle.
		/// </summary>
		/// <param name="fX1">Line vertex 1 X coordinate</param>
		/// <param name="fY1">Line vertex 1 Y coordinate</param>
		/// <param name="fX2">Line vertex 2 X coordinate</param>
		/// <param name="fY2">Line vertex 2 Y coordinate</param>
		/// <param name="rcClip">Clipping boundary</param>
		/// <returns>Clipping flags for both line segments</returns>
		public static ClippingFlags ClipLine(
			ref float fX1, ref float fY1, 
			ref float fX2, ref float fY2,
			RectangleF rcClip)
		{
			return ClipLine(ref fX1, ref fY1, ref fX2, ref fY2,
							rcClip.Left, rcClip.Top, rcClip.Right, rcClip.Bottom);
		}


		/// <summary>
		/// Trims a line of two fixed points by a fixed rectangle.
		/// </summary>
		/// <param name="nX1">Line vertex 1 X coordinate</param>
		/// <param name="nY1">Line vertex 1 Y coordinate</param>
		/// <param name="nX2">Line vertex 2 X coordinate</param>
		/// <param name="nY2">Line vertex 2 Y coordinate</param>
		/// <param name="nLeft">Left edge of the clipping boundary</param>
		/// <param name="nTop">Top edge of the clipping boundary</param>
		/// <param name="nRight">Right edge of the clipping boundary</param>
		/// <param name="nBottom">Bottom edge of the clipping boundary</param>
		/// <returns>Clipping flags for both line segments</returns>
		public static ClippingFlags ClipLine(
			ref int nX1, ref int nY1, 
			ref int nX2, ref int nY2,
			int nLeft, int nTop, int nRight, int nBottom)
		{
			int nT;
			// Edges are put in order, so a rectangle given with left > right or top > bottom clips
			// the same.
			if (nLeft > nRight)
				PSMath.Swap<int>(ref nLeft, ref nRight);
			if (nTop > nBottom)
				PSMath.Swap<int>(ref nTop, ref nBottom);

			// Get outcodes
			ClippingFlags cl1 = GetClippingFlags(nX1, nY1, nLeft, nTop, nRight, nBottom);
			ClippingFlags cl2 = GetClippingFlags(nX2, nY2, nLeft, nTop, nRight, nBottom);

			while (true)
			{
				// Make sure both points aren't on the inside
				if ((cl1 | cl2) == 0)
					return ClippingFlags.Inside; // both inside;

				// Make sure both points aren't on the outside
				if ((cl1 & cl2) != 0)
					return (cl1 & cl2); // both outside

				// Make clipping flags in point 1 higher precedence
				if (cl2 == 0)
				{
					// Swap coordinates
					PSMath.Swap<int>(ref nX1, ref nX2);
					PSMath.Swap<int>(ref nY1, ref nY2);
					PSMath.Swap<ClippingFlags>(ref cl1, ref cl2);
				}

				// Check for segment crossing left or right
				if ((cl2 & (ClippingFlags.Left | ClippingFlags.Right)) != 0)
				{
					// Get left coordinate
					if ((cl2 & ClippingFlags.Left) != 0)
						nT = nLeft;
					else
						nT = nRight;
					float fSlope = (float)(nY2 - nY1) / (float)(nX2 - nX1);
					// The cast truncates toward zero, so the point can land short of the exact
					// line. For example, nY1 0, slope 0.5 and nT - nX1 = 3 give nY2 = 1 rather
					// than 1.5.
					nY2 = nY1 + (int)(fSlope * (nT - nX1));
					nX2 = nT; // Copy coordinate
				}
				else 
				{
					// Check for segment crossing top or bottom
					// Get Y coordinate
					if ((cl2 & ClippingFlags.Top) != 0)
						nT = nTop;
					else
						nT = nBottom;
					float fSlope = (float)(nX2 - nX1) / (float)(nY2 - nY1);
					nX2 = nX1 + (int)(fSlope * (nT - nY1));
					nY2 = nT;
				}

				cl2 = GetClippingFlags(nX2, nY2, nLeft, nTop, nRight, nBottom);
			}
		}

		/// <summary>
		/// Trims a line of two fixed points by a fixed rectangle.
		/// </summary>
		/// <param name="nX1">Line vertex 1 X coordinate</param>
		/// <param name="nY1">Line vertex 1 Y coordinate</param>
		/// <param name="nX2">Line vertex 2 X coordinate</param>
		/// <param name="nY2">Line vertex 2 Y coordinate</param>
		/// <param name="nLeft">Left edge of the clipping boundary</param>
		/// <param name="rcClip">Clipping boundary</param>
		/// <returns>Clipping flags for both line segments</returns>
		public static ClippingFlags ClipLine(
			ref int nX1, ref int nY1, 
			ref int nX2, ref int nY2,
			int nLeft, Rectangle rcClip)
		{
			// Right and Bottom are X+Width and Y+Height, and GetClippingFlags counts a point equal
			// to them as inside.
			return ClipLine(ref nX1, ref nY1, ref nX2, ref nY2,
							rcClip.Left, rcClip.Top, rcClip.Right, rcClip.Bottom);
		}


		/// <summary>
		/// Clips the specified point to a rectangle and returns
		/// clipping flags.
		/// </summary>
		/// <param name="pt">Point to test for clipping</param>
		/// <param name="rc">Clipping rectangle</param>
		/// <returns>Clipping flags indicating side the point lies outside</returns>
		public static ClippingFlags ClipPoint(ref Point pt, Rectangle rc)
		{
			ClippingFlags cl = ClippingFlags.Inside;
			// X and Y are clamped separately to the nearest edge, so a corner point gets one
			// horizontal and one vertical flag. Coordinates equal to an edge stay unchanged.
			if (pt.X < rc.Left)
			{	// Outside Left
				pt.X = rc.Left;
				cl = ClippingFlags.Left;
			}
			else if (pt.X > rc.Right)
			{ // Outside Right
				pt.X = rc.Right;
				cl = ClippingFlags.Right;
			}
				
			if (pt.Y < rc.Top)
			{	// Outside Top
				pt.Y = rc.Top;
				cl |= ClippingFlags.Top;
			}
			else if (pt.Y > rc.Bottom)
			{	// Outside Bottom
				pt.Y = rc.Bottom;
				cl |= ClippingFlags.Bottom;
			}

			return cl;
		}		

		/// <summary>
		/// Clips the specified point to a rectangle and returns
		/// clipping flags.
		/// </summary>
		/// <param name="pt">Point to test for clipping</param>
		/// <param name="rc">Clipping rectangle</param>
		/// <returns>Clipping flags indicating side the point lies outside</returns>
		public static ClippingFlags ClipPoint(ref PointF pt, RectangleF rc)
		{
			ClippingFlags cl = ClippingFlags.Inside;
			// Uses the same rules as the integer overload, with float edges.
			if (pt.X < rc.Left)
			{	// Outside Left
				pt.X = rc.Left;
				cl = ClippingFlags.Left;
			}
			else if (pt.X > rc.Right)
			{ // Outside Right
				pt.X = rc.Right;
				cl = ClippingFlags.Right;
			}
				
			if (pt.Y < rc.Top)
			{	// Outside Top
				pt.Y = rc.Top;
				cl |= ClippingFlags.Top;
			}
			else if (pt.Y > rc.Bottom)
			{	// Outside Bottom
				pt.Y = rc.Bottom;
				cl |= ClippingFlags.Bottom;
			}

			return cl;
		}

		/// <summary>
		/// Tests the specified integer coordinates with respect to a
		/// clipping boundary, and returns clipping flags for the
		/// specified point.
		/// </summary>
		/// <param name="nX">Horizontal coordinate to test</param>
		/// <param name="nY">Vertical coordinate to test</param>
		/// <param name="rc">Clipping rectangle</param>
		/// <returns>Clipping flag indicating which edges the point falls on</returns>
		public static ClippingFlags GetClippingFlags(int nX, int nY, Rectangle rc)
		{
			ClippingFlags cl = ClippingFlags.Inside;
			// At most one horizontal and one vertical flag is set. Coordinates equal to an edge
			// are inside.
			if (nX < rc.Left)
				cl |= ClippingFlags.Left;
			else if (nX > rc.Right)
				cl |= ClippingFlags.Right;
			if (nY < rc.Top)
				cl |= ClippingFlags.Top;
			else if (nY > rc.Bottom)
				cl |= ClippingFlags.Bottom;

			return cl;
		}


		/// <summary>
		/// Tests the specified float coordinates with respect to a
		/// clipping boundary, and returns clipping flags for the
		/// specified point.
		/// </summary>
		/// <param name="fX">Horizontal coordinate to test</param>
		/// <param name="fY">Vertical coordinate to test</param>
		/// <param name="fLeft">Left edge of the clipping boundary</param>
		/// <param name="fTop">Top edge of the clipping boundary</param>
		/// <param name="fRight">Right edge of the clipping boundary</param>
		/// <param name="fBottom">Bottom edge of the clipping boundary</param>
		/// <returns>Clipping flag indicating which edges the point falls on</returns>
		public static ClippingFlags GetClippingFlags(float fX, float fY, 
			float fLeft, float fTop, float fRight, float fBottom)
		{
			ClippingFlags cl = ClippingFlags.Inside;
			if (fX < fLeft)
				cl |= ClippingFlags.Left;
			else if (fX > fRight)
				cl |= ClippingFlags.Right;
			if (fY < fTop)
				cl |= ClippingFlags.Top;
			else if (fY > fBottom)
				cl |= ClippingFlags.Bottom;

			return cl;
		}

		/// <summary>
		/// Calculates the point of intersection of two given lines. Each line
		/// is defined by two points.
		/// </summary>
		/// <param name="nX">Intersection X coordinate</param>
		/// <param name="nY">Intersection Y coordinate</param>
		/// <param name="nX1">Point 1, segment 1</param>
		/// <param name="nY1">Point 1, segment 1</param>
		/// <param name="nX2">Point 2, segment 1</param>
		/// <param name="nY2">Point 2, segment 1</param>
		/// <param name="nX21">Point 1, segment 2</param>
		/// <param name="nY21">Point 1, segment 2</param>
		/// <param name="nX22">Point 2, segment 2</param>
		/// <param name="nY22">Point 2, segment 2</param>
		/// <returns>True if the lines cross (nX and nY are correct) or false otherwise</returns>
		public static bool Intersection(out int nX, out int nY, 
			int nX1, int nY1, int nX2, int nY2,
			int nX21, int nY21, int nX22, int nY22)
		{
			// Get A,B,C of first line - points : P1 , P2
			int nA1 = nY2 - nY1;
			// Each line is held as A*x + B*y = C.
			int nB1 = nX1 - nX2;
			int nC1 = nA1 * nX1 + nB1 * nY1;

			// Get A,B,C of second line - points : P3 , P4
			int nA2 = nY22 - nY21;
			int nB2 = nX21 - nX22;
			int nC2 = nA2 * nX21 + nB2 * nY21;

			// Get delta and check if the lines are parallel
			int nDelta = nA1 * nB2 - nA2 * nB1;
			// A delta of zero means the lines are parallel or coincident; the outputs are then 0,
			// 0 and false. The lines are infinite, so true does not mean the segments themselves
			// meet.
			if (nDelta != 0)
			{
				// now return the Values
				nX = (nB2 * nC1 - nB1 * nC2) / nDelta;
				// Integer division truncates toward zero. For example, the line through
				// (0,0),(2,2) and the line through (0,3),(3,0) meet at 1.5,1.5 but give 1,1.
				nY = (nA1 * nC2 - nA2 * nC1) / nDelta;
				return true;
			}

			nX = 0; 
			nY = 0;
			return false;
		}

		#endregion

		#region Graphics Device Region
		/// <summary>
		/// Restores the original clipping region in the associated
		/// graphics device (if one exists)
		/// </summary>
		public void Restore()
		{
			// Restores only when a region was saved, then clears it, so a second Restore or
			// Dispose does nothing.
			if (m_graphics != null && m_oldrgn != null)
			{
				m_graphics.Clip = m_oldrgn;
				m_oldrgn = null;
			}
		}
		#endregion

		#region Increment/Decrement
		/// <summary>
		/// Resets the member variables of the object when it
		/// is disposed of.
		/// </summary>
		/// <returns>Value indicating whether the object should be disposed of</returns>
		protected override bool PerformDisposeOperation()
		{
            bool b = base.PerformDisposeOperation();
            // Restore and release only when the base call reports that disposal should proceed.
            if (b)
            {
                Restore();
                m_graphics = null;
            }
            return b;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the clipping boundary for the current graphics device
		/// or returns none.
		/// </summary>
		public Rectangle Bounds
		{
			// ClipBounds is rounded to whole pixels. Without graphics, Empty is returned.
			get { return ((m_graphics == null) ? Rectangle.Empty : Rectangle.Round(m_graphics.ClipBounds)); }
			set
			{
				if (m_graphics != null)
				{
					// Only the first Bounds set saves the clip, so repeated sets still restore the
					// original region rather than an intermediate one.
					if (m_oldrgn == null)
						m_oldrgn = m_graphics.Clip;
					m_graphics.Clip = new Region(value);
				}
			}
		}
		/// <summary>
		/// Gets or sets the current graphics device
		/// </summary>
		public Graphics Graphics
		{
			get { return m_graphics;}
			set 
			{ 
				// The old device is restored before switching, so a saved region is never applied
				// to a different device.
				Restore();
				m_graphics = value;
			}
		}

		/// <summary>
		/// Gets or sets the saved clipping region
		/// </summary>
		public Region OldRegion
		{
			get { return m_oldrgn;}
			// Setting this replaces the region that Restore will apply.
			set { m_oldrgn = value;}
		}

		/// <summary>
		/// Gets or sets the current clipping region in the graphics device
		/// </summary>
		public Region Region
		{
			get {  return ((m_graphics == null) ? null :  m_graphics.Clip); }
			set 
			{
				// This setter saves nothing, so Restore undoes a change made here only if Bounds
				// saved a region earlier.
				if (m_graphics != null)
					m_graphics.Clip = value; 
			}
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Reference to the graphics object
		/// </summary>
		Graphics m_graphics;

		/// <summary>
		/// Saved clipping region
		/// </summary>
		Region m_oldrgn;
		#endregion
	}
}
