/*
 * Static GDI+ helpers for a Windows Forms UI that draw buttons, headers, frames, lines, fills and
 * text, measure text, and keep caller-owned pens, brushes and fonts in step with wanted colours
 * and sizes. Every button-like shape goes through DrawEmptyButton, which picks one of three paths:
 * ControlPaint when the skinning form reports skinning, a cached VisualStyleRenderer when the
 * current theme defines the push-button element, or a hand-drawn two-pixel bevel in system
 * colours. The class holds shared static state: three renderers that GetButtonRenderer re-targets
 * on every call, ten StringFormat objects built once by the static constructor and handed out by
 * the format getters, and X/Y scale factors that UpdateScale derives from a control's DPI. Callers
 * get the same StringFormat instances back each time, so they must not dispose or change them.
 */
#region Using Directives

using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;


using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using SkinSoft.VisualStyler;

#endregion

namespace CydaRo.SDK.Drawing
{
	public static class Canvas
	{
		#region Constants

		public const int	ButtonFrameX		= 2;	// Button Border Width
		public const int	ButtonFrameY		= 2;	// Button Border Height
		/// <summary>
		/// Besides being the fallback DPI, this is the divisor in UpdateScale, so a 144-DPI display
		/// gives ScaleX 1.5.
		/// </summary>
		public const int	DefaultDPIX			= 96;	// Default dots-per-inch X
		public const int	DefaultDPIY			= 96;	// Default dots-per-inch Y
		/// <summary>
		/// GetDPI treats a reading below this on either axis as unusable and falls back to the
		/// defaults for both axes.
		/// </summary>
		public const int	MinimumDPIX			= 32;	// Minimum reasonable DPI X
		public const int	MinimumDPIY			= 32;	// Minimum reasonable DPI Y
		/// <summary>
		/// GetOpaqueColor raises any lower alpha to this value.
		/// </summary>
		public const byte	OpaqueAlpha			= 255;	// Transparency alpha level for opaque
		public const int	TotalButtonFrameX	= 8;	// Total Border Width for 3D Button
		public const int	TotalButtonFrameY	= 8;	// Total Border Height for 3D Button

		#endregion

		#region Public Fields

		/// <summary>
		/// Alpha 0, red 0, green 0, blue 1. Built with FromArgb, so IsEmpty is false and the
		/// helpers that replace empty colours with a default leave it as it is.
		/// </summary>
		public static readonly Color InvalidColor = Color.FromArgb(0, 0, 0, 1);

		#endregion

		#region Private Fields

		/// <summary>
		/// MeasureText measures this in place of null or empty text, so the result has the height
		/// of two text lines (an empty line and one character) rather than zero.
		/// </summary>
		private static readonly string sEmptyText = Environment.NewLine + "X";

		/// <summary>
		/// Ratio of the current DPI to 96 on each axis. It starts at 1.0 and changes only through
		/// UpdateScale or the ScaleX/ScaleY setters. ScaleXToY and ScaleYToX read both values.
		/// </summary>
		private static double dScaleX = 1.0;
		private static double dScaleY = 1.0;

		/// <summary>
		/// Created once in the static constructor and never disposed or rebuilt. Every format
		/// getter returns these exact instances.
		/// </summary>
		private static StringFormat sfBottomCenter = null, sfBottomLeft = null, sfBottomRight = null, sfCenterCenter = null, sfCenterLeft = null,
									sfCenterRight = null, sfTopCenter = null, sfTopLeft = null, sfTopRight = null, sfWrapping = null;

		/// <summary>
		/// One renderer per push-button state, created lazily by Initialize. They are set back to
		/// null when visual styles become unavailable.
		/// </summary>
		private static VisualStyleRenderer rendererDisabled = null, rendererNormal = null, rendererPressed = null;

		/// <summary>
		/// Created when the type initialises. IsSkinning and SkinFileName read and write through it
		/// and check it for null.
		/// </summary>
		private static SkinningForm skinningForm = new SkinningForm();

		#endregion

		#region Constructor(s)

		/// <summary>
		/// Runs before the first use of the class, so the shared StringFormats exist before any
		/// getter or DrawButton call needs them.
		/// </summary>
		static Canvas()
		{
			InitializeStringFormats();
		}

		#endregion

		#region Button Drawing Methods

		/// <summary>
		/// Draws the background, then the bitmap, then the focus cue. The bitmap position is worked
		/// out first but drawn only after DrawEmptyButton, because the background fill would
		/// otherwise cover the image.
		/// </summary>
		public static void DrawButton(Graphics g, Bitmap bitmap, Rectangle rcBounds, bool bDisabled, bool bFocused, bool bPressed)
		{
			Rectangle rcBitmap = Rectangle.Empty;

			// Draw the Bitmap
			bool bBitmap = (bitmap != null);
			if (bBitmap)
			{
				Size sizBitmap = Size.Round(bitmap.PhysicalDimension);
				
				int nHeight = sizBitmap.Height;
				int nWidth  = sizBitmap.Width;

				// Centres the image in the bounds with integer division. For example, bounds
				// (0,0,100,30) with a 16x16 image give (42,7,16,16). An image larger than the
				// bounds gets a negative offset and runs past the bounds on both sides.
				rcBitmap = new Rectangle(rcBounds.Left + ((rcBounds.Width - nWidth) / 2), rcBounds.Top + ((rcBounds.Height - nHeight) / 2), nWidth, nHeight);

				if (bPressed)
				{
					// Shifts the image one pixel down and to the right while pressed, matching the
					// one-pixel caption shift in the other overloads.
					rcBitmap.Offset(1, 1);
				}
			}

			DrawEmptyButton(g, rcBounds, bDisabled, bPressed);

			if (bBitmap)
			{
				if (!bDisabled)
				{
					// Draws the image at its own size, clipped to rcBitmap.
					g.DrawImageUnscaledAndClipped(bitmap, rcBitmap);
				}
				else
				{
					// The disabled image is ghosted against the same fill colour the button
					// background uses, so the ghosted pixels blend with the face.
					Color clrFillColor = Canvas.GetButtonFillColor(bDisabled, bPressed);

					ControlPaint.DrawImageDisabled(g, bitmap, rcBitmap.X, rcBitmap.Y, clrFillColor);
				}
			}

			// A focus rectangle is drawn only for enabled buttons, inset by the frame width.
			if (bFocused && !bDisabled)
			{
				DrawButtonFocus(g, rcBounds);
			}
		}

		/// <summary>
		/// The caption is drawn on a single line, centred vertically, and aligned horizontally by
		/// the alignment argument. An alignment other than Near, Center or Far makes
		/// GetCenterFormat throw.
		/// </summary>
		public static void DrawButton(Graphics g, string sCaption, Font font, StringAlignment alignment, Rectangle rcBounds, bool bDisabled, bool bFocused, bool bPressed)
		{
			#region Preconditions

			Brush brText = null;

			Rectangle rcText = Rectangle.Empty;

			#endregion

			// Calculate the Text Rectangle
			bool bCaption = (!String.IsNullOrEmpty(sCaption));
			if (bCaption)
			{
				// Only the right edge is pulled in by one frame width. The left, top and bottom
				// match the bounds.
				rcText = new Rectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width - ButtonFrameX, rcBounds.Height);
				if (bPressed)
				{
					rcText.Offset(1, 1);
				}

				if (bDisabled)
				{
					// System brushes are shared objects and are not disposed here.
					brText = SystemBrushes.GrayText;
				}
				else
				{
					brText = SystemBrushes.ControlText;
				}
			}

			DrawEmptyButton(g, rcBounds, bDisabled, bPressed);

			if (bCaption)
			{
				StringFormat stringFormat = GetCenterFormat(alignment);

				g.DrawString(sCaption, font, brText, rcText, stringFormat);
			}

			if (bFocused && !bDisabled)
			{
				DrawButtonFocus(g, rcBounds);
			}
		}

		/// <summary>
		/// Lays out a bitmap and a caption side by side. The client area is the bounds minus the
		/// frame on every side. When the image fills that area on either axis, the caption is
		/// dropped and the image stays centred. Otherwise the image is placed against the left or
		/// right edge and the caption gets the remaining width.
		/// </summary>
		public static void DrawButton(Graphics g, Bitmap bitmap, Edges bitmapEdge, string sCaption, Font font, StringAlignment alignment, Rectangle rcBounds, bool bDisabled, bool bFocused, bool bPressed)
		{
			// Calculate Button Client Area
			int nHeight	= rcBounds.Height;
			int nWidth	= rcBounds.Width;

			// For example, 80x24 bounds give a 76x20 client area.
			int nClientHeight	= nHeight - (2 * ButtonFrameY);
			int nClientWidth	= nWidth  - (2 * ButtonFrameX);

			bool bCaption = !String.IsNullOrEmpty(sCaption);

			// Calculate Bitmap Area
			int nBitmapHeight	= 0;
			int nBitmapWidth	= 0;

			Rectangle rcBitmap = Rectangle.Empty;

			bool bBitmap = (bitmap != null);
			if (bBitmap)
			{
				Size sizBitmap = Size.Round(bitmap.PhysicalDimension);

				nBitmapHeight	= sizBitmap.Height;
				nBitmapWidth	= sizBitmap.Width;

				// Starts centred in the full bounds. The X is replaced below only when a caption
				// is still to be drawn. The vertical centring is kept either way.
				rcBitmap = new Rectangle(rcBounds.Left + ((nWidth - nBitmapWidth) / 2), rcBounds.Top + ((nHeight - nBitmapHeight) / 2), nBitmapWidth, nBitmapHeight);

				if (bPressed)
				{
					rcBitmap.Offset(1, 1);
				}

				// With a 20-pixel-high client area, a 20-pixel-high image already hides the
				// caption, because the test uses >=.
				if (nBitmapHeight >= nClientHeight || nBitmapWidth >= nClientWidth)
				{
					bCaption = false;
				}
			}

			// Calculate the Text Rectangle
			Brush brText = null;

			Rectangle rcText = Rectangle.Empty;

			if (bCaption)
			{
				int nLeft	= rcBounds.Left + ButtonFrameX;
				int nTop	= rcBounds.Top  + ButtonFrameY;

				if (bBitmap)
				{
					// The space the image takes from the text area: its width plus one frame-width
					// gap.
					int nTotalWidth = nBitmapWidth + ButtonFrameX;

					if (bitmapEdge == Edges.Left)
					{
						// For left placement: bounds.Left 0, width 80, 16-pixel image gives image
						// X 4, text left 20, and client width 76 - 18 = 58, so the text runs from
						// 20 to 78.
						rcBitmap.X	= (nLeft + ButtonFrameX);
						nLeft		= rcBitmap.Right;
					}
					else if (bitmapEdge == Edges.Right)
					{
						// For right placement with the same numbers: image X = 2 + 76 - 18 = 60.
						// The text keeps left 2 and width 58, so it ends at 60, where the image
						// begins.
						rcBitmap.X	= nLeft + nClientWidth - nTotalWidth;
					}
					else
					{
						// Reached only when both an image and a caption are drawn. If the caption
						// was dropped above, bitmapEdge is never checked.
						throw new PSSDKException(PSSDKExceptionCode.NotSupported);
					}

					nClientWidth -= nTotalWidth;
				}

				rcText = new Rectangle(nLeft, nTop, nClientWidth, nClientHeight);
				if (bPressed)
				{
					rcText.Offset(1, 1);
				}

				if (bDisabled)
				{
					brText = SystemBrushes.GrayText;
				}
				else
				{
					brText = SystemBrushes.ControlText;
				}
			}

			DrawEmptyButton(g, rcBounds, bDisabled, bPressed);

			if (bBitmap)
			{
				if (!bDisabled)
				{
					g.DrawImageUnscaledAndClipped(bitmap, rcBitmap);
				}
				else
				{
					Color clrFillColor = Canvas.GetButtonFillColor(bDisabled, bPressed);

					ControlPaint.DrawImageDisabled(g, bitmap, rcBitmap.X, rcBitmap.Y, clrFillColor);
				}
			}

			if (bCaption)
			{
				StringFormat stringFormat = GetCenterFormat(alignment);

				g.DrawString(sCaption, font, brText, rcText, stringFormat);
			}

			if (bFocused && !bDisabled)
			{
				DrawButtonFocus(g, rcBounds);
			}
		}

		/// <summary>
		/// Insets the focus cue by the two-pixel frame so it sits inside the bevel.
		/// </summary>
		public static void DrawButtonFocus(Graphics g, Rectangle rcButton)
		{
			Rectangle rcFocus = Rectangle.Inflate(rcButton, -ButtonFrameX, -ButtonFrameY);

			DrawFocus(g, rcFocus);
		}

		/// <summary>
		/// Disabled takes priority over pressed when choosing the ControlPaint state. Nothing is
		/// drawn when no part of the rectangle is visible in the current clip.
		/// </summary>
		public static void DrawDropDownButton(Graphics g, Rectangle rcButton, bool bPressed, bool bDisabled)
		{
			if (IsSkinning)
			{
				// When skinning, the rectangle grows by one pixel above, one below (Y-1 with
				// Height+2) and one to the right.
				rcButton.Y -= 1;
				rcButton.Height += 2;
				rcButton.Width += 1;
			}

			ButtonState buttonState;
			if (bDisabled)
			{
				buttonState = ButtonState.Inactive;
			}
			else if (bPressed)
			{
				buttonState = ButtonState.Pushed;
			}
			else
			{
				buttonState = ButtonState.Normal;
			}

			if (g.IsVisible(rcButton))
			{
				ControlPaint.DrawComboButton(g, rcButton, buttonState);
			}
		}

		/// <summary>
		/// Draws only the button face and frame, with no content. When skinning, ControlPaint draws
		/// the whole button. Otherwise a themed renderer draws the edge and fills the interior, and
		/// when no renderer is available a hand-drawn bevel and the Control system colour are used.
		/// Disabled beats pressed in every path.
		/// </summary>
		public static void DrawEmptyButton(Graphics g, Rectangle rcBounds, bool bDisabled, bool bPressed)
		{
			if (IsSkinning)
			{
				ButtonState bs;
				if (bDisabled)
				{
					bs = ButtonState.Inactive;
				}
				else if (bPressed)
				{
					bs = ButtonState.Pushed;
				}
				else
				{
					bs = ButtonState.Normal;
				}

				if (g.IsVisible(rcBounds))
				{
					ControlPaint.DrawButton(g, rcBounds, bs);
				}
			}
			else
			{
				#region Calculate Border Rectangles

				// The fill rectangle is inset by the frame width so the fill does not paint over
				// the two-pixel bevel.
				Rectangle rcInside = Rectangle.Inflate(rcBounds, -ButtonFrameX, -ButtonFrameY);

				#endregion

				VisualStyleRenderer renderer = GetButtonRenderer(bDisabled, bPressed);
				if (renderer != null)
				{
					DrawControlFrame(g, renderer, rcBounds, bPressed);
					DrawControlFrame(g, renderer, rcBounds, bPressed);

					// Fills with the theme's fill-colour hint for the chosen state.
					FillControlRectangle(g, renderer, rcInside);
				}
				else
				{
					// Pressed buttons get the sunken bevel, all others the raised one.
					DrawControlFrame(g, rcBounds, bPressed);
					FillControlRectangle(g, rcInside);
				}
			}
		}

		/// <summary>
		/// Gives the colour DrawButton uses behind a ghosted disabled image. It is
		/// SystemColors.Control whenever visual styles are off or the element is undefined.
		/// </summary>
		public static Color GetButtonFillColor(bool bDisabled, bool bPressed)
		{
			VisualStyleRenderer renderer = GetButtonRenderer(bDisabled, bPressed);
			if (renderer != null)
			{
				return renderer.GetColor(ColorProperty.FillColorHint);
			}
			return SystemColors.Control;
		}

		/// <summary>
		/// Returns null when visual styles are not in use or the theme lacks the element, so every
		/// caller checks for null and falls back to system colours. Each state keeps its own cached
		/// renderer, so a returned renderer is shared with later calls.
		/// </summary>
		public static VisualStyleRenderer GetButtonRenderer(bool bDisabled, bool bPressed)
		{
			if (bDisabled)
			{
				Initialize(ref rendererDisabled, VisualStyleElement.Button.PushButton.Disabled);
				return rendererDisabled;
			}
			else if (bPressed)
			{
				Initialize(ref rendererPressed, VisualStyleElement.Button.PushButton.Pressed);
				return rendererPressed;
			}
			Initialize(ref rendererNormal, VisualStyleElement.Button.PushButton.Normal);
			return rendererNormal;
		}

		public static Color GetButtonTextColor(bool bDisabled, bool bPressed)
		{
			VisualStyleRenderer renderer = GetButtonRenderer(bDisabled, bPressed);
			if (renderer != null)
			{
				return renderer.GetColor(ColorProperty.TextColor);
			}
			return SystemColors.ControlText;
		}

		private static void Initialize(ref VisualStyleRenderer renderer, VisualStyleElement element)
		{
			// When styles are available, an existing renderer is re-targeted with SetParameters
			// rather than replaced. When they are not, the cached renderer is cleared so that
			// callers take the non-themed path.
			if (Application.RenderWithVisualStyles && VisualStyleRenderer.IsElementDefined(element))
			{
				if (renderer != null)
				{
					renderer.SetParameters(element);
				}
				else
				{
					renderer = new VisualStyleRenderer(element);
				}
			}
			else if (renderer != null)
			{
				renderer = null;
			}
		}

		#endregion

		#region Frame Drawing Methods

		/// <summary>
		/// Asks the renderer for an edge on all four sides, sunken or raised, with no extra
		/// effects.
		/// </summary>
		public static void DrawControlFrame(Graphics g, VisualStyleRenderer renderer, Rectangle rcBounds, bool bSunken)
		{
			Edges edges = (Edges.Left | Edges.Top | Edges.Right | Edges.Bottom);
			EdgeStyle edgeStyle = (bSunken ? EdgeStyle.Sunken : EdgeStyle.Raised);

			renderer.DrawEdge(g, rcBounds, edges, edgeStyle, EdgeEffects.None);
		}

		/// <summary>
		/// Builds a two-pixel bevel from two nested one-pixel frames. Sunken: the outer ring is
		/// dark top-left and lightest bottom-right, the inner ring darkest top-left and light
		/// bottom-right. Raised swaps the pairs, so light falls on the top-left edges. The two
		/// rings together match ButtonFrameX and ButtonFrameY.
		/// </summary>
		public static void DrawControlFrame(Graphics g, Rectangle rcBounds, bool bSunken)
		{
			#region Preconditions

			Brush brCL		= SystemBrushes.ControlLight;
			Brush brCLL		= SystemBrushes.ControlLightLight;
			Brush brControlShadow = SystemBrushes.ControlDark;
			Brush brControlShadowShadow   = SystemBrushes.ControlDarkDark;

			#endregion

			if (bSunken)
			{
				DrawFrame(g, brControlShadow, brCLL, rcBounds);
				rcBounds.Inflate(-1, -1);
				DrawFrame(g, brControlShadowShadow, brCL, rcBounds);
			}
			else
			{
				DrawFrame(g, brCL, brControlShadowShadow, rcBounds);
				rcBounds.Inflate(-1, -1);
				DrawFrame(g, brCLL, brControlShadow, rcBounds);
			}
		}

		public static void DrawControlFrame(Graphics g, Rectangle rcBounds, bool bDisabled, bool bSunken)
		{
			// The renderer is looked up with bSunken as the pressed state, so a sunken frame also
			// uses the pressed-state theme part.
			VisualStyleRenderer renderer = GetButtonRenderer(bDisabled, bSunken);
			if (renderer != null)
			{
				DrawControlFrame(g, renderer, rcBounds, bSunken);
			}
			else
			{
				DrawControlFrame(g, rcBounds, bSunken);
			}
		}

		/// <summary>
		/// The one-pixel shrink is needed because DrawRectangle with a one-pixel pen covers Width+1
		/// pixels. For rc 10x10 at the origin, the outline covers pixels 0 to 9 and the fill is 8x8
		/// at (1,1), exactly inside it.
		/// </summary>
		public static void DrawFilledFrame(Graphics g, Pen pnFrame, Brush brFill, Rectangle rc)
		{
			rc.Height -= 1;
			rc.Width -= 1;

			g.DrawRectangle(pnFrame, rc);

			rc.X += 1;
			rc.Y += 1;
			rc.Height -= 1;
			rc.Width -= 1;

			g.FillRectangle(brFill, rc);
		}

		/// <summary>
		/// The top and left strips stop one pixel short, so the bottom and right strips own the
		/// top-right and bottom-left corners. The interior fill is inset by one pixel on each side.
		/// </summary>
		public static void DrawFilledFrame(Graphics g, Brush brTopLeft, Brush brBottomRight, Brush brFill, Rectangle rc)
		{
			// top
			g.FillRectangle(brTopLeft, rc.Left, rc.Top, rc.Width - 1, 1);
			// left
			g.FillRectangle(brTopLeft, rc.Left, rc.Top, 1, rc.Height - 1);

			// bottom
			g.FillRectangle(brBottomRight, rc.Left, rc.Bottom - 1, rc.Width, 1);
			// right
			g.FillRectangle(brBottomRight, rc.Right - 1, rc.Top, 1, rc.Height);

			rc.Inflate(-1, -1);

			g.FillRectangle(brFill, rc);
		}

		/// <summary>
		/// nRight and nBottom are used independently of nWidth and nHeight, so the caller must keep
		/// them consistent (nRight = nLeft + nWidth, nBottom = nTop + nHeight).
		/// </summary>
		public static void DrawFrame(Graphics g, Brush brTopLeft, Brush brBottomRight, int nLeft, int nTop, int nRight, int nBottom, int nWidth, int nHeight)
		{
			// TopLeft - Top
			g.FillRectangle(brTopLeft, nLeft, nTop, nWidth - 1, 1);

			// TopLeft - Left
			g.FillRectangle(brTopLeft, nLeft, nTop, 1, nHeight - 1);

			// BottomRight - Bottom
			g.FillRectangle(brBottomRight, nLeft, nBottom - 1, nWidth, 1);

			// BottomRight - Right
			g.FillRectangle(brBottomRight, nRight - 1, nTop, 1, nHeight);
		}

		/// <summary>
		/// A one-pixel frame. The top and left strips are one pixel short, so the top-right and
		/// bottom-left corner pixels get the bottom-right brush.
		/// </summary>
		public static void DrawFrame(Graphics g, Brush brTopLeft, Brush brBottomRight, Rectangle rc)
		{
			// TopLeft - Top
			g.FillRectangle(brTopLeft, rc.Left, rc.Top, rc.Width - 1, 1);

			// TopLeft - Left
			g.FillRectangle(brTopLeft, rc.Left, rc.Top, 1, rc.Height - 1);

			// BottomRight - Bottom
			g.FillRectangle(brBottomRight, rc.Left, rc.Bottom - 1, rc.Width, 1);

			// BottomRight - Right
			g.FillRectangle(brBottomRight, rc.Right - 1, rc.Top, 1, rc.Height);
		}

		public static void DrawFrame(Graphics g, Color clrTopLeft, Color clrBottomRight, int nLeft, int nTop, int nRight, int nBottom, int nWidth, int nHeight)
		{
			// Temporary brushes are created for each call and disposed once the frame is drawn.
			SolidBrush brTopLeft = new SolidBrush(clrTopLeft);
			SolidBrush brBottomRight = new SolidBrush(clrBottomRight);

			DrawFrame(g, brTopLeft, brBottomRight, nLeft, nTop, nRight, nBottom, nWidth, nHeight);

			brBottomRight.Dispose();
			brTopLeft.Dispose();
		}

		public static void DrawFrame(Graphics g, Color clrTopLeft, Color clrBottomRight, Rectangle rc)
		{
			SolidBrush brTopLeft = new SolidBrush(clrTopLeft);
			SolidBrush brBottomRight = new SolidBrush(clrBottomRight);

			DrawFrame(g, brTopLeft, brBottomRight, rc);

			brBottomRight.Dispose();
			brTopLeft.Dispose();
		}

		public static void DrawFrame(Graphics g, Color clr, Rectangle rc)
		{
			// The same brush is passed for both halves, giving a one-colour frame.
			SolidBrush br = new SolidBrush(clr);

			DrawFrame(g, br, br, rc);

			br.Dispose();
		}

		/// <summary>
		/// Shrinks the rectangle by one pixel so the pen outline stays inside it, for the same
		/// reason as in the pen overload of DrawFilledFrame.
		/// </summary>
		public static void DrawFrame(Graphics g, Pen pnFrame, Rectangle rc)
		{
			rc.Height -= 1;
			rc.Width -= 1;

			g.DrawRectangle(pnFrame, rc);
		}

		/// <summary>
		/// ptBorders.X is the thickness of the sides and ptBorders.Y the thickness of the top and
		/// bottom. The side strips run only between the top and bottom strips, so no pixel is
		/// filled twice.
		/// </summary>
		public static void DrawFrame(Graphics g, Brush br, Rectangle rc, Point ptBorders)
		{
			// Top
			g.FillRectangle(br, rc.Left, rc.Top, rc.Width, ptBorders.Y);

			// Bottom
			g.FillRectangle(br, rc.Left, rc.Bottom - ptBorders.Y, rc.Width, ptBorders.Y);

			int nHeight = rc.Height - (2 * ptBorders.Y);

			// Left
			g.FillRectangle(br, rc.Left, rc.Top + ptBorders.Y, ptBorders.X, nHeight);

			// Right
			g.FillRectangle(br, rc.Right - ptBorders.X, rc.Top + ptBorders.Y, ptBorders.X, nHeight);
		}

		/// <summary>
		/// Fills the band between the outer and inner rectangles as four strips. For example, rc
		/// (0,0,10,10) and rcInside (2,2,6,6) give a 10x2 top, a 10x2 bottom at y 8, and 2x6 sides
		/// at x 0 and x 8. rcInside is expected to lie within rc.
		/// </summary>
		public static void DrawFrame(Graphics g, Brush br, Rectangle rc, Rectangle rcInside)
		{
			// Top
			g.FillRectangle(br, rc.Left, rc.Top, rc.Width, rcInside.Top - rc.Top);

			// Bottom
			g.FillRectangle(br, rc.Left, rcInside.Bottom, rc.Width, rc.Bottom - rcInside.Bottom);

			// Left
			g.FillRectangle(br, rc.Left, rcInside.Top, rcInside.Left - rc.Left, rcInside.Height);

			// Right
			g.FillRectangle(br, rcInside.Right, rcInside.Top, rc.Right - rcInside.Right, rcInside.Height);
		}

		public static void DrawFrame(Graphics g, Brush br, Rectangle rc, Size sizBorders)
		{
			// Top
			g.FillRectangle(br, rc.Left, rc.Top, rc.Width, sizBorders.Height);

			// Bottom
			g.FillRectangle(br, rc.Left, rc.Bottom - sizBorders.Height, rc.Width, sizBorders.Height);

			int nHeight = rc.Height - (2 * sizBorders.Height);
			// When the top and bottom strips already cover the whole height (for example, height 4
			// with 2-pixel borders), the sides are skipped.
			if (nHeight <= 0)
			{
				return;
			}

			// Left
			g.FillRectangle(br, rc.Left, rc.Top + sizBorders.Height, sizBorders.Width, nHeight);

			// Right
			g.FillRectangle(br, rc.Right - sizBorders.Width, rc.Top + sizBorders.Height, sizBorders.Width, nHeight);
		}

		public static void DrawFrame(Graphics g, Color clr, Rectangle rc, Point ptBorders)
		{
			SolidBrush br = new SolidBrush(clr);

			DrawFrame(g, br, rc, ptBorders);

			br.Dispose();
		}

		public static void DrawFrame(Graphics g, Color clr, Rectangle rc, Rectangle rcInside)
		{
			SolidBrush br = new SolidBrush(clr);

			DrawFrame(g, br, rc, rcInside);

			br.Dispose();
		}

		public static void DrawFrame(Graphics g, Color clr, Rectangle rc, Size sizBorders)
		{
			SolidBrush br = new SolidBrush(clr);

			DrawFrame(g, br, rc, sizBorders);

			br.Dispose();
		}

		#endregion

		#region Header Drawing Methods

		/// <summary>
		/// Same layout as the bitmap DrawButton, but a disabled image is ghosted against
		/// GetHeaderFillColor, and no focus cue is drawn.
		/// </summary>
		public static void DrawHeader(Graphics g, Bitmap bitmap, Rectangle rcBounds, bool bDisabled, bool bFocused, bool bPressed)
		{
			Rectangle rcBitmap = Rectangle.Empty;

			// Draw the Bitmap
			bool bBitmap = (bitmap != null);
			if (bBitmap)
			{
				Size sizBitmap = Size.Round(bitmap.PhysicalDimension);
				
				int nHeight = sizBitmap.Height;
				int nWidth  = sizBitmap.Width;

				rcBitmap = new Rectangle(rcBounds.Left + ((rcBounds.Width - nWidth) / 2), rcBounds.Top + ((rcBounds.Height - nHeight) / 2), nWidth, nHeight);

				if (bPressed)
				{
					rcBitmap.Offset(1, 1);
				}
			}

			DrawEmptyButton(g, rcBounds, bDisabled, bPressed);

			if (bBitmap)
			{
				if (!bDisabled)
				{
					g.DrawImageUnscaledAndClipped(bitmap, rcBitmap);
				}
				else
				{
					Color clrFillColor = Canvas.GetHeaderFillColor(bDisabled, bPressed);

					ControlPaint.DrawImageDisabled(g, bitmap, rcBitmap.X, rcBitmap.Y, clrFillColor);
				}
			}

			if (bFocused)
			{
			}
		}

		/// <summary>
		/// Same layout and colours as the caption DrawButton. The focus flag produces no drawing.
		/// </summary>
		public static void DrawHeader(Graphics g, string sCaption, Font font, StringAlignment alignment, Rectangle rcBounds, bool bDisabled, bool bFocused, bool bPressed)
		{
			#region Preconditions

			Brush brText = null;

			Rectangle rcText = Rectangle.Empty;

			#endregion

			// Calculate the Text Rectangle
			bool bCaption = (!String.IsNullOrEmpty(sCaption));
			if (bCaption)
			{
				rcText = new Rectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width - ButtonFrameX, rcBounds.Height);
				if (bPressed)
				{
					rcText.Offset(1, 1);
				}

				if (bDisabled)
				{
					brText = SystemBrushes.GrayText;
				}
				else
				{
					brText = SystemBrushes.ControlText;
				}
			}

			DrawEmptyButton(g, rcBounds, bDisabled, bPressed);

			if (bCaption)
			{
				StringFormat stringFormat = GetCenterFormat(alignment);

				g.DrawString(sCaption, font, brText, rcText, stringFormat);
			}

			if (bFocused)
			{
			}
		}

		/// <summary>
		/// Ignores both flags and always returns SystemColors.Control.
		/// </summary>
		public static Color GetHeaderFillColor(bool bDisabled, bool bPressed)
		{
			return SystemColors.Control;
		}

		#endregion

		#region Line Drawing Methods

		public static void DrawGradientLine(Graphics g, Color clr, int nX, int nY, Color clr2, int nX2, int nY2)
		{
			// The gradient runs between the line's own endpoints, so clr appears at (nX, nY) and
			// clr2 at (nX2, nY2).
			LinearGradientBrush brGradient = new LinearGradientBrush(new Point(nX, nY), new Point(nX2, nY2), clr, clr2);

			brGradient.WrapMode = WrapMode.TileFlipX;

			Pen pn = new Pen(brGradient, 1.0f);

			g.DrawLine(pn, nX, nY, nX2, nY2);

			pn.Dispose();
			brGradient.Dispose();
		}

		public static void DrawGradientLine(Graphics g, Color clr, Point pt, Color clr2, Point pt2, LinearGradientMode mode, float fWidth, DashStyle dashStyle)
		{
			// Puts the endpoints in order to get a bounding rectangle for the gradient brush. When
			// the line runs right-to-left in Horizontal mode, or bottom-to-top in Vertical mode,
			// the colours are swapped so that clr still shows at pt. For example, pt (10,5), pt2
			// (2,5), Horizontal: X runs 2 to 10 and the colours swap, so clr lands at x 10.
			if (pt != pt2)
			{
				int nX, nY, nX2, nY2;

				if (pt.X <= pt2.X)
				{
					nX = pt.X;
					nX2 = pt2.X;
				}
				else
				{
					nX = pt2.X;
					nX2 = pt.X;

					if (mode == LinearGradientMode.Horizontal)
					{
						PSMath.Swap<Color>(ref clr, ref clr2);
					}
				}

				if (pt.Y <= pt2.Y)
				{
					nY = pt.Y;
					nY2 = pt2.Y;
				}
				else
				{
					nY = pt2.Y;
					nY2 = pt.Y;

					if (mode == LinearGradientMode.Vertical)
					{
						PSMath.Swap<Color>(ref clr, ref clr2);
					}
				}

				// LinearGradientBrush does not accept a rectangle with zero width or height, so a
				// vertical or horizontal line gets a one-pixel extent. In the example above, the Y
				// range 5 to 5 becomes 5 to 6.
				if (nX == nX2)
				{
					nX2++;
				}

				if (nY == nY2)
				{
					nY2++;
				}

				Rectangle rectGrad = Rectangle.FromLTRB(nX, nY, nX2, nY2);

				LinearGradientBrush brGradient = new LinearGradientBrush(rectGrad, clr, clr2, mode);

				brGradient.WrapMode = WrapMode.TileFlipX;

				Pen pn = new Pen(brGradient, fWidth);
				pn.DashStyle = dashStyle;

				g.DrawLine(pn, pt, pt2);

				pn.Dispose();
				brGradient.Dispose();
			}
			else
			{
				// When both points coincide, a plain one-pixel pen in clr is used, and fWidth and
				// dashStyle do not apply.
				Pen pn = new Pen(clr);

				g.DrawLine(pn, pt, pt2);

				pn.Dispose();
			}
		}

		public static void DrawLine(Graphics g, Pen pn, int nX, int nY, int nX2, int nY2)
		{
			g.DrawLine(pn, nX, nY, nX2, nY2);
		}

		public static void DrawLine(Graphics g, Color clr, int nX, int nY, int nX2, int nY2)
		{
			// Each Color overload creates its own pen and disposes it after the one draw call. The
			// Pen overloads leave the caller's pen untouched.
			Pen pn = new Pen(clr);

			g.DrawLine(pn, nX, nY, nX2, nY2);

			pn.Dispose();
		}

		public static void DrawLine(Graphics g, Color clr, int nX, int nY, int nX2, int nY2, float fWidth, DashStyle dashStyle)
		{
			Pen pn = new Pen(clr, fWidth);
			pn.DashStyle = dashStyle;

			g.DrawLine(pn, nX, nY, nX2, nY2);

			pn.Dispose();
		}

		public static void DrawLine(Graphics g, Pen pn, Point pt, Point pt2)
		{
			g.DrawLine(pn, pt, pt2);
		}

		public static void DrawLine(Graphics g, Color clr, Point pt, Point pt2)
		{
			Pen pn = new Pen(clr);

			g.DrawLine(pn, pt, pt2);

			pn.Dispose();
		}

		public static void DrawLine(Graphics g, Color clr, Point pt, Point pt2, float fWidth, DashStyle dashStyle)
		{
			Pen pn = new Pen(clr, fWidth);
			pn.DashStyle = dashStyle;

			g.DrawLine(pn, pt, pt2);

			pn.Dispose();
		}

		public static void DrawLine(Graphics g, Pen pn, Rectangle rc)
		{
			// Draws the diagonal from the top-left corner to Right/Bottom. Those are exclusive
			// edges, so the end point lies one pixel past the rectangle's last pixel.
			g.DrawLine(pn, rc.Left, rc.Top, rc.Right, rc.Bottom);
		}

		public static void DrawLine(Graphics g, Color clr, Rectangle rc)
		{
			Pen pn = new Pen(clr);

			g.DrawLine(pn, rc.Left, rc.Top, rc.Right, rc.Bottom);

			pn.Dispose();
		}

		public static void DrawLine(Graphics g, Color clr, Rectangle rc, float fWidth, DashStyle dashStyle)
		{
			Pen pn = new Pen(clr, fWidth);
			pn.DashStyle = dashStyle;

			g.DrawLine(pn, rc.Left, rc.Top, rc.Right, rc.Bottom);

			pn.Dispose();
		}

		#endregion

		#region Miscellaneous Drawing Methods

		/// <summary>
		/// With bBorder, draws one-pixel WindowFrame lines on the two long edges (top and bottom
		/// when horizontal, left and right when vertical). The rectangle then shrinks by one pixel
		/// on each of those sides, and the rest is drawn as an enabled, unpressed empty button.
		/// </summary>
		public static void DrawDivider(Graphics g, bool bHoriz, Rectangle rcBounds, bool bBorder)
		{
			#region Preconditions

			if (bBorder)
			{
				if (bHoriz)
				{
					g.FillRectangle(SystemBrushes.WindowFrame, rcBounds.Left, rcBounds.Top, rcBounds.Width, 1);
					g.FillRectangle(SystemBrushes.WindowFrame, rcBounds.Left, rcBounds.Bottom - 1, rcBounds.Width, 1);

					rcBounds.Inflate(0, -1);
				}
				else
				{
					g.FillRectangle(SystemBrushes.WindowFrame, rcBounds.Left, rcBounds.Top, 1, rcBounds.Height);
					g.FillRectangle(SystemBrushes.WindowFrame, rcBounds.Right - 1, rcBounds.Top, 1, rcBounds.Height);

					rcBounds.Inflate(-1, 0);
				}
			}

			#endregion

			DrawEmptyButton(g, rcBounds, false, false);
		}

		#endregion

		#region Focus Drawing Methods

		public static void DrawFocus(Graphics g, Rectangle rcFocus)
		{
			// Dotted black focus rectangle with transparent gaps, so the background shows between
			// the dots.
			ControlPaint.DrawFocusRectangle(g, rcFocus, Color.Black, Color.Transparent);
		}

		public static void DrawFocus(Graphics g, Rectangle rcFocus, Color clr)
		{
			ControlPaint.DrawFocusRectangle(g, rcFocus, clr, Color.Transparent);
		}

		#endregion

		#region Rectangle Filling Methods

		public static void FillControlRectangle(Graphics g, VisualStyleRenderer renderer, Rectangle rcBounds)
		{
			// Uses the theme's fill-colour hint, so the fill matches the state the renderer was
			// set to.
			Color clrFill = renderer.GetColor(ColorProperty.FillColorHint);

			Canvas.FillRectangle(g, clrFill, rcBounds);
		}

		public static void FillControlRectangle(Graphics g, Rectangle rcBounds)
		{
			g.FillRectangle(SystemBrushes.Control, rcBounds);
		}

		public static void FillControlRectangle(Graphics g, Rectangle rcBounds, bool bDisabled, bool bPressed)
		{
			// Themed fill for the given state when a renderer exists, otherwise the Control system
			// brush.
			VisualStyleRenderer renderer = GetButtonRenderer(bDisabled, bPressed);
			if (renderer != null)
			{
				FillControlRectangle(g, renderer, rcBounds);
			}
			else
			{
				FillControlRectangle(g, rcBounds);
			}
		}

		public static void FillRectangle(Graphics g, Color clr, Rectangle rcBounds)
		{
			SolidBrush br = new SolidBrush(clr);

			g.FillRectangle(br, rcBounds);

			br.Dispose();
		}

		public static void FillRectangle(Graphics g, Color clr, Rectangle rcBounds, bool bDisabled)
		{
			if (bDisabled)
			{
				// Disabled fills use the colour returned by GetDisabledColor.
				clr = GetDisabledColor(clr);
			}

			Brush br = new SolidBrush(clr);

			g.FillRectangle(br, rcBounds);

			br.Dispose();
		}

		public static void FillRectangle(Graphics g, Brush br, Rectangle rcBounds, bool bDisabled)
		{
			if (bDisabled)
			{
				Color clr;

				// Only a SolidBrush exposes a colour to desaturate. Any other brush type is
				// replaced by desaturated GrayText while disabled. The caller's brush is never
				// disposed, only the temporary one.
				SolidBrush sbr = br as SolidBrush;
				if (sbr != null)
				{
					clr = sbr.Color;
				}
				else
				{
					clr = Color.FromKnownColor(KnownColor.GrayText);
				}

				Brush brDis = new SolidBrush(GetDisabledColor(clr));

				g.FillRectangle(brDis, rcBounds);

				brDis.Dispose();
			}
			else
			{
				g.FillRectangle(br, rcBounds);
			}
		}

		public static void FillRectangle(Graphics g, Color clr, Color clr2, HatchStyle hatchStyle, Rectangle rcBounds, bool bDisabled)
		{
			if (bDisabled)
			{
				// Both hatch colours are desaturated, so the pattern stays visible but muted.
				clr  = GetDisabledColor(clr);
				clr2 = GetDisabledColor(clr2);
			}

			Brush br = new HatchBrush(hatchStyle, clr, clr2);

			g.FillRectangle(br, rcBounds);

			br.Dispose();
		}

		#endregion

		#region Color Methods

		public static Color GetDisabledColor(Color clr)
		{
			// Scales the HLS saturation percentage by 0.25, for example from 80 to 20.
			HLS hls = HLS.FromColor(clr);

			hls.SaturationPercent *= 0.25;

			return hls.Color;
		}

		public static Color GetHalfColor(Color clr)
		{
			// Integer halving of each channel with alpha kept: 255 becomes 127, 1 becomes 0.
			return Color.FromArgb(clr.A, clr.R / 2, clr.G / 2, clr.B / 2);
		}

		public static Color GetOpaqueColor(Color clr)
		{
			// Keeps the RGB values and only raises the alpha. Already opaque colours are returned
			// unchanged.
			if (clr.A < OpaqueAlpha)
			{
				return Color.FromArgb(OpaqueAlpha, clr);
			}
			return clr;
		}

		#endregion

		#region Fixer Methods

		/// <summary>
		/// These dispose helpers accept a null reference and clear the caller's variable, so a
		/// second call does nothing.
		/// </summary>
		public static void DisposeBrush(ref Brush br)
		{
			if (br != null)
			{
				br.Dispose();
				br = null;
			}
		}

		public static void DisposeFont(ref Font fnt)
		{
			if (fnt != null)
			{
				fnt.Dispose();
				fnt = null;
			}
		}

		public static void DisposePen(ref Pen pn)
		{
			if (pn != null)
			{
				pn.Dispose();
				pn = null;
			}
		}

		/// <summary>
		/// Rebuilds the brush only when it is missing or the wanted colour differs from clrOld,
		/// which records the colour of the current brush. The caller must pass the same tracking
		/// variable each time. Color equality also compares the name and known-colour state, so
		/// Color.Red and FromArgb(255,255,0,0) count as different and cause a rebuild.
		/// </summary>
		public static void FixBrush(ref Brush br, ref Color clrOld, Color clrNew)
		{
			if (br == null || clrOld != clrNew)
			{
				if (br != null)
				{
					br.Dispose();
					br = null;
				}

				clrOld = clrNew;
				br = new SolidBrush(clrNew);
			}
		}

		public static void FixBrush(ref Brush br, ref Color clrOld, Color clrNew, Color clrDefault)
		{
			// An empty colour is replaced by the default before the comparison, so an unset colour
			// resolves to the default brush.
			if (clrNew.IsEmpty)
			{
				clrNew = clrDefault;
			}

			if (br == null || clrOld != clrNew)
			{
				if (br != null)
				{
					br.Dispose();
					br = null;
				}

				clrOld = clrNew;
				br = new SolidBrush(clrNew);
			}
		}

		public static void FixFont(ref Font fnt, FontFamily family, float fSize)
		{
			// Replaces the font when its family or point size differs. The new font uses the
			// default point unit, so its SizeInPoints matches fSize on the next call.
			if (fnt == null || fnt.FontFamily != family || fnt.SizeInPoints != fSize)
			{
				if (fnt != null)
				{
					fnt.Dispose();
					fnt = null;
				}

				fnt = new Font(family, fSize);
			}
		}

		public static void FixPen(ref Pen pn, Color clr)
		{
			// An existing pen is changed in place rather than replaced, so any other holder of the
			// same pen sees the new colour. The width and dash style are left as they were.
			if (pn == null || pn.Color != clr)
			{
				if (pn != null)
				{
					pn.Color = clr;
				}
				else
				{
					pn = new Pen(clr);
				}
			}
		}

		public static void FixPen(ref Pen pn, Color clr, Color clrDefault)
		{
			// An empty colour falls back to clrDefault before the pen is compared or changed.
			if (clr.IsEmpty)
			{
				clr = clrDefault;
			}

			if (pn == null || pn.Color != clr)
			{
				if (pn != null)
				{
					pn.Color = clr;
				}
				else
				{
					pn = new Pen(clr);
				}
			}
		}

		public static void FixPen(ref Pen pn, Color clr, float fWidth)
		{
			if (pn == null || pn.Color != clr || pn.Width != fWidth)
			{
				if (pn != null)
				{
					pn.Color = clr;
					pn.Width = fWidth;
				}
				else
				{
					pn = new Pen(clr, fWidth);
				}
			}
		}

		public static void FixPen(ref Pen pn, Color clr, DashStyle style)
		{
			if (pn == null || pn.Color != clr || pn.DashStyle != style)
			{
				if (pn != null)
				{
					pn.Color = clr;
				}
				else
				{
					pn = new Pen(clr);
				}

				// The dash style is applied after either branch, so both a new pen and a reused
				// one end up with it.
				pn.DashStyle = style;
			}
		}

		public static void FixPen(ref Pen pn, Color clr, float fWidth, DashStyle style)
		{
			if (pn == null || pn.Color != clr || pn.Width != fWidth ||
				pn.DashStyle != style)
			{
				if (pn != null)
				{
					pn.Color = clr;
					pn.Width = fWidth;
				}
				else
				{
					pn = new Pen(clr, fWidth);
				}

				pn.DashStyle = style;
			}
		}

		/// <summary>
		/// Creates the brush only when none exists. An existing brush is returned as it is, even if
		/// its colour differs from clr.
		/// </summary>
		public static Brush GetBrush(ref Brush br, Color clr)
		{
			if (br == null)
			{
				br = new SolidBrush(clr);
			}

			return br;
		}

		/// <summary>
		/// Like GetBrush, these GetPen overloads only create a missing pen and ignore the arguments
		/// when a pen already exists.
		/// </summary>
		public static Pen GetPen(ref Pen pn, Color clr)
		{
			if (pn == null)
			{
				pn = new Pen(clr);
			}

			return pn;
		}

		public static Pen GetPen(ref Pen pn, Color clr, float fWidth)
		{
			if (pn == null)
			{
				pn = new Pen(clr, fWidth);
			}

			return pn;
		}

		public static Pen GetPen(ref Pen pn, Color clr, DashStyle style)
		{
			if (pn == null)
			{
				pn = new Pen(clr);
				pn.DashStyle = style;
			}

			return pn;
		}

		public static Pen GetPen(ref Pen pn, Color clr, float fWidth, DashStyle style)
		{
			if (pn == null)
			{
				pn = new Pen(clr, fWidth);
				pn.DashStyle = style;
			}

			return pn;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Reports false when no skinning form exists.
		/// </summary>
		public static bool IsSkinning
		{
			get
			{
				return (skinningForm != null && skinningForm.IsSkinning);
			}
		}

		/// <summary>
		/// The setter does no range check. A zero ScaleX makes ScaleYToX divide by zero in floating
		/// point.
		/// </summary>
		public static double ScaleX
		{
			get
			{
				return Canvas.dScaleX;
			}
			set
			{
				Canvas.dScaleX = value;
			}
		}

		public static double ScaleY
		{
			get
			{
				return Canvas.dScaleY;
			}
			set
			{
				Canvas.dScaleY = value;
			}
		}

		/// <summary>
		/// Reads as an empty string when there is no skinning form, and a set is ignored in that
		/// case.
		/// </summary>
		public static string SkinFileName
		{
			get
			{
				if (skinningForm != null)
				{
					return skinningForm.FileName;
				}
				return String.Empty;
			}
			set
			{
				if (skinningForm != null)
				{
					skinningForm.FileName = value;
				}
			}
		}

		#endregion

		#region Public Methods

		public static Size GetDPI(Graphics g)
		{
			// DPI is truncated to an integer. Both axes must reach the minimum: 120x120 is
			// returned as it is, while 96x20 falls back to 96x96.
			int nDpiX = (int)g.DpiX;
			int nDpiY = (int)g.DpiY;

			if (nDpiX >= MinimumDPIX && nDpiY >= MinimumDPIY)
			{
				return new Size(nDpiX, nDpiY);
			}
			return new Size(DefaultDPIX, DefaultDPIY);
		}

		/// <summary>
		/// Creates a temporary Graphics to read the DPI. Any exception during creation or the read
		/// is swallowed and yields 96x96. The finally block disposes the Graphics even after the
		/// successful return.
		/// </summary>
		public static Size GetControlDPI(Control control)
		{
			if (control != null)
			{
				Graphics g = null;

				try
				{
					g = control.CreateGraphics();

					return GetDPI(g);
				}
				catch
				{
				}
				finally
				{
					if (g != null)
					{
						g.Dispose();
					}
				}
			}

			return new Size(DefaultDPIX, DefaultDPIY);
		}

		public static int ScaleXToY(int nX)
		{
			// Converts a horizontal length into the equal vertical length, truncating toward zero.
			// With ScaleX 1.25 and ScaleY 1.0, 100 becomes 80.
			return (int)(nX * dScaleY / dScaleX);
		}

		public static int ScaleYToX(int nY)
		{
			return (int)(nY * dScaleX / dScaleY);
		}

		/// <summary>
		/// For example, a 120-DPI control sets both factors to 1.25. A null control or a failed
		/// read resets them to 1.0.
		/// </summary>
		public static void UpdateScale(Control control)
		{
			Size sizDPI = GetControlDPI(control);

			dScaleX = (sizDPI.Width / (double)DefaultDPIX);
			dScaleY = (sizDPI.Height / (double)DefaultDPIY);
		}

		#endregion

		#region String Format Methods

		/// <summary>
		/// Near maps to left and Far to right. Any other value throws InvalidType.
		/// </summary>
		public static StringFormat GetBottomFormat(StringAlignment alignment)
		{
			switch (alignment)
			{
			case StringAlignment.Center:
				return BottomCenterFormat;
			case StringAlignment.Near:
				return BottomLeftFormat;
			case StringAlignment.Far:
				return BottomRightFormat;
			default:
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		public static StringFormat GetCenterFormat(StringAlignment alignment)
		{
			switch (alignment)
			{
			case StringAlignment.Center:
				return CenterCenterFormat;
			case StringAlignment.Near:
				return CenterLeftFormat;
			case StringAlignment.Far:
				return CenterRightFormat;
			default:
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// <summary>
		/// lineAlignment picks the row (Near top, Center middle, Far bottom) and alignment picks
		/// the column. Any other value at either level throws.
		/// </summary>
		public static StringFormat GetFormat(StringAlignment alignment, StringAlignment lineAlignment)
		{
			switch (lineAlignment)
			{
			case StringAlignment.Center:
				switch (alignment)
				{
				case StringAlignment.Center:
					return CenterCenterFormat;
				case StringAlignment.Near:
					return CenterLeftFormat;
				case StringAlignment.Far:
					return CenterRightFormat;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				}
			case StringAlignment.Near:
				switch (alignment)
				{
				case StringAlignment.Center:
					return TopCenterFormat;
				case StringAlignment.Near:
					return TopLeftFormat;
				case StringAlignment.Far:
					return TopRightFormat;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				}
			case StringAlignment.Far:
				switch (alignment)
				{
				case StringAlignment.Center:
					return BottomCenterFormat;
				case StringAlignment.Near:
					return BottomLeftFormat;
				case StringAlignment.Far:
					return BottomRightFormat;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				}
			default:
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		public static StringFormat GetTopFormat(StringAlignment alignment)
		{
			switch (alignment)
			{
			case StringAlignment.Center:
				return TopCenterFormat;
			case StringAlignment.Near:
				return TopLeftFormat;
			case StringAlignment.Far:
				return TopRightFormat;
			default:
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// <summary>
		/// All nine aligned formats are single-line (NoWrap) with FitBlackBox and no trimming, so
		/// long text is cut at the layout rectangle rather than shortened with an ellipsis. The
		/// wrapping format is top-left and omits NoWrap, so text breaks across lines.
		/// </summary>
		private static void InitializeStringFormats()
		{
			sfBottomCenter = new StringFormat();
			sfBottomCenter.LineAlignment = StringAlignment.Far;
			sfBottomCenter.Alignment = StringAlignment.Center;
			sfBottomCenter.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfBottomCenter.Trimming = StringTrimming.None;

			sfBottomLeft = new StringFormat();
			sfBottomLeft.LineAlignment = StringAlignment.Far;
			sfBottomLeft.Alignment = StringAlignment.Near;
			sfBottomLeft.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfBottomLeft.Trimming = StringTrimming.None;

			sfBottomRight = new StringFormat();
			sfBottomRight.LineAlignment = StringAlignment.Far;
			sfBottomRight.Alignment = StringAlignment.Far;
			sfBottomRight.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfBottomRight.Trimming = StringTrimming.None;

			sfCenterCenter = new StringFormat();
			sfCenterCenter.LineAlignment = StringAlignment.Center;
			sfCenterCenter.Alignment = StringAlignment.Center;
			sfCenterCenter.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfCenterCenter.Trimming = StringTrimming.None;

			sfCenterLeft = new StringFormat();
			sfCenterLeft.LineAlignment = StringAlignment.Center;
			sfCenterLeft.Alignment = StringAlignment.Near;
			sfCenterLeft.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfCenterLeft.Trimming = StringTrimming.None;

			sfCenterRight = new StringFormat();
			sfCenterRight.LineAlignment = StringAlignment.Center;
			sfCenterRight.Alignment = StringAlignment.Far;
			sfCenterRight.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfCenterRight.Trimming = StringTrimming.None;

			sfTopCenter = new StringFormat();
			sfTopCenter.LineAlignment = StringAlignment.Near;
			sfTopCenter.Alignment = StringAlignment.Center;
			sfTopCenter.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfTopCenter.Trimming = StringTrimming.None;

			sfTopLeft = new StringFormat();
			sfTopLeft.LineAlignment = StringAlignment.Near;
			sfTopLeft.Alignment = StringAlignment.Near;
			sfTopLeft.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfTopLeft.Trimming = StringTrimming.None;

			sfTopRight = new StringFormat();
			sfTopRight.LineAlignment = StringAlignment.Near;
			sfTopRight.Alignment = StringAlignment.Far;
			sfTopRight.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
			sfTopRight.Trimming = StringTrimming.None;

			sfWrapping = new StringFormat();
			sfWrapping.LineAlignment = StringAlignment.Near;
			sfWrapping.Alignment = StringAlignment.Near;
			sfWrapping.FormatFlags = (StringFormatFlags.FitBlackBox);
			sfWrapping.Trimming = StringTrimming.None;

			return;
		}

		#endregion

		#region String Format Properties

		public static StringFormat BottomCenterFormat
		{
			get
			{
				return sfBottomCenter;
			}
		}

		public static StringFormat BottomLeftFormat
		{
			get
			{
				return sfBottomLeft;
			}
		}

		public static StringFormat BottomRightFormat
		{
			get
			{
				return sfBottomRight;
			}
		}

		public static StringFormat CenterCenterFormat
		{
			get
			{
				return sfCenterCenter;
			}
		}

		public static StringFormat CenterLeftFormat
		{
			get
			{
				return sfCenterLeft;
			}
		}

		public static StringFormat CenterRightFormat
		{
			get
			{
				return sfCenterRight;
			}
		}



		public static StringFormat TopCenterFormat
		{
			get
			{
				return sfTopCenter;
			}
		}

		public static StringFormat TopLeftFormat
		{
			get
			{
				return sfTopLeft;
			}
		}

		public static StringFormat TopRightFormat
		{
			get
			{
				return sfTopRight;
			}
		}

		/// <summary>
		/// The only shared format that lets text wrap.
		/// </summary>
		public static StringFormat WrappingFormat
		{
			get
			{
				return sfWrapping;
			}
		}

		#endregion

		#region Text Drawing Methods

		/// <summary>
		/// Fills the whole bounds, then draws the text with the default format, inset two pixels
		/// from the top and left. Both temporary brushes are disposed afterwards.
		/// </summary>
		public static void DrawMessage(Graphics g, string sText, Font font, Rectangle rcBounds, Color clrText, Color clrBack)
		{
			SolidBrush brBack = new SolidBrush(clrBack);
			SolidBrush brText = new SolidBrush(clrText);

			g.FillRectangle(brBack, rcBounds);

			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + 2, rcBounds.Y + 2, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, brText, rcOffset);

			brBack.Dispose();
			brText.Dispose();
		}

		/// <summary>
		/// Fills the background, then draws the text centred vertically. Anti-aliasing is switched
		/// on only for this draw, and the finally block restores the previous hint even if
		/// DrawString throws.
		/// </summary>
		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, StringAlignment alignment, bool bAntiAlias, Brush brText, Brush brBack)
		{
			g.FillRectangle(brBack, rcBounds);

			StringFormat stringFormat = GetCenterFormat(alignment);

			if (bAntiAlias)
			{
				TextRenderingHint trh = g.TextRenderingHint;
				try 
				{ 
					g.TextRenderingHint = TextRenderingHint.AntiAlias;
					
					g.DrawString(sText, font, brText, rcBounds, stringFormat);
				} 
				finally 
				{ 
					g.TextRenderingHint = trh;
				}
			}
			else
			{
				g.DrawString(sText, font, brText, rcBounds, stringFormat);
			}
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, StringFormat stringFormat, Brush brText, Brush brBack)
		{
			g.FillRectangle(brBack, rcBounds);

			g.DrawString(sText, font, brText, rcBounds, stringFormat);
		}

		/// <summary>
		/// Draws text only, with no background fill.
		/// </summary>
		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, StringFormat stringFormat, Brush brText)
		{
			g.DrawString(sText, font, brText, rcBounds, stringFormat);
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, Point ptOffset, Color clrText)
		{
			SolidBrush br = new SolidBrush(clrText);

			// The offset moves only the left and top edges. Right and bottom stay fixed, so the
			// text area shrinks by the offset.
			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + ptOffset.X, rcBounds.Y + ptOffset.Y, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, br, rcOffset);

			br.Dispose();
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, Point ptOffset, Brush brText)
		{
			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + ptOffset.X, rcBounds.Y + ptOffset.Y, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, brText, rcOffset);
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, StringFormat stringFormat, Color clrText)
		{
			SolidBrush br = new SolidBrush(clrText);

			g.DrawString(sText, font, br, rcBounds, stringFormat);

			br.Dispose();
		}

		/// <summary>
		/// The background covers the full bounds, while the text starts at the offset.
		/// </summary>
		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, Point ptOffset, Color clrText, Color clrBack)
		{
			SolidBrush brBack = new SolidBrush(clrBack);
			SolidBrush brText = new SolidBrush(clrText);

			g.FillRectangle(brBack, rcBounds);

			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + ptOffset.X, rcBounds.Y + ptOffset.Y, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, brText, rcOffset);

			brBack.Dispose();
			brText.Dispose();
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, Point ptOffset, Brush brText, Brush brBack)
		{
			g.FillRectangle(brBack, rcBounds);

			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + ptOffset.X, rcBounds.Y + ptOffset.Y, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, brText, rcOffset);
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, Point ptOffset, StringFormat stringFormat, Color clrText, Color clrBack)
		{
			SolidBrush brBack = new SolidBrush(clrBack);
			SolidBrush brText = new SolidBrush(clrText);

			g.FillRectangle(brBack, rcBounds);

			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + ptOffset.X, rcBounds.Y + ptOffset.Y, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, brText, rcOffset, stringFormat);

			brBack.Dispose();
			brText.Dispose();
		}

		public static void DrawText(Graphics g, string sText, Font font, Rectangle rcBounds, Point ptOffset, StringFormat stringFormat, Brush brText, Brush brBack)
		{
			g.FillRectangle(brBack, rcBounds);

			Rectangle rcOffset = Rectangle.FromLTRB(rcBounds.X + ptOffset.X, rcBounds.Y + ptOffset.Y, rcBounds.Right, rcBounds.Bottom);

			g.DrawString(sText, font, brText, rcOffset, stringFormat);
		}

		/// <summary>
		/// A null Graphics or font yields Size.Empty rather than an exception. ToSize truncates the
		/// fractional width and height.
		/// </summary>
		public static Size MeasureText(Graphics g, string sText, Font font)
		{
			if (g == null || font == null)
			{
				return Size.Empty;
			}

			if (String.IsNullOrEmpty(sText))
			{
				sText = sEmptyText;
			}

			return g.MeasureString(sText, font).ToSize();
		}

		/// <summary>
		/// nWidth limits the layout width, so longer text wraps and the returned height grows.
		/// </summary>
		public static Size MeasureText(Graphics g, string sText, Font font, int nWidth)
		{
			if (g == null || font == null)
			{
				return Size.Empty;
			}

			if (String.IsNullOrEmpty(sText))
			{
				sText = sEmptyText;
			}

			return g.MeasureString(sText, font, nWidth).ToSize();
		}

		public static Size MeasureText(Graphics g, string sText, Font font, StringFormat stringFormat)
		{
			if (g == null || font == null || stringFormat == null)
			{
				return Size.Empty;
			}

			if (String.IsNullOrEmpty(sText))
			{
				sText = sEmptyText;
			}

			// An unbounded layout size, so only the format's own flags (such as NoWrap) limit the
			// result.
			Size sizMax = new Size(Int32.MaxValue, Int32.MaxValue);

			return g.MeasureString(sText, font, sizMax, stringFormat).ToSize();
		}

		public static Size MeasureText(Graphics g, string sText, Font font, int nWidth, StringFormat stringFormat)
		{
			if (g == null || font == null || stringFormat == null)
			{
				return Size.Empty;
			}

			if (String.IsNullOrEmpty(sText))
			{
				sText = sEmptyText;
			}

			// The width is bounded by nWidth and the height is unbounded, so wrapping formats
			// report the full wrapped height.
			Size sizMax = new Size(nWidth, Int32.MaxValue);

			return g.MeasureString(sText, font, sizMax, stringFormat).ToSize();
		}

		/// <summary>
		/// The caller supplies both limits. The same null and empty-text handling applies as in the
		/// other overloads.
		/// </summary>
		public static Size MeasureText(Graphics g, string sText, Font font, Size sizMax, StringFormat stringFormat)
		{
			if (g == null || font == null || stringFormat == null)
			{
				return Size.Empty;
			}

			if (String.IsNullOrEmpty(sText))
			{
				sText = sEmptyText;
			}

			return g.MeasureString(sText, font, sizMax, stringFormat).ToSize();
		}

		#endregion
	}
}
