/*
 * Draws and edits an integer level as a horizontal slider inside a cell: a thin bar, a movable
 * button, and a label on the right showing the value. GetBounds is the single layout routine;
 * drawing, hit-testing, repainting and mouse mapping all ask it for the Bar, Label, Level or
 * Button rectangle. The label width is measured from the minimum and maximum texts and cached in
 * m_labelWidth, where 0 means it must be measured again. Keys and mouse drags both write
 * SliderCellData.Level directly, repaint, and call Changed().
 */
namespace CydaRo.SDK.Controls
{
	using CydaRo.SDK.Drawing;
	using CydaRo.SDK.Internal;
	using CydaRo.SDK.Plugins;
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	// SliderCell implements input for a simple step-wise value entry.
	// The value is stored as an integer Level property.
	// 
	public class SliderCell : Cell
	{
		public const int BadLevel = -2147483648;

		public const CellStyle DefaultStyle = CellStyle.SingleLine;
		/// <summary>
		/// Cached label width in pixels; 0 forces SetupInit on the next Draw, and changing MinLevel
		/// or MaxLevel resets it to 0.
		/// </summary>
		private int m_labelWidth;
		private int m_maxLevel = 100;
		private int m_minLevel;
		private int m_step;

		public SliderCell()
			: base(CellStyle.SingleLine)
		{
		}

		public SliderCell(CellStyle style)
			: base(style)
		{
		}

		public override void Draw(CellDraw cellDraw)
		{
			Rectangle cellBounds = cellDraw.CellBounds;
			if (cellBounds.IntersectsWith(cellDraw.ClipBounds))
			{
				SliderCellData sliderData = this.SliderData;
				Graphics graphics = cellDraw.Graphics;
				bool focused = cellDraw.Focused;
				bool e = !cellDraw.Enabled;
				if (this.m_labelWidth == 0)
				{
					this.SetupInit(graphics);
				}
				Rectangle barBounds = this.GetBounds(cellBounds, RectPart.Bar);
				Rectangle labelBounds = this.GetBounds(cellBounds, RectPart.Label);
				Rectangle buttonBounds = this.GetBounds(cellBounds, RectPart.Button);
				// Paints the background first, then the bar frame, the button and the level text
				// on top of it.
				graphics.FillRectangle(cellDraw.ActiveBackBrush, cellBounds);
				Canvas.DrawControlFrame(graphics, barBounds, true);
				Canvas.DrawButton(graphics, null, buttonBounds, e, focused, false);
				string s = sliderData.Level.ToString();
				Canvas.DrawText(graphics, s, this.Font, labelBounds, this.StringFormat, cellDraw.ActiveTextBrush);
			}
		}

		private Rectangle GetBounds(Rectangle rect, RectPart part)
		{
			int x, y, height, num, num2;
			switch (part)
			{
				// With W the cell width, L the label width and S the scroll bar width, the bar is
				// a 2-pixel line at mid-height, starting S/2 in and W-(L+S) wide; for example,
				// W=200, L=30 and S=17 give a bar from left+8 that is 153 wide.
				case RectPart.Bar:
					x = this.SystemVerticalScrollBarWidth;
					y = rect.Top + (rect.Height / 2);
					return new Rectangle(rect.Left + (x / 2), y, (rect.Width - (this.m_labelWidth + x)), 2);

				// The label takes the rightmost L pixels at full height, and Level is everything
				// to its left.
				case RectPart.Label:
					return new Rectangle((rect.Right - this.m_labelWidth), rect.Top, this.m_labelWidth, rect.Height);

				case RectPart.Level:
					return new Rectangle(rect.Left, rect.Top, (rect.Width - this.m_labelWidth), rect.Height);

				// The button is S wide and ButtonHeight tall, centred vertically, and shifted
				// right by GetLevelX over the same W-(L+S) span as the bar.
				case RectPart.Button:
					height = this.ButtonHeight;
					num = this.SystemVerticalScrollBarWidth;
					num2 = GetLevelX(rect.Width - (this.m_labelWidth + num));
					y = rect.Top + (rect.Height / 2);
					return new Rectangle(rect.Left + num2, y - (height / 2), num, height);
			}
			// Any other part, including Null, gets an empty rectangle, which Invalidate skips.
			return Rectangle.Empty;
		}

		private void Invalidate(Rectangle rect, RectPart part)
		{
			Rectangle rectangle = this.GetBounds(rect, part);
			if (!rectangle.IsEmpty)
			{
				base.Invalidate(rectangle, false);
			}
		}

		private RectPart HitTest(out Rectangle hitRect, Rectangle rect, Point p)
		{
			if (rect.Contains(p))
			{
				// Button is tested first so it wins where it overlaps the Level area; the first
				// rectangle containing the point decides.
				RectPart[] parts = { RectPart.Button, RectPart.Level, RectPart.Bar, RectPart.Label };
				foreach (RectPart part in parts)
				{
					hitRect = this.GetBounds(rect, part);
					if (hitRect.Contains(p))
					{
						return part;
					}
				}
			}
			hitRect = Rectangle.Empty;
			return RectPart.Null;
		}

		public override ObjectInstanceData CreateData()
		{
			return new SliderCellData();
		}

		// Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), System.Xml.Serialization.XmlIgnore]
		public int LabelWidth
		{
			get
			{
				return this.m_labelWidth;
			}
			set
			{
				this.m_labelWidth = value;
			}
		}

		[Browsable(false), System.Xml.Serialization.XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Level
		{
			get
			{
				SliderCellData sliderData = this.SliderData;
				if (sliderData != null)
				{
					// Reads are clamped into [MinLevel, MaxLevel], while writes store the value
					// unclamped.
					return PSMath.Clamp(sliderData.Level, this.m_minLevel, this.m_maxLevel);
				}
				return 0;
			}
			set
			{
				SliderCellData sliderData = this.SliderData;
				// Writing without a SliderCellData attached throws ObjectInit instead of being
				// ignored.
				if (sliderData == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
				}
				sliderData.Level = value;
			}
		}

		[Browsable(false), System.Xml.Serialization.XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int MaxLevel
		{
			get
			{
				return this.m_maxLevel;
			}
			set
			{
				if (this.m_maxLevel != value)
				{
					this.m_maxLevel = value;
					this.m_labelWidth = 0;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), System.Xml.Serialization.XmlIgnore]
		public int MinLevel
		{
			get
			{
				return this.m_minLevel;
			}
			set
			{
				if (this.m_minLevel != value)
				{
					this.m_minLevel = value;
					this.m_labelWidth = 0;
				}
			}
		}

		private int StepSize
		{
			get
			{
				// Step values of 1 or less fall back to a step of 10 for Ctrl+arrow moves.
				if (this.m_step <= 1)
				{
					return 10;
				}
				return this.m_step;
			}
		}

		public SliderCellData SliderData
		{
			get
			{
				return (this.Data as SliderCellData);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), System.Xml.Serialization.XmlIgnore]
		public int Step
		{
			get
			{
				return this.m_step;
			}
			set
			{
				this.m_step = value;
			}
		}

		private int ButtonHeight
		{
			get
			{
				// Four pixels shorter than the default button, so it fits inside the minimum cell
				// height from GetMinHeight.
				return (PSSDK.DefaultButtonSize.Height - 4);
			}
		}

		private int SystemVerticalScrollBarWidth
		{
			get
			{
				return SystemInformation.VerticalScrollBarWidth;
			}
		}

		public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
		{
			return PSSDK.DefaultButtonSize.Height;
		}

		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
			int v = SystemInformation.VerticalScrollBarWidth;
			int width = PSSDK.DefaultButtonSize.Width;
			// Room for three of the wider of button and scroll bar, plus the label and 4 pixels;
			// button width 23, scroll bar 17 and label 30 give 69 + 30 + 4 = 103.
			int num3 = Math.Max(width, v) * 3;
			SliderCellData data = this.SliderData;
			this.SetupInit(graphics);
			return ((this.m_labelWidth + num3) + 4);
		}

		private int GetLevel(int levelRange, int rangeStep)
		{
			SliderCellData sliderData = this.SliderData;
			if ((sliderData != null) && ((levelRange > 0x0) && (this.m_minLevel < this.m_maxLevel)))
			{
				// Linear map from a pixel offset to a level, truncated toward zero: range 0..100,
				// a 153-pixel bar and offset 76 give (int)(100 * 76 / 153.0) = 49. It returns 0,
				// not MinLevel, with no data, a zero-width bar or an empty range.
				return (this.m_minLevel + ((int)((this.m_maxLevel - this.m_minLevel) * (((double)rangeStep) / ((double)levelRange)))));
			}
			return 0;
		}

		private int GetLevelX(int barX)
		{
			SliderCellData sliderData = this.SliderData;
			if ((sliderData != null) && (this.m_minLevel < this.m_maxLevel))
			{
				// Scales the bar span by PSMath.LinearInRange of the clamped Level to give the
				// button's left offset; 0 with no data or an empty range.
				return (int)(PSMath.LinearInRange(this.Level, this.m_minLevel, this.m_maxLevel) * barX);
			}
			return 0;
		}

		private void SetupInit(Graphics graphics)
		{
			Font font = this.Font;
			StringFormat stringFormat = this.StringFormat;
			Size size = Canvas.MeasureText(graphics, this.m_maxLevel.ToString(), font, stringFormat);
			Size size2 = Canvas.MeasureText(graphics, this.m_minLevel.ToString(), font, stringFormat);
			// The 2-pixel margin is added to the wider of the two texts, for example "-50" against
			// "100".
			this.m_labelWidth = Math.Max(size.Width, size2.Width) + 2;
		}

		// Virtuals
		public override bool IsInputKey(Keys keyData)
		{
			// Claims the navigation keys so they reach OnKeyDown below.
			switch (keyData)
			{
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
			Control parentControl = this.ParentControl;
			// Edits only when the cell has a parent control and is enabled, focused and writable;
			// otherwise the key goes to the base class.
			if (((parentControl != null) && this.Enabled) && (this.Focus && !this.ReadOnly))
			{
				SliderCellData sliderData = this.SliderData;
				// Starts from the raw stored level, not the clamped Level property.
				int level = sliderData.Level;
				switch (e.KeyCode)
				{
					case Keys.Home:
						level = this.m_minLevel;
						break;

					case Keys.End:
						level = this.m_maxLevel;
						break;

					case Keys.Left:
						if ((e.Modifiers & Keys.Control) == Keys.Control)
						{
							// Ctrl+Left moves one step down and snaps up to a multiple of the
							// step: step 10 and level 47 give 37, remainder 7, so 40, while level
							// 40 gives 30 with no snap. For negative results the C# remainder is
							// not positive, so no snapping happens.
							int stepSize = this.StepSize;
							level -= stepSize;
							int num3 = level % stepSize;
							if (num3 > 0)
							{
								level += stepSize - num3;
							}
						}
						else
						{
							level--;
						}
						// Left enforces only the lower bound, and Right only the upper.
						if (level < this.m_minLevel)
						{
							level = this.m_minLevel;
						}
						break;

					case Keys.Right:
						if ((e.Modifiers & Keys.Control) == Keys.Control)
						{
							// Ctrl+Right mirrors this downward: 47 becomes 57, remainder 7, so 50.
							int num = this.StepSize;
							level += num;
							int num4 = level % num;
							if (num4 > 0)
							{
								level -= num4;
							}
						}
						else
						{
							level++;
						}
						if (level > this.m_maxLevel)
						{
							level = this.m_maxLevel;
						}
						break;

					default:
						break;
				}
				// Only an actual change repaints the level area and label, calls Changed and marks
				// the key handled; unchanged keys fall to the base class.
				if (sliderData.Level != level)
				{
					sliderData.Level = level;
					Rectangle rect = this.GetBounds(rcCell, RectPart.Level);
					base.Invalidate(rect, false);
					this.Invalidate(rcCell, RectPart.Label);
					this.Changed();
					e.Handled = true;
				}
			}
			if (!e.Handled)
			{
				base.OnKeyDown(rcCell, e);
			}
		}

		public override void OnMouseDoubleClick(Rectangle rcCell, MouseEventArgs e)
		{
		}

		public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
		{
			bool handled = false;
			Control c = this.ParentControl;
			if (((c != null) && (e.Button == MouseButtons.Left)) && base.Enabled)
			{
				// Capture is dropped first and taken again only for a press on the button or the
				// level area.
				c.Capture = false;
				Point p = e.Location;
				Rectangle hitRect;
				RectPart part = this.HitTest(out hitRect, rcCell, p);
				switch (part)
				{
					case RectPart.Button:
					case RectPart.Level:
						c.Capture = true;
						// Replaying the press as a move jumps the level to the pointer at once.
						this.OnMouseMove(rcCell, e);
						handled = true;
						break;
				}
			}
			if (!handled)
			{
				base.OnMouseDown(rcCell, e);
			}
		}

		public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
		{
			Control c = this.ParentControl;
			if ((c != null) && c.Capture)
			{
				Point pt = e.Location;
				Rectangle bounds = this.GetBounds(rcCell, RectPart.Level);
				// While dragging, positions outside the Level area are ignored. Inside it, X is
				// held to the bar's ends, so the right end yields exactly MaxLevel and the left
				// end MinLevel.
				if (bounds.Contains(pt))
				{
					Rectangle rect2 = this.GetBounds(rcCell, RectPart.Bar);
					if (pt.X < rect2.Left)
					{
						pt.X = rect2.Left;
					}
					else if (pt.X >= rect2.Right)
					{
						pt.X = rect2.Right;
					}
					int level = this.GetLevel(rect2.Width, pt.X - rect2.X);
					SliderCellData sliderData = this.SliderData;
					if (sliderData.Level != level)
					{
						sliderData.Level = level;
						// The whole cell is repainted because both the button and the label move.
						base.Invalidate(rcCell, true);
						this.Changed();
					}
				}
			}
			else
			{
				base.OnMouseMove(rcCell, e);
			}
		}

		public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
		{
			Control c = this.ParentControl;
			if ((c != null) && c.Capture)
			{
				// Applies the release position as a last move before releasing capture.
				this.OnMouseMove(rcCell, e);
				c.Capture = false;
			}
			else
			{
				base.OnMouseUp(rcCell, e);
			}
		}
	}
}
